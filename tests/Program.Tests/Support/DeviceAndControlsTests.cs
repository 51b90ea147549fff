/*
 * Exercises an EEPROM layout that is written through a WyBusBasic bus and read back, the collapse
 * and expand behaviour of two panel controls on a shown form, and the drawing of a serial port
 * list entry. The EEPROM test writes a header with known values and then reads raw bytes from the
 * bus to check the address and the stored checksum. It then builds a second layout from the bus
 * and compares its fields with the values written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Support;
using Calsaria.Support.Controls;
using Calsaria.Support.IO;
using Calsaria.WyBus;
using Xunit;

namespace Program.Tests.Support
{
    public class DeviceAndControlsTests
    {
        [Fact]
        public void EepromLayoutRoundTripsWithChecksum()
        {
            var bus = new WyBusBasic();
            var e = new WyBusStandardEeprom
            {
                DeviceAddress = 7,
                SerialNumber = "123456",
                PendulumType = (PendulumType)0x01020304,
                ZeroCompensation = 1.5f,
                NegativeCompensation = -2.25f,
                TimeStamp = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc)
            };
            // Byte 153 is the last one in the summed range, so the value 200 there checks that the
            // checksum reaches it.
            e[153] = 200;
            Assert.True(e.WriteHeaderToDevice(bus));
            Assert.Equal(7, bus.ReadEeprom(0));
            uint sum = 0;
            // The checksum is the plain sum of bytes 18 to 153, read back from bytes 154 to 157
            // with BitConverter.
            for (int i = 18; i < 154; i++) sum += bus.ReadEeprom(i);
            Assert.Equal(sum, BitConverter.ToUInt32(new[] { bus.ReadEeprom(154), bus.ReadEeprom(155), bus.ReadEeprom(156), bus.ReadEeprom(157) }, 0));
            // Byte 158, just past the checksum, stays 0.
            Assert.Equal(0, bus.ReadEeprom(158));

            var r = new WyBusStandardEeprom(bus);
            Assert.Equal("123456", r.SerialNumber);
            Assert.Equal(-2.25f, r.NegativeCompensation);
            Assert.Equal(e.TimeStamp, r.TimeStamp);
            Assert.Equal((PendulumType)0x01020304, r.PendulumType);
            Assert.Equal(r.CalculateChecksum(), r.Checksum);
            // The marshalled size of SetInformationList is fixed here at 84 bytes.
            Assert.Equal(84, System.Runtime.InteropServices.Marshal.SizeOf(typeof(SetInformationList)));
            // The indexer rejects index 4096 with IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => r[4096]);
        }

        [Fact]
        public void CollapsiblePanelsCollapseAndExpand()
        {
            using (var form = new Form())
            {
                var v = new CollapsiblePanel { Title = "Box", Height = 200 };
                var h = new CollapsiblePanelHorizontal { Width = 300 };
                form.Controls.Add(v);
                form.Controls.Add(h);
                form.Show();
                v.Collapsed = true;
                // Collapsing removes ContentArea from the panel's controls and shrinks the panel;
                // expanding puts ContentArea back and restores the earlier height of 200.
                Assert.False(v.Controls.Contains(v.ContentArea));
                Assert.True(v.Height < 200);
                v.Collapsed = false;
                Assert.True(v.Controls.Contains(v.ContentArea));
                Assert.Equal(200, v.Height);
                Assert.Equal("Box", v.Title);
                h.Collapsed = true;
                // The horizontal panel collapses its width instead of its height, and expanding
                // restores 300.
                Assert.True(h.Width < 300);
                h.Collapsed = false;
                Assert.Equal(300, h.Width);
                Assert.True(h.Controls.Contains(h.ContentArea));
            }
        }

        [Fact]
        public void DiscouragedPortTextStaysVisible()
        {
            using (var bmp = new Bitmap(120, 20))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // The entry is drawn with the Disencouradged port type; the scan from column 20 on
                // passes if any pixel differs from the white background, so the text has not
                // vanished.
                var port = new SerialPortInfo("COM3") { SerialPortType = SerialPortType.Disencouradged };
                port.DrawListEntry(g, new Rectangle(0, 0, 120, 20), SystemFonts.DefaultFont, Color.Black);
                bool ink = false;
                for (int x = 20; x < 120; x++)
                    for (int y = 0; y < 20; y++)
                        ink |= bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
                Assert.True(ink);
            }
        }
    }
}
