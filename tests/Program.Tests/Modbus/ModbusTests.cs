/*
 * Drives the Modbus class over a real SerialPort linked to a Python device script that answers on
 * device address 1. Each test starts its own Device. Device finds the script by walking up from
 * the test binary folder and launches python3 on it, adding --ascii for ASCII framing. It then
 * takes the first line the script prints as the serial port name. Disposing the Device kills the
 * script and waits for it to exit; the nested using blocks dispose the port first and the device
 * after it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using Xunit;
using CalsariaModbus = Calsaria.Support.IO.Modbus;

namespace Program.Tests.Modbus
{
    /// <summary>
    /// Calsaria.Support.IO.Modbus against the device stand-in stubs/modbus-device/modbus_device.py
    /// (device address 1), started on its own pseudo-terminal for each test and stopped after it.
    /// </summary>
    public class ModbusTests
    {
        private sealed class Device : IDisposable
        {
            private readonly Process _process;
            public readonly string PortName;

            public Device(CalsariaModbus.FrameFormat frameFormat)
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Climbs one folder at a time; if no ancestor holds the script, GetDirectoryName
                // ends up returning null and Path.Combine throws.
                while (!File.Exists(Path.Combine(dir, "stubs/modbus-device/modbus_device.py")))
                    dir = Path.GetDirectoryName(dir);
                var startInfo = new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs/modbus-device/modbus_device.py") + "\"" + (frameFormat == CalsariaModbus.FrameFormat.ASCII ? " --ascii" : ""))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                };
                _process = Process.Start(startInfo);
                // ReadLine blocks until the script prints its port name, so the SerialPort is
                // built only after that name is known.
                PortName = _process.StandardOutput.ReadLine();
            }

            public void Dispose()
            {
                _process.Kill();
                _process.WaitForExit();
            }
        }

        [Theory]
        [InlineData(CalsariaModbus.FrameFormat.RTU)]
        [InlineData(CalsariaModbus.FrameFormat.ASCII)]
        public void WrittenRegisterReadsBack(CalsariaModbus.FrameFormat frameFormat)
        {
            using (var device = new Device(frameFormat))
            using (var serialPort = new SerialPort(device.PortName, 9600))
            {
                // The third argument is the device address, and 1 is the address the script
                // answers.
                var modbus = new CalsariaModbus(serialPort, frameFormat, 1);
                modbus.Open();

                // The write uses the ushort overload, but the read returns short, so 0xBEEF comes
                // back as the same 16 bits in signed form, built here with an unchecked cast.
                Assert.True(modbus.WriteSingleRegister(7, (ushort)0xBEEF));
                Assert.Equal(unchecked((short)0xBEEF), modbus.ReadHoldingRegister(7));
                // The last argument of the Try methods is 1 here; in the failing test, 2 is timed
                // as three attempts.
                Assert.True(modbus.TryWriteSingleRegister(8, -2, 1));
                Assert.True(modbus.TryReadHoldingRegister(8, out short value, 1));
                Assert.Equal((short)-2, value);
                modbus.Close();
            }
        }

        [Fact]
        public void SeveralRegistersReadInOrder()
        {
            using (var device = new Device(CalsariaModbus.FrameFormat.RTU))
            using (var serialPort = new SerialPort(device.PortName, 9600))
            {
                var modbus = new CalsariaModbus(serialPort, CalsariaModbus.FrameFormat.RTU, 1);
                modbus.Open();
                modbus.WriteSingleRegister(20, (short)11);
                modbus.WriteSingleRegister(21, (short)-22);
                modbus.WriteSingleRegister(22, (short)33);

                // Registers 20 to 22 were written one at a time; the three-register read returns
                // them in address order, with -22 kept as a signed value.
                Assert.Equal(new short[] { 11, -22, 33 }, modbus.ReadHoldingRegister(20, 3));
                modbus.Close();
            }
        }

        [Fact]
        public void DeviceAddressThatDoesNotAnswerFails()
        {
            using (var device = new Device(CalsariaModbus.FrameFormat.RTU))
            using (var serialPort = new SerialPort(device.PortName, 9600))
            {
                // The script does not answer address 2, so every request below goes unanswered.
                var modbus = new CalsariaModbus(serialPort, CalsariaModbus.FrameFormat.RTU, 2);
                modbus.Open();

                // The plain write reports failure by returning false, while the plain read throws
                // a bare Exception with this message.
                Assert.False(modbus.WriteSingleRegister(1, (short)5));
                Assert.Equal("Invalid values received.", Assert.Throws<Exception>(() => modbus.ReadHoldingRegister(1)).Message);
                // Each unanswered attempt waits out the 100 ms reply timeout: three attempts here.
                var watch = Stopwatch.StartNew();
                Assert.False(modbus.TryWriteSingleRegister(1, 5, 2));
                // Only a lower bound is checked, since scheduling can make each wait longer than
                // the timeout.
                Assert.True(watch.ElapsedMilliseconds >= 300);
                // The first read of TryReadHoldingRegister fails the same way, before any retry.
                Assert.Throws<Exception>(() => modbus.TryReadHoldingRegister(1, out short value, 2));
                modbus.Close();
            }
        }
    }
}
