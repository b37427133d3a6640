/*
 * Base for full-screen shader effects. cargar loads the effect once, actualizar advances it each
 * frame, and iniciar and finalizar wrap the draw calls the effect should shade. Each of those two
 * has an overload with and without the graphics device manager, and activo and the other fields
 * are public for callers to set.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Iman.Shaders
{
    abstract class Post_Processing
    {
        public enum Tipo
        {
            Color_Pencil, Black_And_White, Glow
        }

        public Effect efecto;
        public bool activo;
        public bool variacion;
        public Texture2D textura;
        public float intensidad;
        public Vector2 posicion;
        public ContentManager content; public GraphicsDeviceManager graphics;

        public abstract  void cargar(ContentManager content);
        public abstract void actualizar(GameTime tiempo);
        public abstract void iniciar(SpriteBatch spriteBatch, GraphicsDeviceManager graphics);
        public abstract void finalizar(SpriteBatch spriteBatch, GraphicsDeviceManager graphics);
        public abstract void iniciar(SpriteBatch spriteBatch);
        public abstract void finalizar(SpriteBatch spriteBatch);


    }
}
