/*
 * The 2D camera shared by the menu and the levels. The levels set position, scale and limites;
 * transform is worked out from position and scale each time it is read, so it never lags behind.
 */
using Microsoft.Xna.Framework;

namespace Iman.Camaras
{
    public class Camera2D
    {
        public Vector2 position;
        public float scale = 1.0f;
        public Rectangle limites;

        /// <summary>
        /// The translation by -position, scaled by scale, that SpriteBatch draws the world with.
        /// </summary>
        public Matrix transform
        {
            get { return Matrix.CreateTranslation(-position.X, -position.Y, 0) * Matrix.CreateScale(scale); }
        }
    }
}
