/*
 * A static floor tile. cargar loads its texture by design name and records its starting position
 * and center, and dibujar draws the whole texture at posicion scaled by zoom, using the top-left
 * corner as origin; actualizar does nothing.
 */
using Microsoft.Xna.Framework;
using Iman.Camaras;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Iman.Graficos
{
    class Suelo : Grafico
    {
        public override void cargar(ContentManager content)
        {
                textura= content.Load<Texture2D>("Graficos/Suelos/" + diseño.ToString()); 
                y = posicion.Y;
                x = posicion.X;
                origen = new Vector2(textura.Width / 2, textura.Height / 2);
        }

        public override void actualizar(Camera2D camara, GameTime tiempo)
       {
        }

        public override void dibujar(SpriteBatch sprite, Camera2D camara)
        {
                sprite.Draw(textura, posicion, new Rectangle(0, 0, textura.Width, textura.Height), Color.White , 0, Vector2.Zero, zoom, SpriteEffects.None, 1f);
        }
    }
}
