/*
 * First level, ID 0: cargar lays out four fixed platforms, a gravity-enabled platform, one
 * vertical mover, four layers, two swaying branches and finally the child, then sets world and
 * camera bounds. actualizar advances physics, camera, layers, branches and objects each frame and
 * clears activo once the child rises above Y 20. dibujar interleaves layers, branches and objects
 * from back to front.
 */
using System.Collections.Generic;
using Iman.Camaras;
using Iman.Controles;
using Iman.Fisicas;
using Iman.Graficos;
using Iman.Objetos;
using Iman.Shaders;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Iman.Escenarios
{
    class Escenario_01 : Escenario
    {
        public override void cargar(ContentManager content, Camera2D camara)
        {

            #region Inicializar Historia
            fisica = new Fisica();         
            ID = 0;
            #endregion

            #region Crear Plataformas
            // NULL-design platforms are collision only, because dibujarObjetos skips them.
            crearPlataforma(new Rectangle(0, 510, 600, 25), Objeto.Diseño.NULL, Objeto.Colision.Superior, content);        
            crearPlataforma(new Rectangle(550, 400, 200, 150), Objeto.Diseño.NULL, Objeto.Colision.Total, content);            
            // Width and height of these rectangles are 0, so only their top-left corner sets the
            // platform position.
            crearPlataforma(new Rectangle(0, 300, 0, 0), Objeto.Diseño._02, Objeto.Colision.Superior, content);
            crearPlataforma(new Rectangle(100, 370, 0, 0), Objeto.Diseño._02, Objeto.Colision.Superior, content);            
            #endregion

            #region Crear Objetos
            crearPlataformaIman(new Vector2(550, 300), Objeto.Diseño._01, Objeto.Colision.Superior, content);
            // Moves vertically between Y 0 and 220 at speed 1.
            crearPlataformaMovediza(new Vector2(40, 0), content, Objeto.Diseño._03, Objeto.Movimiento.Vertical, 220, 1);
            #endregion

            #region Crear Gráficos
            // Creation order fixes the indices dibujar uses: 0 sky, 1 background, 2 floor, 3
            // front.
            crearGrafico(Grafico.Diseño._01, Grafico.Tipo.Cielo, Vector2.Zero, 1, content);
            crearGrafico(Grafico.Diseño._01, Grafico.Tipo.Background, new Vector2(0, 250), 1.1f, content);
            crearGrafico(Grafico.Diseño._01, Grafico.Tipo.Suelo, new Vector2(0, 0), 1.2f, content);
            crearGrafico(Grafico.Diseño._01, Grafico.Tipo.Front, new Vector2(0, 550), 1.5f, content);
            #endregion

            #region Crear Ramas
            // Both branches hang at (700, 270); branch 0 starts at 0.5 rad and, since Ramas first
            // swings downward, falls to -0.1 before swaying within ±0.1.
            ramas = new List<Ramas>();
            ramas.Add(new Ramas());
            ramas[0].posicion = new Vector2(700, 270);
            ramas[0].rotacion = 0.5f;
            ramas[0].diseño = Ramas.Diseño._01;
            ramas[0].direccion = SpriteEffects.FlipVertically;

            ramas.Add(new Ramas());
            ramas[1].posicion = new Vector2(700, 270);
            ramas[1].rotacion = -0.1f;
            ramas[1].diseño = Ramas.Diseño._01;
            ramas[1].direccion = SpriteEffects.FlipHorizontally;

            foreach (Ramas rama in ramas)
            {
                rama.cargar(content);
            }
            #endregion
            // NIÑO
            crearNiño(new Vector2(50, 390), content);

            // NIÑO

            limites = new Rectangle(0, -100, 750, 480);
            camara.scale = 1.0f;
            camara.position = new Vector2(0, 150);
            // Camera clamp: X in 0..128 and Y in 0..95, since Right is X + Width and Bottom is Y +
            // Height.
            camara.limites = new Rectangle(0, 0, 128, 95);


        }
        public override void actualizar(GameTime tiempo, Camera2D camara, Control control)
        {
            // Physics runs before moverCamara, so the camera follows the child after this frame's
            // step, and the layers then read the updated camera position for parallax.
            fisica.actualizar(objetos, tiempo);
            moverCamara(camara);

            foreach (Grafico grafico in graficos)
            {
                grafico.actualizar(camara, tiempo);
            }

            foreach (Ramas rama in ramas)
            {
                rama.actualizar(tiempo);
            }

            foreach (Objeto objeto in objetos)
            {
                objeto.actualizar(tiempo, control);
            }

            // The child is the last object; reaching Y below 20, i.e. higher on screen, ends the
            // level.
            if (objetos[objetos.Count - 1].posicion.Y < 20)
            {
                activo = false;
            }
        }
        /// <summary>
        /// Back to front: sky, background, branch 0, floor, branch 1, objects, front.
        /// </summary>
        public override void dibujar(SpriteBatch sprite, Camera2D camara, GraphicsDeviceManager graphics)
        {
            graficos[0].dibujar(sprite, camara);
            graficos[1].dibujar(sprite, camara);

            ramas[0].dibujar(sprite);

            graficos[2].dibujar(sprite, camara);

            ramas[1].dibujar(sprite);

            dibujarObjetos(sprite, camara);

            graficos[3].dibujar(sprite, camara);
        }
        /// <summary>
        /// NULL-design objects, such as invisible platforms and slope blocks, are not drawn.
        /// </summary>
        private void dibujarObjetos(SpriteBatch sprite, Camera2D camara)
        {
            foreach (Objeto objeto in objetos)
            {
                if (objeto.diseño != Objeto.Diseño.NULL)
                {
                    objeto.dibujar(sprite, camara);
                }
            }
        }
    }
}
