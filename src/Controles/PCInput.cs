/*
 * Maps the PC keyboard and mouse onto the shared Control flags once per frame. actualizar polls
 * the mouse, then the keyboard. Each hold flag follows whether its key or button is down now. Each
 * press flag is set only when it is down now and was up in the state saved on the previous call.
 * Both saved states are replaced at the end of their sections, and cargar needs no setup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Iman.Controles
{
    public class PCInput : Control
    {
        /// <summary>
        /// A default KeyboardState has no keys down, so a key already held on the first frame still
        /// counts as a press.
        /// </summary>
        KeyboardState teclaAnterior;

        /// <summary>
        /// A default MouseState has both buttons Released, so the same first-frame rule applies to
        /// clicks.
        /// </summary>
        MouseState mouseAnterior;

        // Para cargar toda la info
        public override void cargar(Game1 game)
        {

        }

        /// <summary>
        /// Actualiza el control con lo que pasa en el teclado y el mouse de PC
        /// </summary>
        public override void actualizar(Game1 game)
        {
            MouseState mouse = Mouse.GetState();
            // Taken from Mouse.GetState as it is, with no camera transform applied.
            PosicionPuntero = new Vector2(mouse.X, mouse.Y);

            if (mouse.LeftButton == ButtonState.Pressed)
            {
                clickUnoHold = true;
            }
            else
            {
                clickUnoHold = false;
            }
            if (mouse.RightButton == ButtonState.Pressed)
            {
                clickDosHold = true;
            }
            else
            {
                clickDosHold = false;
            }

            // The left button drives clickUno and the right drives clickDos. Holding the left
            // button gives clickUno for one frame and clickUnoHold on every frame until it is
            // released.
            if (mouse.LeftButton == ButtonState.Pressed && mouseAnterior.LeftButton == ButtonState.Released)
            {
                clickUno = true;
            }
            else
            {
                clickUno = false;
            }

            if (mouse.RightButton == ButtonState.Pressed && mouseAnterior.RightButton == ButtonState.Released)
            {
                clickDos = true;
            }
            else
            {
                clickDos = false;
            }

            // Saved before the keyboard is read, so the next call compares its mouse against this
            // frame's buttons.
            mouseAnterior = mouse;

            // Se actualiza cada frame la tecla presionada
            KeyboardState keyboard = Keyboard.GetState();

            // Z acts as A, X as B, Enter as Start, A as L, S as R, and the arrow keys as
            // directions. Unlike the joystick hat, Left and Up can be held together and both flags
            // are set.
            if (keyboard.IsKeyDown(Keys.Z) && teclaAnterior.IsKeyUp(Keys.Z))
            {
                A = true;
            }
            else
            {
                A = false;
            }
            if (keyboard.IsKeyDown(Keys.Z))
            {
                aHold = true;
            }
            else
            {
                aHold = false;
            }

            if (keyboard.IsKeyDown(Keys.X) && teclaAnterior.IsKeyUp(Keys.X))
            {
                B = true;
            }
            else
            {
                B = false;
            }
            if (keyboard.IsKeyDown(Keys.X))
            {
                bHold = true;
            }
            else
            {
                bHold = false;
            }

            if (keyboard.IsKeyDown(Keys.Enter) && teclaAnterior.IsKeyUp(Keys.Enter))
            {
                Start = true;
            }
            else
            {
                Start = false;
            }
            if (keyboard.IsKeyDown(Keys.Enter))
            {
                startHold = true;
            }
            else
            {
                startHold = false;
            }

            if (keyboard.IsKeyDown(Keys.A) && teclaAnterior.IsKeyUp(Keys.A))
            {
                L = true;
            }
            else
            {
                L = false;
            }
            if (keyboard.IsKeyDown(Keys.A))
            {
                lHold = true;
            }
            else
            {
                lHold = false;
            }

            if (keyboard.IsKeyDown(Keys.S) && teclaAnterior.IsKeyUp(Keys.S))
            {
                R = true;
            }
            else
            {
                R = false;
            }
            if (keyboard.IsKeyDown(Keys.S))
            {
                rHold = true;
            }
            else
            {
                rHold = false;
            }

            if (keyboard.IsKeyDown(Keys.Up) && teclaAnterior.IsKeyUp(Keys.Up))
            {
                Up = true;
            }
            else
            {
                Up = false;
            }
            if (keyboard.IsKeyDown(Keys.Up))
            {
                upHold = true;
            }
            else
            {
                upHold = false;
            }

            if (keyboard.IsKeyDown(Keys.Down) && teclaAnterior.IsKeyUp(Keys.Down))
            {
                Down = true;
            }
            else
            {
                Down = false;
            }
            if (keyboard.IsKeyDown(Keys.Down))
            {
                downHold = true;
            }
            else
            {
                downHold = false;
            }

            if (keyboard.IsKeyDown(Keys.Left) && teclaAnterior.IsKeyUp(Keys.Left))
            {
                Left = true;
            }
            else
            {
                Left = false;
            }
            if (keyboard.IsKeyDown(Keys.Left))
            {
                leftHold = true;
            }
            else
            {
                leftHold = false;
            }

            if (keyboard.IsKeyDown(Keys.Right) && teclaAnterior.IsKeyUp(Keys.Right))
            {
                Right = true;
            }
            else
            {
                Right = false;
            }
            if (keyboard.IsKeyDown(Keys.Right))
            {
                rightHold = true;
            }
            else
            {
                rightHold = false;
            }

            // Keeping this frame's keyboard lets the next call detect key-down edges.
            teclaAnterior = keyboard;
        }
    }
}
