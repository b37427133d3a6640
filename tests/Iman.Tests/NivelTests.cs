/*
 * Plays the levels through the whole program, using Juego's held keys and fixed 60 Hz frames, and
 * reads the menu's and levels' private fields to check them. The helpers find the current level,
 * the boy (taken to be the last object in its list) and the curtain's alpha. Jugar gets from the
 * title into level one with the boy standing. The tests cover the fade-in and the camera, running
 * and jumping, the magnet, pausing, and the change from level one to level two and then to the end
 * text.
 */
using System.Collections.Generic;
using Iman.Escenarios;
using Iman.Graficos;
using Iman.Objetos;
using Microsoft.Xna.Framework;
using Xunit;

namespace Iman.Tests
{
    /// <summary>Playing the levels, through Game1 and its Menu from the title.</summary>
    public class NivelTests
    {
        static Escenario Mapa(Juego juego) { return juego.menu.Leer<Escenario>("mapa"); }
        /// <summary>
        /// The boy is expected to be the last object the level adds.
        /// </summary>
        static Niño ElNiño(Juego juego) { return (Niño)Mapa(juego).objetos[Mapa(juego).objetos.Count - 1]; }
        static byte Cortina(Juego juego) { return juego.menu.Leer<Color>("colorCortina").A; }

        /// <summary>From the title, Play, then frames enough for the boy to land on the ground.</summary>
        static Juego Jugar()
        {
            Juego juego = Juego.Iniciar();
            juego.Pulsar("A");
            // Pulsar takes three frames; sixty more leave time for the fall from the start
            // position.
            juego.Paso(60);
            return juego;
        }

        [Fact]
        public void PlayFadesInLevelOneWithItsLayersAndTheCameraFollowsTheBoy()
        {
            using (Juego juego = Juego.Iniciar())
            {
                juego.Pulsar("A");
                Escenario mapa = Mapa(juego);
                Assert.IsType<Escenario_01>(mapa);
                Assert.True(mapa.activo && !juego.menu.activo);
                byte cortina = Cortina(juego);
                // The curtain's alpha falls by 1 a frame while the level fades in.
                juego.Paso(10);
                Assert.Equal(cortina - 10, Cortina(juego));
                Assert.Equal(4, mapa.Leer<List<Grafico>>("graficos").Count);
                Assert.Equal(2, mapa.Leer<List<Ramas>>("ramas").Count);

                Niño niño = ElNiño(juego);
                // At X 400, the camera keeps the boy's origin 320 from its left edge, half the 640
                // width, with its Y at 95; two frames pass before it is read.
                niño.posicion.X = 400;
                juego.Paso(2);
                Assert.Equal(niño.origen.X - 320, juego.camara.position.X);
                Assert.Equal(95, juego.camara.position.Y);
                niño.posicion.X = 700;
                juego.Paso(2);
                // Further right, the camera stops at 128 instead of following.
                Assert.Equal(128, juego.camara.position.X);
            }
        }

        [Fact]
        public void TheBoyRunsJumpsAndLandsAgain()
        {
            using (Juego juego = Jugar())
            {
                Niño niño = ElNiño(juego);
                Assert.True(niño.colisionSuperior);
                float x = niño.posicion.X, suelo = niño.posicion.Y;
                juego.teclas.pulsadas.Add("Right");
                var cuadros = new HashSet<int>();
                for (int i = 0; i < 20; i++)
                {
                    juego.Paso();
                    cuadros.Add(niño.Leer<Rectangle>("cuadro").X);
                }
                juego.teclas.pulsadas.Remove("Right");
                // Holding Right for 20 frames moves the boy 3 a frame, 60 in all, and the sprite's
                // source frame takes more than two X positions, so the run animation advances.
                Assert.Equal(x + 60, niño.posicion.X);
                Assert.True(cuadros.Count > 2);

                juego.teclas.pulsadas.Add("B");
                // After 20 frames with B held, he is jumping and more than 80 above the ground;
                // after 40 more held and 40 released, he is back at the same Y, standing on a
                // platform.
                juego.Paso(20);
                Assert.Equal(Objeto.Estado.Saltando, niño.estado);
                Assert.True(niño.posicion.Y < suelo - 80);
                juego.Paso(40);
                juego.teclas.pulsadas.Remove("B");
                juego.Paso(40);
                Assert.Equal(suelo, niño.posicion.Y);
                Assert.True(niño.colisionSuperior);
            }
        }

