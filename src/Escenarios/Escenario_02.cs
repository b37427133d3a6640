/*
 * Second level, ID 1, built like the first but taller: five fixed invisible platforms, a
 * gravity-enabled platform, three vertical movers, five layers and the child, with no branches.
 * Its actualizar ends the level only when the child is both above Y 150 and past X 660.
 */
using Iman.Camaras;
using Iman.Controles;
using Iman.Fisicas;
using Iman.Graficos;
using Iman.Objetos;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Iman.Escenarios
{
    class Escenario_02 : Escenario
    {
        public override void cargar(ContentManager content, Camera2D camara)
        {

            #region Inicializar Historia
            fisica = new Fisica();           
            ID = 1;
            #endregion

            #region Crear Plataformas
            // All five fixed platforms use Diseño.NULL, so they are collision only.
            crearPlataforma(new Rectangle(0, 785, 600, 25), Objeto.Diseño.NULL, Objeto.Colision.Superior, content);
            crearPlataforma(new Rectangle(600, 600, 200, 400), Objeto.Diseño.NULL, Objeto.Colision.Total, content);
            crearPlataforma(new Rectangle(0, 520, 265, 25), Objeto.Diseño.NULL, Objeto.Colision.Superior, content);
            crearPlataforma(new Rectangle(190, 305, 270, 25), Objeto.Diseño.NULL, Objeto.Colision.Superior, content);
            crearPlataforma(new Rectangle(580, 225, 240, 25), Objeto.Diseño.NULL, Objeto.Colision.Superior, content);
            #endregion

            #region Crear Objetos
            crearPlataformaIman(new Vector2(300, 500), Objeto.Diseño._04, Objeto.Colision.Superior, content);            
            // Vertical ranges: 330..380 at speed 1, 320..390 at speed 2, and 120..320 at speed 2.
            crearPlataformaMovediza(new Vector2(505, 330), content, Objeto.Diseño._03, Objeto.Movimiento.Vertical, 50, 1);
            crearPlataformaMovediza(new Vector2(300, 320), content, Objeto.Diseño._03, Objeto.Movimiento.Vertical, 70, 2);
            crearPlataformaMovediza(new Vector2(35, 120), content, Objeto.Diseño._03, Objeto.Movimiento.Vertical, 200, 2);

            #endregion

            #region Crear Gráficos
            // Indices used by dibujar: 0 sky, 1 background, 2 floor, 3 and 4 two front pieces
            // anchored at X 400 and X 0.
            crearGrafico(Grafico.Diseño._02, Grafico.Tipo.Cielo, Vector2.Zero, 1.1f, content);
            crearGrafico(Grafico.Diseño._02, Grafico.Tipo.Background, new Vector2(0, 300), 1.1f, content);
            crearGrafico(Grafico.Diseño._02, Grafico.Tipo.Suelo, new Vector2(0, 120), 1.2f, content);
            crearGrafico(Grafico.Diseño._02, Grafico.Tipo.Front, new Vector2(400, 1000), .9f, content);
            crearGrafico(Grafico.Diseño._02, Grafico.Tipo.Front, new Vector2(0, 1040), .9f, content);
            #endregion



            // NIÑO
            crearNiño(new Vector2(50, 680), content);
            // NIÑO

            limites = new Rectangle(0, -100, 750, 480);

            camara.scale = 1.0f;
            camara.position = new Vector2(0, 150);
            // Camera Y may range from -200 to 400 (Bottom is -200 + 600), far more vertical room
            // than the first level's 0..95.
            camara.limites = new Rectangle(0, -200, 128, 600);

        }
        public override void actualizar(GameTime tiempo, Camera2D camara, Control control)
        {
            // Same order as the first level: physics, camera, layers, then objects.
            fisica.actualizar(objetos, tiempo);
            moverCamara(camara);

            foreach (Grafico grafico in graficos)
            {
                grafico.actualizar(camara, tiempo);
            }

            foreach (Objeto objeto in objetos)
            {
                objeto.actualizar(tiempo, control);
            }

            // Both tests must pass: the child, as last object, must be high (Y below 150) and far
            // right (X above 660).
            if (objetos[objetos.Count - 1].posicion.Y < 150 &&
                objetos[objetos.Count - 1].posicion.X > 660)
            {
                activo = false;
            }
        }
        /// <summary>
        /// The two front pieces are drawn after the objects, so they cover them.
        /// </summary>
        public override void dibujar(SpriteBatch sprite, Camera2D camara, GraphicsDeviceManager graphics)
        {
            graficos[0].dibujar(sprite, camara);
            graficos[1].dibujar(sprite, camara);
            graficos[2].dibujar(sprite, camara);

            dibujarObjetos(sprite, camara);

            graficos[3].dibujar(sprite, camara);
            graficos[4].dibujar(sprite, camara);
        }
        /// <summary>
        /// Skips NULL-design objects, which are collision only.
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
