/*
 * Drives the title and pause menus and the level sequence behind them. cargar loads a first level
 * as background and the sketch shader. actualizar either runs the menu (shader jitter, cursor
 * movement, then selection) or updates the active level while a black curtain fades out. When the
 * level goes inactive, it fades the curtain back in and moves on to the next level or the end
 * text. dibujar follows the same activo switch, so activo decides each frame whether input and
 * drawing go to the menu or to the level.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Iman.Escenarios;
using Iman.Controles;
using Iman.Camaras;
using Iman.Shaders;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Iman.Menus
{
    class Menu
    {
        Post_Processing shader;

        /// <summary>
        /// Index into opciones. recorrerMenu keeps it within 0..Count-1, and every branch that
        /// replaces opciones resets it to 0.
        /// </summary>
        int opcionSeleccionada;
        /// <summary>
        /// Text of the highlighted option. recorrerMenu refreshes it each active frame, just before
        /// seleccionarOpciones reads it.
        /// </summary>
        string opcion;
        Color color = Color.White;
        List<string> opciones = new List<string>();
        Texture2D titulo;
        SpriteFont fuenteOpciones;
        Escenario mapa;
        public bool activo;
        /// <summary>
        /// Curtain alpha, where 255 is fully black. It falls by 1 per update while a level runs and
        /// rises by 1 once the level ends, so each fade takes about 254 updates.
        /// </summary>
        Color colorCortina = Color.Black;
        public bool exit;
        public bool creditos;
        /// <summary>
        /// White at alpha 0, so the end text starts invisible and fades in once creditos is set.
        /// </summary>
        Color colorCreditos = new Color(Color.White, 0);
        ContentManager content;
        Texture2D cortina;

        public void cargar( ContentManager content, Camera2D camara)
        {
            this.content = content;
            activo = true;
            opciones = new List<string>();
            opciones.Add("Play");
            opciones.Add("Quit");
            fuenteOpciones = content.Load<SpriteFont>("Textos/fuente");
            titulo = content.Load <Texture2D>("Graficos/Menu/titulo");
            cortina = content.Load<Texture2D>("Graficos/Menu/cortina");
            mapa = new Escenario_01();
            mapa.cargar(content, camara);
            shader = new NonPhotoRealistic();
            shader.cargar(content);
            shader.activo = true;
        }


        public void actualizar(Control control, GameTime tiempo, ContentManager content, Camera2D camara)
        {
            // Start only reopens the menu over a running level. The menu then shows whatever
            // opciones holds, which after Play is Resume and Menu.
            if (control.Start_&&!activo)
                activo = true;
            if(activo){
                shader.actualizar(tiempo);
                 recorrerMenu(control);
                 seleccionarOpciones(control, content, camara);
                }         
            else if (mapa.activo)
            {
                if (colorCortina.A > 1)
                    colorCortina.A -= 1;
                  mapa.actualizar(tiempo,camara,control);  
            }else
            {
                if (colorCortina.A < 254) colorCortina.A += 1; 
                else
                {
                    // A level signals its end by clearing mapa.activo. ID 0 leads to Escenario_02
                    // and ID 1 to the end text.
                    if (mapa.ID == 0)
                    {
                        mapa = new Escenario_02();
                        mapa.cargar(content, camara);
                        mapa.activo = true;
                    }
                    else if (mapa.ID == 1)
                    {
                        creditos = true;
                        if (colorCreditos.A < 254) colorCreditos.A += 1; 
                    }
                }
            }
              
        }

        public void dibujar(SpriteBatch sprite, Camera2D camara, GraphicsDeviceManager graphics)
        {
            if (activo)
            {
                // The caller's batch is ended and restarted in Immediate mode with no blending, so
                // the shader pass, applied after Begin, shades only the title image. The final
                // Begin leaves a plain batch open for the caller.
                sprite.End();
                sprite.Begin(SpriteSortMode.Immediate, BlendState.Opaque);
                shader.iniciar(sprite, graphics);
                sprite.Draw(titulo, Vector2.Zero, Color.White);
                shader.finalizar(sprite, graphics);
                sprite.End();
                sprite.Begin();
                for (int i = 0; i < opciones.Count; i++)
                {
                    string tmp = opciones[i];
                    if (opcionSeleccionada == i)
                    {
                        color = Color.Green;
                        // The selected entry gets a leading asterisk only for this DrawString. tmp
                        // restores it afterwards, so the strings read by recorrerMenu and the
                        // selection switch stay unchanged.
                        opciones[i] = "*" + opciones[i];
                    }
                    else
                    {
                        color = Color.Yellow;
                        opciones[i] = tmp;
                    }
                    // Options stack 50 pixels apart from y 150, so the second one sits at y 200.
                    sprite.DrawString(fuenteOpciones, opciones[i], new Vector2(250, 150 + (50 * i)),color);
                    opciones[i] = tmp;
                }            
            }
            else
            {
                mapa.dibujar(sprite,camara,graphics);
                sprite.Draw(cortina, new Rectangle((int)camara.position.X, (int)camara.position.Y, 640, 480), colorCortina);
                if (creditos) 
                 sprite.DrawString(fuenteOpciones, "FIN...", new Vector2(camara.position.X + 260, camara.position.Y + 200), colorCreditos); 
            }
        }

        private void seleccionarOpciones(Control control, ContentManager content, Camera2D camara)
        {
            if (control.A_)
            {
                switch (opcion)
                {
                    case "Play":
                        mapa = new Escenario_01();
                        mapa.cargar(content, camara);
                        mapa.activo = true;
                        opciones = new List<string>();
                        opciones.Add("Resume");
                        opciones.Add("Menu");
                        // Starting at full black makes the new level fade in.
                        colorCortina.A = 255;
                        opcionSeleccionada = 0;
                        activo = false;
                        break;
                    case "Quit":
                        exit = true;
                        break;
                    case "Resume":
                        mapa.activo = true;
                        activo = false;
                        break;
                    case "Menu":
                        mapa.activo = false;
                        opciones = new List<string>();               
                        opciones.Add("Play");
                        opciones.Add("Quit"); 
                        opcionSeleccionada = 0;
                        activo = true;
                        break;
                }
            }
        }

        private void recorrerMenu(Control control)
        {
            if (control.Down_)
            {
                // Moves wrap around: with two options, Down from index 1 goes to 0 and Up from 0
                // goes to 1.
                if (opcionSeleccionada == opciones.Count - 1)
                    opcionSeleccionada = 0;
                    else
                    opcionSeleccionada++;
            }

            if (control.Up_)
            {
                if (opcionSeleccionada == 0)
                    opcionSeleccionada = opciones.Count - 1;
                else
                    opcionSeleccionada--;
            }

            opcion = opciones[opcionSeleccionada];
        }



    }
}
