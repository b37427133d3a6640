using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Iman.Graficos
{
    class Suelo : Grafico
    {
        public override void cargar(ContentManager content)
        {
            textura = content.Load<Texture2D>("Graficos/Sueles/" + diseño);
        }
        public override void dibujar(SpriteBatch sprite, Iman.Camaras.Camera2D camara)
        {
            sprite.Draw(textura, posicion, new Rectangle(0, -6000, textura.Width, textura.Height + 6000), Color.White, 0f, Vector2.Zero, zoom, SpriteEffects.None, 1f);
        } 
    }
}
