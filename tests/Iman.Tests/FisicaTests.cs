/*
 * Checks the physics step and a platform's own motion on hand-built objects, with no game running.
 * Solido and Movil build Plataforma objects from rectangles, and Paso runs one Fisica.actualizar
 * over a new list of them. Each test places bodies a few pixels into a solid, then asserts the
 * flags and positions that one step leaves, so each expected number traces back to the rectangles
 * it sets up.
 */
using System.Collections.Generic;
using Iman.Fisicas;
using Iman.Objetos;
using Microsoft.Xna.Framework;
using Xunit;

namespace Iman.Tests
{
    public class FisicaTests
    {
        /// <summary>
        /// cuerpo and posicion start at the same corner, which every expected position below
        /// assumes.
        /// </summary>
        static Plataforma Solido(int x, int y, int ancho, int alto, Objeto.Colision colision)
        {
            return new Plataforma { cuerpo = new Rectangle(x, y, ancho, alto), posicion = new Vector2(x, y), colision = colision };
        }

        /// <summary>Something that is not a platform, as the boy is: it is moved, it never pushes.</summary>
        static Plataforma Movil(int x, int y, int ancho, int alto)
        {
            Plataforma movil = Solido(x, y, ancho, alto, Objeto.Colision.Ninguna);
            movil.tipoObjeto = Objeto.TipoObjeto.Personaje;
            return movil;
        }

        static void Paso(params Objeto[] objetos)
        {
            // A new Fisica and a new list on every call, so nothing carries from one step to the
            // next except what the objects themselves hold.
            new Fisica().actualizar(new List<Objeto>(objetos), new GameTime());
        }

        [Fact]
        public void PlatformsHoldFromAboveAndBlockSidesAndBelow()
        {
            Plataforma encima = Movil(50, 75, 20, 30);
            encima.fuerzaGravedad = 9;
            encima.velocidad = 3;
            Paso(Solido(0, 100, 200, 20, Objeto.Colision.Superior), encima);
            Assert.True(encima.colisionSuperior);
            // The 30-high body rests with its bottom on the top edge at 100, which puts its top at
            // 70; the expected 67 is that less its velocidad of 3.
            Assert.Equal(100 - 30 - 3, encima.posicion.Y);

            Plataforma derecha = Movil(140, 120, 20, 20);
            derecha.fuerzaGravedad = 2;
            derecha.velocidad = 3;
            Plataforma izquierda = Movil(85, 120, 20, 20);
            Plataforma debajo = Movil(110, 148, 20, 20);
            debajo.fuerzaGravedad = 2;
            debajo.velocidad = 3;
            // Each body overlaps one edge of the 100..150 square: derecha's 140..160 the right,
            // izquierda's 85..105 the left and debajo's 148..168 the bottom. All three go through
            // the same step.
            Paso(Solido(100, 100, 50, 50, Objeto.Colision.Total), derecha, izquierda, debajo);
            Assert.True(derecha.colisionIzquierda);
            // Pushed out to the right edge at 150, and izquierda to 100 less its width of 20,
            // giving 80; debajo is expected at 160, below the bottom edge at 150.
            Assert.Equal(150, derecha.posicion.X);
            Assert.True(izquierda.colisionDerecha);
            Assert.Equal(80, izquierda.posicion.X);
            Assert.True(debajo.colisionInferior);
            Assert.Equal(160, debajo.posicion.Y);

            Plataforma cruza = Movil(110, 120, 20, 20);
            // A Superior platform lets bodies through from below and from the sides, so a body
            // inside it gets no flag and does not move.
            Paso(Solido(100, 100, 50, 50, Objeto.Colision.Superior), cruza);
            Assert.False(cruza.colisionSuperior || cruza.colisionInferior || cruza.colisionIzquierda || cruza.colisionDerecha);
            Assert.Equal(new Vector2(110, 120), cruza.posicion);
        }

