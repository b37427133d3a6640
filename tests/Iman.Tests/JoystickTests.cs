/*
 * Drives the real JoystickNormal by pointing IMAN_JOYSTICK at a named pipe, which makes Game1 find
 * a device and pick the joystick. The test writes js_event records into the pipe and reads the
 * control's flags after each actualizar. It covers a press and its hold, a second button, the hat
 * built from both axes, and losing and regaining the device.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Iman.Controles;
using Xunit;

namespace Iman.Tests
{
    public class JoystickTests
    {
        [Fact]
        public void JoystickEventsDriveTheControlGame1Picks()
        {
            // The variable must be set before Juego.Iniciar, because the device list is read when
            // the game loads.
            string fifo = Path.Combine(Path.GetTempPath(), "iman-js-" + Guid.NewGuid().ToString("N"));
            Process.Start("mkfifo", fifo).WaitForExit();
            Environment.SetEnvironmentVariable("IMAN_JOYSTICK", fifo);
            try
            {
                // Opening a FIFO for writing blocks until a reader has it open, so the open waits
                // on a task while the game opens the read end.
                Task<FileStream> abrir = Task.Run(() => new FileStream(fifo, FileMode.Open, FileAccess.Write));
                using (Juego juego = Juego.Iniciar())
                {
                    FileStream js = abrir.Result;
                    Control mando = juego.creado;
                    Assert.IsType<JoystickNormal>(mando);
                    // A js_event: u32 time, s16 value, u8 type (1 button, 2 axis), u8 number.
                    void Evento(byte tipo, byte numero, short valor)
                    {
                        byte[] registro = new byte[8];
                        BitConverter.GetBytes(valor).CopyTo(registro, 4);
                        registro[6] = tipo;
                        registro[7] = numero;
                        js.Write(registro, 0, 8);
                        js.Flush();
                    }

                    // A first update with nothing written, so the press that follows is a change
                    // from released.
                    mando.actualizar(juego);
                    Evento(1, 0, 1);
                    mando.actualizar(juego);
                    // With button 0 pressed, both the one-frame flag and the held flag are set;
                    // the next update keeps only the hold.
                    Assert.True(mando.A_ && mando.AHold);
                    mando.actualizar(juego);
                    Assert.False(mando.A_);
                    Assert.True(mando.AHold);
                    Evento(1, 0, 0);
                    mando.actualizar(juego);
                    Assert.False(mando.AHold);

                    // Button 9 reads as Start and sets no other button.
                    Evento(1, 9, 1);
                    mando.actualizar(juego);
                    Assert.True(mando.Start_ && mando.StartHold);
                    Assert.False(mando.A_ || mando.B_);

                    // Left and right each take three hat angles: up, level and down.
                    foreach (short x in new short[] { -32767, 32767 })
                        foreach (short y in new short[] { -32767, 0, 32767 })
                        {
                            // Full deflection gives a hat angle: x -32767 with y -32767 is
                            // left-up, 31500, and x -32767 with y 0 is left, 27000. Only the
                            // horizontal holds are checked.
                            Evento(2, 0, x);
                            Evento(2, 1, y);
                            mando.actualizar(juego);
                            Assert.Equal(x < 0, mando.LeftHold);
                            Assert.Equal(x > 0, mando.RightHold);
                            // Both axes back at 0 put the hat at -1, centred, which must leave no
                            // direction held.
                            Evento(2, 0, 0);
                            Evento(2, 1, 0);
                            mando.actualizar(juego);
                            Assert.False(mando.LeftHold || mando.RightHold || mando.UpHold || mando.DownHold);
                        }

                    // A device that goes away leaves nothing held, and is taken up again when it is back.
                    js.Dispose();
                    mando.actualizar(juego);
                    Assert.False(mando.StartHold);
                    // This open returns only once the read end is open again, and the new press
                    // reads as fresh because reacquiring clears the buttons.
                    js = new FileStream(fifo, FileMode.Open, FileAccess.Write);
                    Evento(1, 0, 1);
                    mando.actualizar(juego);
                    js.Dispose();
                    Assert.True(mando.A_);
                }
            }
            finally
            {
                // Cleared and removed even when an assertion fails, so later tests that start a
                // Juego get the keyboard.
                Environment.SetEnvironmentVariable("IMAN_JOYSTICK", null);
                File.Delete(fifo);
            }
        }
    }
}
