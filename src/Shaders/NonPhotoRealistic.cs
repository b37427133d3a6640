/*
 * Sketch-style shader used for the title screen. actualizar picks a new random jitter offset at a
 * fixed interval. iniciar passes that offset and the sketch texture to the ColorSketch technique
 * and applies its first pass, so the sprites an Immediate batch draws after it are shaded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Iman.Shaders
{
    class NonPhotoRealistic : Post_Processing
    {      
        bool enableEdgeDetect;
        bool enableSketch;

        /// <summary>
        /// Controls how often the sketch jitter changes.
        /// </summary>
        float sketchJitterSpeed;

        Texture2D sketchTexture;
        Random random = new Random();
        Vector2 sketchJitter;
        TimeSpan timeToNextJitter;

        public override void cargar(ContentManager Content)
        {
            sketchJitterSpeed = 0.05f;
            enableEdgeDetect = true;
            enableSketch = true;
            efecto = Content.Load<Effect>("Shaders/PostprocessEffect");
            sketchTexture = Content.Load<Texture2D>("Shaders/SketchTexture");
        }

        public override void finalizar(SpriteBatch spriteBatch)
        {
        }

        public override void iniciar(SpriteBatch spriteBatch)
        {
        }
        public override void actualizar(GameTime gameTime)
        {
            // The interval is added rather than reset, so leftover time carries over. The timer
            // starts at zero, so the first update already sets a jitter. At 60 updates per second,
            // 0.05 s yields a new jitter every third update.
            timeToNextJitter -= gameTime.ElapsedGameTime;
            if (timeToNextJitter <= TimeSpan.Zero)
            {
                sketchJitter.X = (float)random.NextDouble();
                sketchJitter.Y = (float)random.NextDouble();
                timeToNextJitter += TimeSpan.FromSeconds(sketchJitterSpeed);
            }
        }


        public override void iniciar(SpriteBatch spriteBatch, GraphicsDeviceManager graphics)
        {
            if (enableEdgeDetect || enableSketch)
            {
                // A null render target means draws go to the back buffer.
                graphics.GraphicsDevice.SetRenderTarget(null);
                var parameters = efecto.Parameters;
                parameters["SketchJitter"].SetValue(sketchJitter);
                parameters["SketchTexture"].SetValue(sketchTexture);

                efecto.CurrentTechnique = efecto.Techniques["ColorSketch"];
                efecto.CurrentTechnique.Passes[0].Apply();
            }
        }

        /// <summary>
        /// A pass has nothing to end: it stays applied until the batch that follows it ends.
        /// </summary>
        public override void finalizar(SpriteBatch spriteBatch, GraphicsDeviceManager graphics)
        {
        }
    }
}
