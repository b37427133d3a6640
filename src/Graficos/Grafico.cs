/*
 * Declares the shared public state of a scene graphic and the three abstract steps subclasses
 * implement; nothing here calls them or reads the fields.
 */
using Iman.Camaras;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Iman.Graficos
{
    abstract class Grafico
    {
        public enum Tipo { Suelo, Background, Front, Cielo }
        public enum Diseño { _01, _02 }
        public Grafico.Tipo tipo;
        public Grafico.Diseño diseño;
        public Texture2D textura;
        public Vector2 posicion;
        public Vector2 origen;
        /// <summary>
        /// White tints nothing in SpriteBatch, so textures draw in their own colours.
        /// </summary>
        public Color color = Color.White;
        public float zoom;
        public float y;
        public float x;

        public abstract void cargar(ContentManager content);
        public abstract void actualizar(Camera2D camara, GameTime tiempo);
        public abstract void dibujar(SpriteBatch sprite, Camera2D camara);

        protected Grafico() { }
    }
}
