/*
 * The program's start: a 640x480 window, one camera, the input control (a game controller when
 * DirectInput finds one, else the keyboard) and the Menu, which runs the title, the pause menu and
 * the levels. The batch is begun with the camera's transform around Menu.dibujar, which ends and
 * restarts it itself where it needs other states. Its blend is XNA 3.1's SpriteBlendMode.AlphaBlend,
 * MonoGame's NonPremultiplied, which the curtain's and the end text's alpha are written for.
 */
using Iman.Camaras;
using Iman.Controles;
using Iman.Menus;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Iman
{
    public class Game1 : Game
    {
        internal GraphicsDeviceManager graphics;
        internal SpriteBatch spriteBatch;
        internal Camera2D camara;
        internal Control control;
        internal Menu menu;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 640;
            graphics.PreferredBackBufferHeight = 480;
            Content.RootDirectory = "content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            camara = new Camera2D();
            if (Control.verificarJoystick() > 0)
                control = new JoystickNormal();
            else
                control = new PCInput();
            control.cargar(this);
            menu = new Menu();
            menu.cargar(Content, camara);
        }

        protected override void Update(GameTime gameTime)
        {
            control.actualizar(this);
            menu.actualizar(control, gameTime, Content, camara);
            if (menu.exit)
                Exit();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, null, null, null, camara.transform);
            menu.dibujar(spriteBatch, camara, graphics);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
