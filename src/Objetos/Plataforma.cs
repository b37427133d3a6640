/*
 * A platform that loads its image by design name, moves back and forth along one axis each update
 * and rebuilds its collision rectangle from the new position. A NULL design keeps whatever cuerpo
 * it already has and draws that much of the texture half-transparent.
 */
using Microsoft.Xna.Framework;
using Iman.Controles;
using Iman.Camaras;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Iman.Objetos
{
    class Plataforma :Objeto
    {
        public override void cargar(ContentManager content)
        {
            tipoObjeto = TipoObjeto.Plataforma;
            // Starting with ida true makes every platform move toward posicionFinal first.
            ida = true;
            textura = content.Load<Texture2D>("Graficos/Plataformas/" + diseño.ToString());
            if (diseño != Diseño.NULL)
                cuerpo = new Rectangle((int)posicion.X, (int)posicion.Y, textura.Width, textura.Height);
        }

        public override void actualizar(GameTime tiempo, Control control)
        {
            mover();
            // Rebuilt after mover, so collision tests see this update's position.
            if (diseño != Diseño.NULL)
                cuerpo = new Rectangle((int)posicion.X, (int)posicion.Y, textura.Width, textura.Height);
        }

        public override void dibujar(SpriteBatch sprite, Camera2D camara)
        {
            if( diseño != Diseño.NULL)
            sprite.Draw(textura, posicion, Color.White);
            else
            sprite.Draw(textura, posicion,new Rectangle(0,0,cuerpo.Width,cuerpo.Height) ,new Color(Color.White,180), 0, Vector2.Zero, 1, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Moves back and forth between posicionInicial and posicionFinal on X or Y; any other
        /// movimiento leaves it still. The turn happens after the step, so the platform can
        /// overshoot by up to velocidad - 1. Example: from 100 to 200 at speed 3, X runs 100, 103,
        /// ..., 199, 202, then turns back and reverses again at 100.
        /// </summary>
        private void mover()
        {
            switch (movimiento)
            {
                case Movimiento.Horizontal:
                    if (ida)
                    {
                        posicion.X += velocidad;
                        if (posicion.X >= posicionFinal)
                        {
                            ida = false;
                            vuelta = true;
                        }

                    }
                    else if (vuelta)
                    {
                        posicion.X -= velocidad;
                        if (posicion.X <= posicionInicial)
                        {
                            ida = true;
                            vuelta = false;
                        }
                    }

                    break;
                case Movimiento.Vertical:
                    if (ida)
                    {
                        posicion.Y += velocidad;
                        if (posicion.Y >= posicionFinal)
                        {
                            ida = false;
                            vuelta = true;
                        }

                    }
                    else if (vuelta)
                    {
                        posicion.Y -= velocidad;
                        if (posicion.Y <= posicionInicial)
                        {
                            ida = true;
                            vuelta = false;
                        }
                    }
                    break;
            }
        }
    }

}
