/*
 * Parallax layer that follows the camera at half its speed: cargar loads the texture by design
 * name and keeps the starting posicion as anchor x, y, and actualizar sets posicion to half the
 * camera position plus that anchor; camera X 100 with anchor 0 gives X 50.
 */
using Iman.Camaras;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Iman.Graficos
{
    class Background : Grafico
    {
        public override void cargar(ContentManager content)
        {
            textura = content.Load<Texture2D>("Graficos/Backgrounds/" + diseño);
            this.y = posicion.Y;
            this.x = posicion.X;
            origen = new Vector2(textura.Width / 2, textura.Height / 2); ;
        }
        public override void actualizar(Camera2D camara, GameTime tiempo)
        {
            posicion.X = camara.position.X * .5f + x;
            posicion.Y = camara.position.Y * .5f + y;
        }
        public override void dibujar(SpriteBatch sprite, Camera2D camara)
        {
            // Draws the whole texture with its top-left at posicion, scaled by zoom.
            sprite.Draw(textura, posicion, new Rectangle(0, 0, textura.Width, textura.Height), Color.White, 0f, Vector2.Zero, zoom, SpriteEffects.None, 1f);
        }      
    }
}
