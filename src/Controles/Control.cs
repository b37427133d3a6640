/*
 * Holds one input snapshot: a flag per button in two parallel sets (plain and Hold), a pointer
 * position and two pairs of click flags, all exposed as read/write properties. Concrete subclasses
 * fill these fields in cargar and actualizar, both of which receive the Game1 instance, and game
 * code reads them back through the properties. The static verificarJoystick counts attached game
 * controllers through DirectInput and needs no instance.
 */
using Microsoft.DirectX.DirectInput;
using Microsoft.Xna.Framework;

namespace Iman.Controles
{
    /// <summary>
    /// Base for input sources; it only stores state and does no device polling of its own.
    /// </summary>
    public abstract class Control
    {

        protected string nombre;
        public bool ClickDosHold
        {
            get { return clickDosHold; }
            set { clickDosHold = value; }
        }

        public bool ClickUno
        {
            get { return clickUno; }
            set { clickUno = value; }
        }

        public bool ClickUnoHold
        {
            get { return clickUnoHold; }
            set { clickUnoHold = value; }
        }

        public bool ClickDos
        {
            get { return clickDos; }
            set { clickDos = value; }
        }

        public Vector2 PosicionPuntero
        {
            get { return posicionPuntero; }
            set { posicionPuntero = value; }
        }

        public string Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }

        public bool RightHold
        {
            get { return rightHold; }
            set { rightHold = value; }
        }

        public bool DownHold
        {
            get { return downHold; }
            set { downHold = value; }
        }

        public bool UpHold
        {
            get { return upHold; }
            set { upHold = value; }
        }

        public bool RHold
        {
            get { return rHold; }
            set { rHold = value; }
        }

        public bool LHold
        {
            get { return lHold; }
            set { lHold = value; }
        }

        public bool StartHold
        {
            get { return startHold; }
            set { startHold = value; }
        }


        public bool BHold
        {
            get { return bHold; }
            set { bHold = value; }
        }

        public bool AHold
        {
            get { return aHold; }
            set { aHold = value; }
        }

        public bool LeftHold
        {
            get { return leftHold; }
            set { leftHold = value; }
        }

        /// <summary>
        /// The underscore suffix is needed because the backing fields already use the bare names
        /// Right, Left, A and so on, and a property cannot share its name with a field of the same
        /// class.
        /// </summary>
        public bool Right_
        {
            get { return Right; }
            set { Right = value; }
        }

        public bool Left_
        {
            get { return Left; }
            set { Left = value; }
        }

        public bool Down_
        {
            get { return Down; }
            set { Down = value; }
        }

        public bool Up_
        {
            get { return Up; }
            set { Up = value; }
        }

        public bool L_
        {
            get { return L; }
            set { L = value; }
        }

        public bool Start_
        {
            get { return Start; }
            set { Start = value; }
        }

        public bool B_
        {
            get { return B; }
            set { B = value; }
        }

        public bool A_
        {
            get { return A; }
            set { A = value; }
        }

        public bool R_
        {
            get { return R; }
            set { R = value; }
        }

        /// <summary>
        /// Plain button flags; nothing here clears them, so each subclass's actualizar decides when
        /// they turn true or false.
        /// </summary>
        protected bool A, B, Start, L, R, Up, Down, Left, Right;
        /// <summary>
        /// Hold flags are kept apart from the plain set so a subclass can set the two
        /// independently.
        /// </summary>
        protected bool aHold, bHold, startHold, lHold, rHold, upHold, downHold, leftHold, rightHold;
        protected Vector2 posicionPuntero;
        protected bool clickUnoHold, clickUno, clickDosHold, clickDos;

        /// <summary>
        /// Both take the Game1 instance, so a subclass can reach game-wide state while loading and
        /// on every update.
        /// </summary>
        public abstract void cargar(Game1 game);
        public abstract void actualizar(Game1 game);

        public static int verificarJoystick()
        {
            // Only attached game-control devices are listed, so the result is 0 when none are
            // plugged in.
            DeviceList dl = Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly);
            return dl.Count;
        }
    }
}