        [Fact]
        public void TheMagnetDragsTheMagnetPlatformAndAMovingPlatformLiftsTheBoy()
        {
            using (Juego juego = Jugar())
            {
                Niño niño = ElNiño(juego);
                // The magnet platform is the first Plataforma with gravity, and the moving one is
                // the first object with a movement.
                Plataforma iman = (Plataforma)Mapa(juego).objetos.Find(o => o.gravedad && o is Plataforma);
                Plataforma movediza = (Plataforma)Mapa(juego).objetos.Find(o => o.movimiento != Objeto.Movimiento.Ninguno);
                // On the block to the right of the magnet platform, facing right: the beam is on his left.
                niño.posicion = new Vector2(iman.cuerpo.Right + 20, 352);
                // One frame of Right turns him to face right, which puts the beam on his left,
                // over the magnet platform.
                juego.Pulsar("Right", 1);
                float x = iman.posicion.X;
                juego.teclas.pulsadas.Add("A");
                juego.Paso(3);
                Assert.True(niño.usandoIman);
                // Three frames with A held drag the platform 10 toward him; letting go clears
                // usandoIman within one frame.
                Assert.Equal(x + 10, iman.posicion.X);
                juego.teclas.pulsadas.Remove("A");
                juego.Paso();
                Assert.False(niño.usandoIman);

                // Placed 40 below the moving platform, with Up and A held together, he is lifted
                // more than 10 in ten frames.
                niño.posicion = new Vector2(movediza.posicion.X + 10, movediza.cuerpo.Bottom + 40);
                juego.teclas.pulsadas.Add("Up");
                juego.teclas.pulsadas.Add("A");
                float y = niño.posicion.Y;
                juego.Paso(10);
                Assert.True(niño.posicion.Y < y - 10);
            }
        }

        [Fact]
        public void StartPausesTheLevelUntilResumeAndMenuGoesBackToTheTitle()
        {
            using (Juego juego = Jugar())
            {
                Escenario mapa = Mapa(juego);
                Plataforma movediza = (Plataforma)mapa.objetos.Find(o => o.movimiento != Objeto.Movimiento.Ninguno);
                // Start during play opens the pause menu, whose options replace the title's.
                juego.Pulsar("Start");
                Assert.True(juego.menu.activo);
                Assert.Equal(new[] { "Resume", "Menu" }, juego.menu.Leer<List<string>>("opciones"));
                Vector2 donde = movediza.posicion;
                juego.Paso(10);
                // While paused, the moving platform keeps its position across ten frames.
                Assert.Equal(donde, movediza.posicion);

                juego.Pulsar("A");
                Assert.False(juego.menu.activo);
                // Resume returns to the same level object rather than a reloaded one, and the
                // world moves again on the next frame.
                Assert.Same(mapa, Mapa(juego));
                juego.Paso();
                Assert.NotEqual(donde, movediza.posicion);

                // Start, then Down to Menu, then A leads back to the title with the highlight on
                // its first option.
                juego.Pulsar("Start");
                juego.Pulsar("Down");
                juego.Pulsar("A");
                Assert.True(juego.menu.activo);
                Assert.Equal(new[] { "Play", "Quit" }, juego.menu.Leer<List<string>>("opciones"));
                Assert.Equal(0, juego.menu.Leer<int>("opcionSeleccionada"));
            }
        }

        [Fact]
        public void LeavingLevelOneAtTheTopLoadsLevelTwoAndItsEndFadesInTheEndText()
        {
            using (Juego juego = Jugar())
            {
                // Putting the boy at Y 0, off the top, ends level one on the next frame.
                ElNiño(juego).posicion.Y = 0;
                juego.Paso();
                Assert.False(Mapa(juego).activo);
                byte cortina = Cortina(juego);
                juego.Paso(10);
                Assert.IsType<Escenario_01>(Mapa(juego));
                // The curtain's alpha now rises by 1 a frame. Level one stays loaded during the
                // fade, and level two is in place and active 260 frames later.
                Assert.Equal(cortina + 10, Cortina(juego));
                juego.Paso(260);
                Assert.IsType<Escenario_02>(Mapa(juego));
                Assert.True(Mapa(juego).activo);
                Assert.False(juego.menu.creditos);

                // In level two, the point (700, 100) ends the level; 300 frames later the end text
                // is showing, with its colour's alpha above 0.
                ElNiño(juego).posicion = new Vector2(700, 100);
                juego.Paso();
                Assert.False(Mapa(juego).activo);
                juego.Paso(300);
                Assert.True(juego.menu.creditos);
                Assert.True(juego.menu.Leer<Color>("colorCreditos").A > 0);
            }
        }
    }
}
