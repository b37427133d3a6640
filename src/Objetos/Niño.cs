/*
 * A player character driven by a Control: it walks, jumps while B is held, projects a magnet field
 * while A is held, animates from an 8-by-2 sprite sheet and plays a jump cue through XACT. cargar
 * must run first, because it loads the textures, frame size and audio that every later call uses.
 * Each actualizar runs movement, jumping, state choice, animation and the magnet in that order.
 * saltar and cambiarEstados set estado, which animar turns into a sheet frame, and usarMagnetismo
 * places the field from the orientacion that mover set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Iman.Camaras;
using Iman.Controles;
using Microsoft.Xna.Framework.Audio;

namespace Iman.Objetos
{
    class Niño : Objeto
    {
        Rectangle cuadro = new Rectangle();
        Color color = Color.White;
        float zoom = 1;
        SpriteEffects direccion = SpriteEffects.None;
        float distanciaSalto;
        float limiteSalto;
        float velocidadSalto;
        float alturaSalto;
        float maxFrameRate;
        float frameRate;
        Vector2 framePerSeconds;

        Vector2 frameIman = new Vector2(60, 0);
        Texture2D texturaIman;
        Rectangle cuadroIman;
        SpriteEffects direccionIman;
        float rotacionIman;
        Vector2 posicionIman;

        AudioEngine engine;
        WaveBank wave;
        SoundBank sound;

        public override void cargar(ContentManager content)
        {
            // Inicializacion
            tipoObjeto = Objeto.TipoObjeto.Personaje;
            diseño = Objeto.Diseño._01;
            gravedad = true;

            textura = content.Load<Texture2D>("Graficos/Personajes/niño");

            // cuadro is one frame of the sheet, and its Width and Height are the steps animar uses
            // to move between columns and rows.
            cuadro = new Rectangle(0, 0, textura.Width / 8, textura.Height / 2);

            cuerpo = new Rectangle((int)posicion.X, (int)posicion.Y, (int)(cuadro.Width * zoom), (int)(cuadro.Height * zoom));
            origen = new Vector2(cuerpo.Width / 2, cuerpo.Height / 2);

            velocidad = 3;
            alturaSalto = 7;

            // Para pixel perfect collision.
            textureData = new Color[textura.Width * textura.Height];
            textura.GetData(textureData);

            // Animacion
            framePerSeconds = new Vector2(60, 0);
            // The X of the last column. For example, a 256-pixel-wide sheet has 32-pixel frames,
            // and the last one starts at 224.
            maxFrameRate = textura.Width - cuadro.Width;

            // magnetismo
            rangoIman = 50;
            texturaIman = content.Load<Texture2D>("Graficos/Personajes/iman");
            cuadroIman = new Rectangle(0, 0, 5, 10);

            // Sonido
            engine = new AudioEngine("content/Audio/Audio.xgs");
            wave = new WaveBank(engine, "content/Audio/wave bank.xwb");
            // engine.Update in actualizar keeps these XACT cues playing.
            sound = new SoundBank(engine, "content/Audio/sound bank.xsb");

        }

        public override void actualizar(GameTime tiempo, Control control)
        {
            mover(control);
            saltar(control);
            cambiarEstados(control);
            animar(tiempo, control);
            usarMagnetismo(control);
            engine.Update();
        }

        public override void dibujar(SpriteBatch sprite, Camera2D camara)
        {
            if (usandoIman)
            {
                // dibujarIman ends and restarts the caller's SpriteBatch, so dibujar must be
                // called between Begin and End. The magnet is flushed first, so the character is
                // drawn over it.
                dibujarIman(sprite, camara);
            }
            sprite.Draw(textura, new Vector2(posicion.X + origen.X, posicion.Y + origen.Y), cuadro, color, rotacion, origen, zoom, direccion, 1);
        }

        private void usarMagnetismo(Control control)
        {
            if (control.AHold)
            {
                usandoIman = true;
            }
            else
            {
                usandoIman = false;
            }
            // Abajo has no case, so facing down keeps the previous field and the previous magnet
            // pose.
            switch (orientacion)
            {
                case Objeto.Orientacion.Izquierda:
                    // The field is rangoIman wide (50) and as tall as the body, and it starts 10
                    // pixels past the body's right edge.
                    iman = new Rectangle(cuerpo.Right + 10, (int)posicion.Y, (int)rangoIman, cuerpo.Height);
                    posicionIman = new Vector2(cuerpo.Right, posicion.Y);
                    direccionIman = SpriteEffects.None;
                    rotacionIman = 0;
                    break;
                case Orientacion.Derecha:
                    iman = new Rectangle((int)(posicion.X - rangoIman) - 10, (int)posicion.Y, (int)rangoIman, cuerpo.Height);
                    posicionIman = new Vector2(cuerpo.Left - rangoIman, posicion.Y);
                    direccionIman = SpriteEffects.FlipHorizontally;
                    rotacionIman = 0;
                    break;
                case Orientacion.Arriba:
                    iman = new Rectangle((int)posicion.X, (int)(posicion.Y - rangoIman) - 10, cuerpo.Width, (int)rangoIman);
                    posicionIman = new Vector2(posicion.X, posicion.Y);
                    rotacionIman = 0 - 1.57f;
                    break;
            }
        }

        private void mover(Control control)
        {
            // Left and Right are checked separately, so holding both cancels the movement while
            // Right's orientation and flip win. In the same way, Down overrides Up.
            if (control.LeftHold)
            {
                posicion.X -= velocidad;
                direccion = SpriteEffects.None;
                orientacion = Orientacion.Izquierda;
            }

            if (control.RightHold)
            {
                posicion.X += velocidad;
                direccion = SpriteEffects.FlipHorizontally;
                orientacion = Orientacion.Derecha;
            }

            if (control.UpHold)
            {
                orientacion = Orientacion.Arriba;
            }

            if (control.DownHold)
            {
                orientacion = Orientacion.Abajo;
            }

            cuerpo = new Rectangle((int)posicion.X, (int)posicion.Y, cuadro.Width, cuadro.Height);
            origen = new Vector2(posicion.X + cuerpo.Width / 2, posicion.Y + cuerpo.Height / 2);
        }

        private void saltar(Control control)
        {
            // The press frame primes a jump. The target starts at the current Y and may climb at
            // most 600 pixels, and the speed resets to alturaSalto (7). The cue plays only when
            // colisionSuperior is set.
            if (control.B_)
            {
                if (colisionSuperior)
                {
                    sound.PlayCue("jump");
                }

                limiteSalto = posicion.Y - 600;
                distanciaSalto = posicion.Y;
                velocidadSalto = alturaSalto;
            }

            // Each held frame moves the target 8 pixels up while the body rises by the speed,
            // which drops 0.2 per frame. Starting from 7, the speed falls below 0.3 after about 34
            // frames, about 126 pixels higher. Releasing B ends the ascent.
            if (control.BHold && estado != Estado.Cayendo && !colisionInferior)
            {
                if (distanciaSalto > limiteSalto)
                {
                    distanciaSalto -= 8;
                    estado = Estado.Saltando;
                }

                if (estado == Estado.Saltando && posicion.Y > distanciaSalto)
                {
                    posicion.Y -= velocidadSalto;

                    if (velocidadSalto >= .2f)
                    {
                        velocidadSalto -= .2f;
                    }

                    if (velocidadSalto < .3f)
                    {
                        estado = Estado.Parado;
                    }
                }
            }
            else
            {
                distanciaSalto = 0;
                velocidadSalto = 0;
                estado = Estado.Cayendo;
            }
        }

        private void cambiarEstados(Control control)
        {
            // A jump in progress keeps its state. Otherwise horizontal input picks Corriendo and
            // no horizontal input picks Parado, and without colisionSuperior the character falls.
            if (estado != Estado.Saltando)
            {
                if (control.LeftHold || control.RightHold)
                {
                    estado = Estado.Corriendo;
                    colisionEscalera = false;
                }

                if (!control.RightHold && !control.LeftHold)
                {
                    estado = Estado.Parado;
                }
            }

            if (!colisionSuperior && estado != Estado.Saltando)
            {
                estado = Estado.Cayendo;
            }
        }

        private void animar(GameTime gameTime, Control control)
        {
            switch (estado)
            {
                case Estado.Saltando:
                    cuadro.Y = cuadro.Height;
                    cuadro.X = cuadro.Width * 5;
                    break;
                case Estado.Cayendo:
                    cuadro.Y = cuadro.Height;
                    cuadro.X = cuadro.Width * 6;
                    break;
                case Estado.Parado:
                    cuadro.Y = cuadro.Height;
                    cuadro.X = cuadro.Width * 3;
                    break;
                case Estado.Corriendo:
                    // frameRate grows by about 10 per frame at 60 frames per second, so 32-pixel
                    // frames advance every fourth call. Setting X to minus one width makes the
                    // increment land it on column 0.
                    if (frameRate > cuadro.Width)
                    {
                        frameRate = 0;
                        if (cuadro.X >= maxFrameRate)
                        {
                            cuadro.X = -cuadro.Width;
                        }
                        cuadro.Y = 0;
                        cuadro.X += cuadro.Width;
                    }
                    frameRate += framePerSeconds.X * ((float)gameTime.ElapsedGameTime.TotalSeconds * 10);
                    break;
            }
            // frameIman starts at 60, so the first call advances at once. The 5-pixel-wide source
            // then cycles through X values 0 to 45, which is ten frames.
            if (frameIman.X > 5)
            {
                if (cuadroIman.X == 45)
                {
                    cuadroIman.X = 0;
                }
                else
                {
                    cuadroIman.X += 5;
                }
                frameIman.X = 0;
            }
            frameIman.X += (float)gameTime.ElapsedGameTime.TotalSeconds * 100;
        }

        private void dibujarIman(SpriteBatch sprite, Camera2D camara)
        {
            sprite.End();
            sprite.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, null, null, null, camara.transform);
            sprite.Draw(texturaIman, new Rectangle((int)posicionIman.X, (int)posicionIman.Y, (int)rangoIman, 100), cuadroIman, Color.White, rotacionIman, Vector2.Zero, direccionIman, 1);
            sprite.End();
            // Restarting leaves the batch open for the character and the caller's End, but with
            // these settings rather than the caller's.
            sprite.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, null, null, null, camara.transform);
        }
    }
}
