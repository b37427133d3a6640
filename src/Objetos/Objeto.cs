using Microsoft.Xna.Framework.Content;
using Iman.Camaras;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Iman.Controles;

namespace Iman.Objetos
{
    abstract class Objeto
    {
        /// <summary>
        /// Define si por ejemplo el muñeco está saltando, corriendo, etc.
        /// </summary>
        public enum Estado { Parado, Corriendo, Saltando, Cayendo };
        /// <summary>
        /// Tipo de colision del objeto
        /// </summary>
        public enum Colision { Superior, Lateral, Inferior, Total, Ninguna };
        /// <summary>
        /// pueden ir todas las direcciones
        /// </summary>
        public enum Orientacion { Arriba, Abajo, Derecha, Izquierda };
        /// <summary>
        /// Los objetos pueden ser de varios tipos
        /// </summary>
        public enum TipoObjeto { Plataforma, Escalera, Personaje, Enemigo, Arma };
        /// <summary>
        /// Puede ser mpvimiento para arriba-abajo o izquierda derecha
        /// </summary>
        public enum Movimiento { Ninguno, Vertical, Horizontal };
        /// <summary>
        /// Todos los objetos utilizan estas imagenes...
        /// </summary>
        public enum Diseño { NULL, _01, _02, _03, _04, _05, _06, _07, _08, _09, _10, _11, _12, _13, _14, _15, _16, _17, _18, _19 };
        public Diseño diseño;
        public Orientacion orientacion;
        public TipoObjeto tipoObjeto;
        /// <summary>
        /// Si el objeto está activo
        /// </summary>
        public bool activo;
        public Colision colision;
        public Movimiento movimiento;
        /// <summary>
        /// Posicion inicial al mobimiento, si es que tiene...
        /// </summary>
        public int posicionInicial;
        /// <summary>
        /// Posicion final al movimiento, si es que tiene...
        /// </summary>
        public int posicionFinal;
        public Estado estado;
        /// <summary>
        /// Cuerpo del objeto, en caso de ser escalera, plataforma por ejemplo...
        /// </summary>
        public Rectangle cuerpo;
        public Texture2D textura;
        /// <summary>
        /// Para el pixel perfect collision.
        /// </summary>
        public Color[] textureData;
        public Vector2 posicion;
        public Vector2 origen;
        public int velocidad = 0;
        public int masa = 0;
        public bool colisionSuperior;
        public bool colisionInferior;
        public bool colisionIzquierda;
        public bool colisionDerecha;
        public bool colisionEscalera;
        /// <summary>
        /// Magnetismo...
        /// </summary>
        public Rectangle iman = new Rectangle();
        /// <summary>
        /// para magnetismo...
        /// </summary>
        public bool ida;
        public bool vuelta;
        /// <summary>
        /// Rotacion del objeto
        /// </summary>
        public float rotacion;
        /// <summary>
        /// Si le afecta la gravedad o no
        /// </summary>
        public bool gravedad;
        /// <summary>
        /// Fuerza de gravedad del objeto...
        /// </summary>
        public float fuerzaGravedad;
        public float rangoIman;
        public bool usandoIman;
        public Vector2 puntoIman;

        /// <summary>
        /// Para cargar todo lo que necesita el objeto...
        /// </summary>
        public abstract void cargar(ContentManager content);
        /// <summary>
        /// Para actualizar...
        /// </summary>
        public abstract void actualizar(GameTime tiempo, Control control);
        /// <summary>
        /// Para dibujar el objeto
        /// </summary>
        public abstract void dibujar(SpriteBatch sprite, Camera2D camara);
    }
}
