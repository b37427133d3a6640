/*
 * Sky layer pinned to the camera: it is drawn at camara.position every frame, so it never shifts
 * relative to the view, tinted with color and scaled by zoom, leaving actualizar with nothing to
 * do.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Iman.Camaras;
using Microsoft.Xna.Framework.Content;

namespace Iman.Graficos
{
    class Cielo : Grafico
    {
        public override void cargar(ContentManager content)
        {
            textura = content.Load<Texture2D>("Graficos/Cielos/" + diseño.ToString());
            origen = new Vector2(textura.Width / 2, textura.Height / 2);
        }

        public override void actualizar(Camera2D camara, GameTime tiempo)
        {
            
        }

        public override void dibujar(SpriteBatch sprite, Camera2D camara)
        {
            sprite.Draw(textura, camara.position, new Rectangle(0, 0, textura.Width, textura.Height), color, 0, Vector2.Zero, zoom, SpriteEffects.None, 1f);
        }
    }
}
