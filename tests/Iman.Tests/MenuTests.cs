/*
 * Starts the game at the title through Juego and checks the title menu: the keyboard chosen when
 * no joystick is found, its two options, the window size, the sketch shader, and how Up, Down and
 * A act on the options.
 */
using Iman.Controles;
using Iman.Shaders;
using Microsoft.Xna.Framework;
using Xunit;

namespace Iman.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartOpensTheTitleMenu()
        {
            using (Juego juego = Juego.Iniciar())
            {
                // PCInput depends on no joystick being listed; JoystickTests clears IMAN_JOYSTICK
                // when done, and tests do not run in parallel.
                Assert.IsType<PCInput>(juego.creado);
                Assert.True(juego.menu.activo);
                Assert.Equal(new[] { "Play", "Quit" }, juego.menu.Leer<System.Collections.Generic.List<string>>("opciones"));
                Assert.Equal(640, juego.GraphicsDevice.PresentationParameters.BackBufferWidth);

                Post_Processing shader = juego.menu.Leer<Post_Processing>("shader");
                Assert.Equal("ColorSketch", shader.efecto.CurrentTechnique.Name);
                Vector2 jitter = shader.efecto.Parameters["SketchJitter"].GetValueVector2();
                // The jitter is expected to change within three frames.
                juego.Paso(3);
                Assert.NotEqual(jitter, shader.efecto.Parameters["SketchJitter"].GetValueVector2());
            }
        }

        [Fact]
        public void DownAndUpMoveTheHighlightAndWrapAtBothEnds()
        {
            using (Juego juego = Juego.Iniciar())
            {
                int Seleccion() => juego.menu.Leer<int>("opcionSeleccionada");
                // With two options, Up from the first wraps to the last and Down from the last
                // wraps to the first. Each Pulsar counts as one press, since the key is released
                // for a frame.
                juego.Pulsar("Up");
                Assert.Equal(1, Seleccion());
                juego.Pulsar("Down");
                Assert.Equal(0, Seleccion());
                juego.Pulsar("Down");
                Assert.Equal(1, Seleccion());
                juego.Pulsar("Down");
                Assert.Equal(0, Seleccion());
            }
        }

        [Fact]
        public void QuitEndsTheGameLoop()
        {
            using (Juego juego = Juego.Iniciar())
            {
                bool cerrado = false;
                juego.Exiting += (sender, e) => cerrado = true;
                juego.Pulsar("Down");
                // A on Quit sets the menu's exit flag, which Update turns into Exit; one more
                // frame runs before the Exiting event is checked.
                juego.Pulsar("A");
                juego.RunOneFrame();
                Assert.True(cerrado);
            }
        }
    }
}
