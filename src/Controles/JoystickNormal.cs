/*
 * Reads a DirectInput game controller each frame and turns its buttons and point-of-view hat into
 * the shared Control flags. cargar picks an attached controller, sets axis ranges and dead zones,
 * and acquires it. actualizar must run after it, once per frame, and compares the current reading
 * with the one it stored on the previous call. Each input sets two flags: a press flag that is
 * true only on the frame it goes down, and a hold flag that stays true while it is down.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.DirectX.DirectInput;
using JoystickState = Microsoft.DirectX.DirectInput.JoystickState; // MonoGame has a JoystickState of its own

namespace Iman.Controles
{
    public class JoystickNormal : Control
    {
        Microsoft.DirectX.DirectInput.Device Joystick;

        // Estado del control
        JoystickState state;

        // valor de los botones
        byte[] botones;

        /// <summary>
        /// Holds last frame's button bytes. It is null until the first actualizar, which fills it
        /// with the current bytes, so nothing already held at startup counts as a fresh press.
        /// </summary>
        byte[] botonesAnteriores;

        // valor de la cruceta
        int stick;

        /// <summary>
        /// Holds last frame's hat reading and starts at 0, so holding up on the very first frame
        /// gives upHold but no Up press.
        /// </summary>
        int stickAnterior;

        /// <summary>
        /// Para cargar toda la info
        /// </summary>
        public override void cargar(Game1 game)
        {
            // Busca el Joystick que esté conectado al DirectInput
            DeviceList devices = Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly);
            if (devices.Count > 0)
            {
                // Each attached device replaces the one before it and the previous Device is
                // disposed, so the last one enumerated is the one acquired.
                foreach (DeviceInstance dI in devices)
                {
                    if (Joystick != null)
                        Joystick.Dispose();
                    Joystick = new Microsoft.DirectX.DirectInput.Device(dI.InstanceGuid);
                    if (Joystick != null)
                    {
                        // Exclusive claims the device for this window, and Background lets it be
                        // read while the window is not in the foreground.
                        Joystick.SetCooperativeLevel(game.Window.Handle, CooperativeLevelFlags.Exclusive | CooperativeLevelFlags.Background);

                        Joystick.Properties.AxisModeAbsolute = true;

                        //Busco los rangos del joystick
                        foreach (DeviceObjectInstance doi in Joystick.Objects)
                        {
                            // Comprobando si tiene un eje
                            if ((doi.ObjectId & (int)DeviceObjectTypeFlags.Axis) != 0)
                            {
                                // Le seteo min y max a -1000 y 1000
                                Joystick.Properties.SetRange(ParameterHow.ById, doi.ObjectId, new InputRange(-1000, 1000));
                                // DirectInput dead zones are in ten-thousandths of the range, so
                                // 5000 ignores movement within half of each axis's travel from
                                // center.
                                Joystick.Properties.SetDeadZone(ParameterHow.ById, doi.ObjectId, 5000);
                            }
                        }
                    }
                }

                // Adquiere el uso del joystick
                Joystick.Acquire();

                nombre = Joystick.Properties.ProductName;
            }
        }

        /// <summary>
        /// Actualiza el control guardando los valores de los botones
        /// </summary>
        public override void actualizar(Game1 game)
        {
            // Obtiene el estado actual del Joystick
            try
            {
                state = Joystick.CurrentJoystickState;
            }
            catch(Microsoft.DirectX.DirectInput.InputLostException)
            {
                // Sin el joystick no hay nada pulsado, y se vuelve a adquirir para el siguiente cuadro
                state = new JoystickState();
                // Reacquiring can fail again while the device is still lost. That failure is
                // ignored, so this frame goes on with the empty state and the next frame tries
                // again.
                try { Joystick.Acquire(); }
                catch(Microsoft.DirectX.DirectInput.InputLostException) { }
            }
            // Obtiene que botones hay seleccionados
            botones = state.GetButtons();
            // Obtiene en qué dirección está la cruceta
            stick = state.GetPointOfView()[0];

            if (botonesAnteriores == null)
            {
                botonesAnteriores = botones;
            }

            // Si el boton A está presionado y era 0 antes, hay un click
            if (botones[0] == 128 && botonesAnteriores[0] == 0)
            {
                // Reached only when button 0 reads 128 (DirectInput's pressed value, high bit set)
                // and read 0 last frame. So A lasts one frame per press, while aHold stays true
                // for the whole hold.
                A = true;
            }
            else
            {
                A = false;
            }
            if (botones[0] == 128)
            {
                aHold = true;
            }
            else
            {
                aHold = false;
            }

            // Button 1 drives B, button 9 drives Start, and buttons 4 and 5 drive L and R, each
            // with the same press-and-hold pattern.
            if (botones[1] == 128 && botonesAnteriores[1] == 0)
            {
                B = true;
            }
            else
            {
                B = false;
            }
            if (botones[1] == 128)
            {
                bHold = true;
            }
            else
            {
                bHold = false;
            }

            if (botones[9] == 128 && botonesAnteriores[9] == 0)
            {
                Start = true;
            }
            else
            {
                Start = false;
            }
            if (botones[9] == 128)
            {
                startHold = true;
            }
            else
            {
                startHold = false;
            }

            if (botones[4] == 128 && botonesAnteriores[4] == 0)
            {
                L = true;
            }
            else
            {
                L = false;
            }
            if (botones[4] == 128)
            {
                lHold = true;
            }
            else
            {
                lHold = false;
            }

            if (botones[5] == 128 && botonesAnteriores[5] == 0)
            {
                R = true;
            }
            else
            {
                R = false;
            }
            if (botones[5] == 128)
            {
                rHold = true;
            }
            else
            {
                rHold = false;
            }

            // The hat reports hundredths of a degree clockwise from up: 0 is up, 9000 right, 18000
            // down and 27000 left, with diagonals in between. Up and Down match only the exact
            // straight positions.
            if (stick == 0 && stickAnterior != 0)
            {
                Up = true;
            }
            else
            {
                Up = false;
            }
            if (stick == 0)
            {
                upHold = true;
            }
            else
            {
                upHold = false;
            }

            if (stick == 18000 && stickAnterior != 18000)
            {
                Down = true;
            }
            else
            {
                Down = false;
            }
            if (stick == 18000)
            {
                downHold = true;
            }
            else
            {
                downHold = false;
            }

            // Left also accepts both left diagonals (31500 and 22500), so a diagonal sets a
            // horizontal flag but not Up or Down. Going from 31500 to 27000 raises Left again,
            // because each value is tested separately.
            if ((stick == 27000 && stickAnterior != 27000) || (stick == 31500 && stickAnterior != 31500) || (stick == 22500 && stickAnterior != 22500))
            {
                Left = true;
            }
            else
            {
                Left = false;
            }
            if (stick == 27000 || stick == 31500 || stick == 22500)
            {
                leftHold = true;
            }
            else
            {
                leftHold = false;
            }

            if ((stick == 9000 && stickAnterior != 9000) || (stick == 4500 && stickAnterior != 4500) || (stick == 13500 && stickAnterior != 13500))
            {
                Right = true;
            }
            else
            {
                Right = false;
            }
            if (stick == 9000 || stick == 4500 || stick == 13500)
            {
                rightHold = true;
            }
            else
            {
                rightHold = false;
            }

            // Guarda los valores actuales de los botones y la cruceta como viejos
            botonesAnteriores = botones;
            stickAnterior = stick;
        }
    }
}
