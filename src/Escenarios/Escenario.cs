/*
 * Base for a level: subclasses build it in cargar through the protected crear helpers, each of
 * which configures one platform, child or layer, loads it and appends it to objetos or graficos.
 * Creation order matters, because moverCamara treats the last entry of objetos as the object to
 * follow and subclasses draw graficos by index. The shown subclasses run physics, then
 * moverCamara, then per-element updates each frame, and set activo to false when their exit
 * condition holds.
 */
using System.Collections.Generic;
using Iman.Camaras;
using Iman.Fisicas;
using Iman.Graficos;
using Iman.Objetos;
using Iman.Shaders;
using Iman.Controles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Iman.Escenarios
{
    abstract class Escenario
    {
        /// <summary>
        /// World bounds for the followed object; only Left and Right are read here, in moverCamara.
        /// </summary>
        public Rectangle limites = new Rectangle();
        /// <summary>
        /// Platforms and the child share this list; the last element is the one the camera follows
        /// and clamps, so the child must be added last.
        /// </summary>
        public List<Objeto> objetos = new List<Objeto>();
        protected List<Grafico> graficos = new List<Grafico>();
        protected List<Ramas> ramas;
        protected Post_Processing shader;
        protected Fisica fisica;

        public bool activo;
        public int ID;

        public abstract void cargar(ContentManager content, Camera2D camara);
        public abstract void actualizar(GameTime tiempo, Camera2D camara, Control control);
        public abstract void dibujar(SpriteBatch sprite, Camera2D camara, GraphicsDeviceManager graphics);

        /// <summary>
        /// Fixed platform whose body is exactly the given rectangle; its position is the
        /// rectangle's top-left corner, e.g. (550, 400) for Rectangle(550, 400, 200, 150).
        /// </summary>
        protected void crearPlataforma(Rectangle rectangulo, Objeto.Diseño diseño, Objeto.Colision colision, ContentManager content)
        {
            Plataforma plataforma = new Plataforma();
            plataforma.cuerpo = rectangulo;
            plataforma.colision = colision;
            plataforma.diseño = diseño;
            plataforma.posicion = new Vector2(rectangulo.X, rectangulo.Y);
            plataforma.cargar(content);
            objetos.Add(plataforma);
        }

        /// <summary>
        /// Unlike crearPlataforma, no body rectangle is assigned here, and gravedad is set to true,
        /// which no other helper here does.
        /// </summary>
        protected void crearPlataformaIman(Vector2 posicion, Objeto.Diseño diseño, Objeto.Colision colision, ContentManager content)
        {
            Plataforma plataforma = new Plataforma();
            plataforma.colision = colision;
            plataforma.diseño = diseño;
            plataforma.posicion = posicion;
            plataforma.gravedad = true;
            plataforma.cargar(content);
            objetos.Add(plataforma);
        }
        /// <summary>
        /// Moving platforms always get Colision.Superior, whatever the level passes for the other
        /// platform kinds.
        /// </summary>
        protected void crearPlataformaMovediza(Vector2 posicion, ContentManager content, Objeto.Diseño diseño, Objeto.Movimiento movimiento, int rangoMovimiento, int velocidad)
        {
            Plataforma plataforma = new Plataforma();
            plataforma.colision = Objeto.Colision.Superior;
            plataforma.diseño = diseño;
            plataforma.posicion = posicion;
            plataforma.movimiento = movimiento;
            plataforma.velocidad = velocidad;
            // The travel range is stored along a single axis: X for Horizontal, Y for any other
            // value. Example: start (40, 0), Vertical, range 220 gives posicionInicial 0 and
            // posicionFinal 220.
            if (movimiento == Objeto.Movimiento.Horizontal)
            {
                plataforma.posicionInicial = (int)posicion.X;
                plataforma.posicionFinal = (int)posicion.X + rangoMovimiento;
            }
            else
            {
                plataforma.posicionInicial = (int)posicion.Y;
                plataforma.posicionFinal = (int)posicion.Y + rangoMovimiento;
            }
            plataforma.cargar(content);
            objetos.Add(plataforma);
        }

        /// <summary>
        /// Builds a slope as a row of 5x5 invisible (Diseño.NULL), fully solid blocks, stepping 5
        /// right and inclinacion up per block; from (0, 100) with largo 3 and inclinacion 2 the
        /// blocks sit at (0, 100), (5, 98) and (10, 96). Zero or negative largo creates nothing.
        /// </summary>
        protected void crearSubida(Vector2 posicion, int largo, int inclinacion, ContentManager content)
        {
            for (int i = 0; i < largo; i++)
            {
                Plataforma plataforma = new Plataforma();
                plataforma.cuerpo = new Rectangle((int)posicion.X, (int)posicion.Y, 5, 5);
                plataforma.colision = Objeto.Colision.Total;
                plataforma.diseño = Objeto.Diseño.NULL;
                plataforma.posicion = new Vector2(posicion.X, posicion.Y);
                plataforma.cargar(content);
                objetos.Add(plataforma);
                // posicion is a copy of the caller's Vector2, since Vector2 is a struct, so
                // advancing it here leaves the caller's value unchanged.
                posicion.X += 5;
                posicion.Y -= inclinacion;
            }
        }

        /// <summary>
        /// Same as crearSubida except each block steps inclinacion down, since Y grows downward on
        /// screen.
        /// </summary>
        protected void crearBajada(Vector2 posicion, int largo, int inclinacion, ContentManager content)
        {
            for (int i = 0; i < largo; i++)
            {
                Plataforma plataforma = new Plataforma();
                plataforma.cuerpo = new Rectangle((int)posicion.X, (int)posicion.Y, 5, 5);
                plataforma.colision = Objeto.Colision.Total;
                plataforma.diseño = Objeto.Diseño.NULL;
                plataforma.posicion = new Vector2(posicion.X, posicion.Y);
                plataforma.cargar(content);
                objetos.Add(plataforma);
                posicion.X += 5;
                posicion.Y += inclinacion;
            }
        }

        protected void crearGrafico(Grafico.Diseño diseño, Grafico.Tipo tipo, Vector2 posicion, float zoom, ContentManager content)
        {
            // Background is the fallback when tipo matches none of the cases below.
            Grafico elemento = new Background();

            switch (tipo)
            {
                case Grafico.Tipo.Background:
                    elemento = new Background();
                    break;
                case Grafico.Tipo.Cielo:
                    elemento = new Cielo();
                    break;
                case Grafico.Tipo.Front:
                    elemento = new Front();
                    break;
                case Grafico.Tipo.Suelo:
                    elemento = new Suelo();
                    break;
            }

            elemento.posicion = posicion;
            elemento.zoom = zoom;
            elemento.diseño = diseño;
            elemento.tipo = tipo;
            elemento.cargar(content);
            // Layers are appended in call order and subclasses draw them by index, so reordering
            // crearGrafico calls changes which layer sits in front.
            graficos.Add(elemento);
        }

        protected void crearNiño(Vector2 posicion, ContentManager content)
        {
            Niño niño = new Niño();
            niño.posicion = posicion;
            niño.cargar(content);
            objetos.Add(niño);
        }
        /// <summary>
        /// Places the camera 320 left of and 240 above the last object's origin, each axis clamped
        /// to camara.limites. Example: origin X 50 gives -270, clamped up to Left 0. Throws if
        /// objetos is empty.
        /// </summary>
        protected void moverCamara(Camera2D camara)
        {
            camara.position.X = objetos[objetos.Count - 1].origen.X - 320;
            camara.position.X = MathHelper.Clamp(camara.position.X, camara.limites.Left, camara.limites.Right);


            camara.position.Y = objetos[objetos.Count - 1].origen.Y - 240;
            camara.position.Y = MathHelper.Clamp(camara.position.Y, camara.limites.Top, camara.limites.Bottom);

            // Keeps the followed object inside limites horizontally; the upper bound subtracts its
            // body width so its right edge stops at limites.Right. With Right 750 and a 40-wide
            // body, X stays within 0..710.
            objetos[objetos.Count - 1].posicion.X = MathHelper.Clamp(objetos[objetos.Count - 1].posicion.X, limites.Left, limites.Right - objetos[objetos.Count - 1].cuerpo.Width);
        }
    }
}
