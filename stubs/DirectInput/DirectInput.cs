/*
 * Stand-in for Managed DirectX's DirectInput (Microsoft.DirectX.DirectInput), which exists only on
 * Windows. It holds just the members that Control.verificarJoystick and JoystickNormal call, and
 * reads a real joystick through the Linux joystick interface: 8-byte js_event records (u32 time,
 * s16 value, u8 type, u8 number) from the device named by IMAN_JOYSTICK, else /dev/input/js0.
 * Buttons come out as DirectInput reports them (128 pressed, 0 released) and axes 0 and 1 as the
 * point-of-view hat, in hundredths of a degree clockwise from up, -1 when centred.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX.DirectInput
{
    public enum DeviceClass { GameControl }
    public enum EnumDevicesFlags { AttachedOnly }
    [Flags]
    public enum CooperativeLevelFlags { Exclusive = 1, Background = 8 }
    [Flags]
    public enum DeviceObjectTypeFlags { Axis = 3 }
    public enum ParameterHow { ById }

    public class InputLostException : Exception { }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; internal set; }
    }

    public class DeviceList : IEnumerable
    {
        internal List<DeviceInstance> devices = new List<DeviceInstance>();
        public int Count { get { return devices.Count; } }
        public IEnumerator GetEnumerator() { return devices.GetEnumerator(); }
    }

    public static class Manager
    {
        internal static readonly Dictionary<Guid, string> paths = new Dictionary<Guid, string>();

        /// <summary>Lists the joystick named by IMAN_JOYSTICK (else /dev/input/js0) when it exists.</summary>
        public static DeviceList GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
        {
            DeviceList list = new DeviceList();
            string path = Environment.GetEnvironmentVariable("IMAN_JOYSTICK");
            if (string.IsNullOrEmpty(path))
                path = "/dev/input/js0";
            if (File.Exists(path))
            {
                Guid guid = new Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(path)));
                paths[guid] = path;
                list.devices.Add(new DeviceInstance { InstanceGuid = guid });
            }
            return list;
        }
    }

    public struct InputRange
    {
        public int Min, Max;
        public InputRange(int min, int max) { Min = min; Max = max; }
    }

    public class DeviceObjectInstance
    {
        public int ObjectId { get; internal set; }
    }

    public class DeviceProperties
    {
        internal readonly Dictionary<int, InputRange> ranges = new Dictionary<int, InputRange>();
        internal readonly Dictionary<int, int> deadZones = new Dictionary<int, int>();
        public bool AxisModeAbsolute { get; set; }
        public string ProductName { get; internal set; }
        public void SetRange(ParameterHow how, int objectId, InputRange range) { ranges[objectId] = range; }
        public void SetDeadZone(ParameterHow how, int objectId, int deadZone) { deadZones[objectId] = deadZone; }
    }

    public struct JoystickState
    {
        internal byte[] buttons;
        internal int pointOfView;

        /// <summary>A new copy on every call, so a caller may keep the previous one.</summary>
        public byte[] GetButtons()
        {
            byte[] copy = new byte[128];
            if (buttons != null)
                buttons.CopyTo(copy, 0);
            return copy;
        }

        public int[] GetPointOfView()
        {
            return new int[] { buttons == null ? -1 : pointOfView, -1, -1, -1 };
        }
    }

    public class Device
    {
        const int O_RDONLY = 0, O_NONBLOCK = 0x800, EAGAIN = 11;
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);

        readonly string path;
        int fd = -1;
        readonly byte[] buttons = new byte[128];
        readonly int[] axes = new int[2];

        public DeviceProperties Properties { get; } = new DeviceProperties();

        public Device(Guid instanceGuid)
        {
            path = Manager.paths[instanceGuid];
            Properties.ProductName = path;
        }

        /// <summary>The axes read for the hat: 0 (left-right) and 1 (up-down).</summary>
        public IEnumerable<DeviceObjectInstance> Objects
        {
            get
            {
                yield return new DeviceObjectInstance { ObjectId = (int)DeviceObjectTypeFlags.Axis | (0 << 8) };
                yield return new DeviceObjectInstance { ObjectId = (int)DeviceObjectTypeFlags.Axis | (1 << 8) };
            }
        }

        public void SetCooperativeLevel(IntPtr window, CooperativeLevelFlags flags) { }

        /// <summary>(Re)opens the device without blocking, with nothing pressed. A FIFO without a writer reads as lost.</summary>
        public void Acquire()
        {
            Dispose();
            Array.Clear(buttons);
            Array.Clear(axes);
            fd = open(path, O_RDONLY | O_NONBLOCK);
            if (fd < 0)
                throw new InputLostException();
        }

        public void Dispose()
        {
            if (fd >= 0)
                close(fd);
            fd = -1;
        }

        /// <summary>Takes in every event waiting on the device, then reports the state.</summary>
        public JoystickState CurrentJoystickState
        {
            get
            {
                byte[] e = new byte[8];
                while (fd >= 0)
                {
                    long n = (long)read(fd, e, (IntPtr)8);
                    if (n < 0 && Marshal.GetLastPInvokeError() == EAGAIN)
                        break;
                    if (n != 8)
                    {
                        Dispose();
                        break;
                    }
                    short value = BitConverter.ToInt16(e, 4);
                    int type = e[6] & ~0x80, number = e[7];
                    if (type == 1 && number < buttons.Length)
                        buttons[number] = (byte)(value != 0 ? 128 : 0);
                    else if (type == 2 && number < axes.Length)
                        axes[number] = value;
                }
                if (fd < 0)
                    throw new InputLostException();
                return new JoystickState { buttons = (byte[])buttons.Clone(), pointOfView = hat() };
            }
        }

        /// <summary>-1, 0 or 1 for an axis, in its set range and outside its dead zone (in 1/10000 of half the range).</summary>
        int direction(int axis)
        {
            int id = (int)DeviceObjectTypeFlags.Axis | (axis << 8);
            InputRange range = Properties.ranges.TryGetValue(id, out InputRange r) ? r : new InputRange(-32767, 32767);
            int deadZone = Properties.deadZones.TryGetValue(id, out int d) ? d : 0;
            double half = (range.Max - range.Min) / 2.0;
            double offset = (axes[axis] + 32767) / 65534.0 * (range.Max - range.Min) - half;
            if (Math.Abs(offset) <= half * deadZone / 10000.0)
                return 0;
            return Math.Sign(offset);
        }

        int hat()
        {
            int x = direction(0), y = direction(1);
            if (x == 0 && y == 0)
                return -1;
            return (int)Math.Round(Math.Atan2(x, -y) * 18000 / Math.PI + 36000) % 36000;
        }
    }
}
