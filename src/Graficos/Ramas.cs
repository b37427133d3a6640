/*
 * Swaying branch: cargar loads the texture and takes its centre as rotation origin, actualizar
 * nudges rotacion by 0.001 per call, and dibujar draws it rotated about that centre with the
 * chosen flip.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Iman.Graficos
{
    class Ramas
    {
        public enum Diseño
        {
            _01,
            _02,
            _03 
        }

        public SpriteEffects direccion;
        public Diseño diseño;
        private Texture2D ramas;
        public float rotacion;
        public Vector2 posicion;
        private Vector2 origen;
        /// <summary>
        /// Starts false, so rotacion first decreases; direction flips at -0.1 and 0.1, so a start
        /// value outside that band, such as 0.5, first drifts back into it.
        /// </summary>
        private bool ida;

        public void cargar(ContentManager content)
        {
            ramas = content.Load<Texture2D>("Graficos/Ramas/" + diseño);
            origen = new Vector2(ramas.Width / 2, ramas.Height / 2);
        }
        public void actualizar(GameTime tiempo)
        {
            if (ida)
            {
                rotacion += .001f;

                if (rotacion >= .1f)
                {
                    ida = false;
                }
            }
            else
            {
                rotacion -= .001f;

                if (rotacion <= -.1f)
                {
                    ida = true;
                }
            }
        }
        public void dibujar(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(ramas, posicion, new Rectangle(0, 0, ramas.Width, ramas.Height), Color.White, rotacion, origen, 1f, direccion, 1);
        }
    }
}