        [Fact]
        public void ARiderMovesWithItsPlatform()
        {
            foreach (bool ida in new[] { true, false })
            {
                // Runs once going forward (ida) and once going back; the rider's expected shift is
                // the platform's velocidad of 2, with the sign of its direction.
                Plataforma ascensor = Solido(0, 100, 100, 10, Objeto.Colision.Superior);
                ascensor.movimiento = Objeto.Movimiento.Vertical;
                ascensor.velocidad = 2;
                ascensor.ida = ida;
                Plataforma jinete = Movil(10, 75, 20, 30);
                jinete.fuerzaGravedad = 9;
                Paso(ascensor, jinete);
                Assert.Equal(100 - 30 + (ida ? 2 : -2), jinete.posicion.Y);

                // The same platform, already moved by the first step, is turned horizontal and
                // only the rider is put back, so it should follow by 2 in X with the same sign.
                ascensor.movimiento = Objeto.Movimiento.Horizontal;
                jinete.posicion = new Vector2(10, 75);
                Paso(ascensor, jinete);
                Assert.Equal(10 + (ida ? 2 : -2), jinete.posicion.X);
            }
        }

        [Fact]
        public void GravityGrowsToNineAndStopsWhileJumping()
        {
            Plataforma cae = Movil(0, 0, 10, 10);
            cae.gravedad = true;
            var caidas = new List<float>();
            for (int i = 0; i < 12; i++)
            {
                float antes = cae.posicion.Y;
                Paso(cae);
                caidas.Add(cae.posicion.Y - antes);
            }
            // Starting with no gravity force, the expected falls are 0 through 9 and then stay at
            // 9, so the fall grows by 1 a step up to a cap of 9.
            Assert.Equal(new float[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 9, 9 }, caidas);

            // While Saltando, gravity is not applied at all, and the force built up above is
            // cleared to 0.
            cae.estado = Objeto.Estado.Saltando;
            float arriba = cae.posicion.Y;
            Paso(cae);
            Assert.Equal(arriba, cae.posicion.Y);
            Assert.Equal(0, cae.fuerzaGravedad);
        }

        [Fact]
        public void TheMagnetDragsAPlatformWithGravityAndLiftsUnderAMovingOne()
        {
            Plataforma iman = Solido(0, 100, 40, 20, Objeto.Colision.Superior);
            iman.gravedad = true;
            iman.fuerzaGravedad = 0;
            Plataforma niño = Movil(100, 100, 20, 30);
            // The beam rectangle 30..80 overlaps the magnet platform's 0..40, and the boy stands
            // off to the right at 100.
            niño.iman = new Rectangle(30, 100, 50, 30);
            niño.usandoIman = true;
            Paso(iman, niño);
            // One step with the beam on drags the platform 5 toward the boy; with the beam off,
            // the next step leaves it at 5.
            Assert.Equal(5, iman.posicion.X);
            niño.usandoIman = false;
            Paso(iman, niño);
            Assert.Equal(5, iman.posicion.X);

            // A moving platform is not dragged; instead, the boy under it is lifted.
            Plataforma movediza = Solido(100, 0, 40, 20, Objeto.Colision.Superior);
            movediza.movimiento = Objeto.Movimiento.Vertical;
            niño = Movil(100, 60, 20, 30);
            niño.iman = new Rectangle(100, 0, 20, 50);
            niño.usandoIman = true;
            niño.fuerzaGravedad = 4;
            Paso(movediza, niño);
            // From 60 up by 5 to 55, and the fall force of 4 is cleared.
            Assert.Equal(55, niño.posicion.Y);
            Assert.Equal(0, niño.fuerzaGravedad);
            // cuerpo is set along with posicion so the collision step sees the boy at 25, 5 below
            // the platform's bottom at 20, where no lift is expected.
            niño.cuerpo.Y = 25;
            niño.posicion.Y = 25;
            Paso(movediza, niño);
            Assert.Equal(25, niño.posicion.Y);
        }

        [Fact]
        public void APlatformGoesBackAndForth()
        {
            // Drives the platform through its own actualizar, not through Fisica, with null as the
            // second argument.
            Plataforma plataforma = new Plataforma { movimiento = Objeto.Movimiento.Horizontal, velocidad = 3, ida = true };
            plataforma.posicion.X = plataforma.posicionInicial = 100;
            plataforma.posicionFinal = 200;
            var xs = new List<float>();
            for (int i = 0; i < 70; i++)
            {
                plataforma.actualizar(new GameTime(), null);
                xs.Add(plataforma.posicion.X);
            }
            // At 3 a step from 100, the 34th update reaches 202, 2 past posicionFinal at 200, and
            // the next comes back to 199. Going back, the 68th update lands on exactly 100 and the
            // 69th moves forward to 103.
            Assert.Equal(202, xs[33]);
            Assert.Equal(199, xs[34]);
            Assert.Equal(100, xs[67]);
            Assert.Equal(103, xs[68]);
        }
    }
}
