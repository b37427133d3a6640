using Iman.Controles;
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
                Assert.IsType<PCInput>(juego.creado);
                Assert.True(juego.menu.activo);
                Assert.Equal(new[] { "Play", "Quit" }, juego.menu.Leer<System.Collections.Generic.List<string>>("opciones"));
                Assert.Equal(640, juego.GraphicsDevice.PresentationParameters.BackBufferWidth);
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
                juego.Pulsar("A");
                juego.RunOneFrame();
                Assert.True(cerrado);
            }
        }
    }
}
