/*
 * Checks small helpers from Calsaria.Support: big-endian byte conversion, the log file writer and
 * reader, command-line argument matching, the console progress bar, list types that raise events,
 * enum descriptions, circle and arc drawing, and embedded resources. Tests that capture console
 * output point Console.Out at a StringWriter. In a finally block they restore a new auto-flushing
 * writer on standard output, so later tests still write to the console. The log test depends on
 * Log holding the current log file as static state across calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using Calsaria.Support;
using Calsaria.Support.Collections;
using Calsaria.Support.Extensions;
using Calsaria.Support.IO;
using Xunit;

namespace Program.Tests.Support
{
    public class CoreTests
    {
        [Fact]
        public void BigEndianConversion()
        {
            // Each short is written high byte first: 0x1234 gives 12 34, and -2 gives FF FE.
            Assert.Equal(new byte[] { 0x12, 0x34, 0xFF, 0xFE }, BigEndianBitConverter.GetBytes((short)0x1234, (short)-2));
            byte[] b = { 0x00, 0x12, 0x34, 0x56, 0x78 };
            // Reading starts at offset 1, past the leading zero: 12 34 56 78 gives 0x12345678, and
            // the first two of those bytes give 0x1234.
            Assert.Equal(0x12345678, BigEndianBitConverter.ToInt32(b, 1));
            Assert.Equal((ushort)0x1234, BigEndianBitConverter.ToUInt16(b, 1));
            // 3F F8 followed by six zero bytes is the big-endian IEEE 754 form of 1.5.
            Assert.Equal(1.5, BigEndianBitConverter.ToDouble(new byte[] { 0x3F, 0xF8, 0, 0, 0, 0, 0, 0 }, 0));
            // The bytes within each pair are swapped: 1 2 3 4 becomes 2 1 4 3.
            Assert.Equal(new byte[] { 2, 1, 4, 3 }, BigEndianBitConverter.SwapEndianness(new byte[] { 1, 2, 3, 4 }, 0, 2, 2));
            // Offset 2 needs bytes 2 to 5 of a five-byte array, so the read runs past the end.
            Assert.Throws<IndexOutOfRangeException>(() => BigEndianBitConverter.ToInt32(b, 2));
        }

        [Fact]
        public void LogWritesFileThatReadsBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "logtest" + Guid.NewGuid().ToString("N"));
            Log.SetLogFile(dir + "/", "App");
            string first = Log.GetLogFileName();
            // The message holds a semicolon and a newline; on read-back the semicolon appears as |
            // and the newline as ↵.
            Log.LogWarn("Tag", "a;b {0}\nc", 5);
            // {1} with only one argument makes formatting fail; the later asserts find a Fatal
            // entry and the raw template kept as the Info message.
            Log.LogInfo("Tag", "bad {1}", 5);
            var window = new MemoryStream();
            // Setting a log window writes a notice into the given stream; Stream.Null then
            // replaces it with a stream that discards all writes.
            Log.SetLogWindow(window);
            Assert.Contains("Log window set", Encoding.UTF8.GetString(window.ToArray()));
            Log.SetLogWindow(Stream.Null);
            Log.SetLogFile(dir + "/", "App"); // closes the first file; the same minute gives " 1.log"
            Assert.NotEqual(first, Log.GetLogFileName());
            // Reads back the first file, now closed; entry 0 is the notice written when that file
            // was set.
            var msgs = Log.LoadLogMessages(first).ToList();
            Assert.Equal("Log file set", msgs[0].Message);
            Assert.Equal(Log.LogLevel.Warn, msgs[1].LogLevel);
            Assert.Equal("a|b 5↵c", msgs[1].Message);
            // CompareTag matches here through the second tag in the list.
            Assert.True(msgs[1].CompareTag(new[] { "x", "Tag" }));
            Assert.Contains(msgs, m => m.LogLevel == Log.LogLevel.Fatal && m.Message == "Exception caught while formatting message");
            Assert.Equal("bad {1}", msgs.Single(m => m.LogLevel == Log.LogLevel.Info && m.Tag == "Tag").Message);
            // A line that cannot be parsed still gives a LogMessage, holding a fixed message
            // instead of throwing.
            Assert.Equal("Cannot parse log message line", new Log.LogMessage("garbage").Message);
        }

        class ExeArgument : CommandLineArgument
        {
            public ExeArgument(string regex) : base("-x", "test", regex) { }
        }

        [Fact]
        public void CommandLineArgumentsMatch()
        {
            int n = Environment.GetCommandLineArgs().Length;
            // The pattern is tested against the real arguments of the test host; ".*" matches each
            // of them, so MatchCount equals their count.
            Assert.Equal(n, new ExeArgument(".*").MatchCount);
            Assert.False(new ExeArgument("^--no-such-switch$").HasMatches);
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { new ExeArgument("x").PrintInfo(); }
            finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
            // PrintInfo pads the switch to 20 columns (two characters plus 18 spaces) and then
            // writes the description.
            Assert.Equal("-x" + new string(' ', 18) + "test" + Environment.NewLine, sw.ToString());
        }

        [Fact]
        public void ConsoleProgressBar()
        {
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { ConsoleUtils.ProgressBar(50, 100, 0); }
            finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
            string s = sw.ToString();
            Assert.StartsWith("[", s);
            Assert.EndsWith("]", s);
            // The bar width is the console width minus the two brackets; 50 of 100 fills half of
            // it, e.g. 78 columns give 39 '#'. Math.Max keeps the width from going negative if the
            // reported console width is under 2.
            int bar = Math.Max(0, Console.WindowWidth - 2);
            Assert.Equal(bar / 2, s.Count(c => c == '#'));
        }

        [Fact]
        public void ListsRaiseEvents()
        {
            var list = new ListWithEvents<int>();
            var added = new List<int>();
            var removed = new List<int>();
            list.NodeAdded += (l, e) => added.Add(e.Value);
            list.NodeRemoved += (l, e) => removed.Add(e.Value);
            list.Add(1);
            list.AddRange(new[] { 2, 3, 4 });
            list.Insert(0, 5);
            // After the insert the list is 5 1 2 3 4, so RemoveAll raises removals for 2 and then
            // 4.
            list.RemoveAll(i => i % 2 == 0);
            // Removing a value that is not in the list raises nothing.
            list.Remove(99);
            // Clear raises removals from the last item back to the first: the remaining 5 1 3 give
            // 3, 1, 5.
            list.Clear();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, added);
            Assert.Equal(new[] { 2, 4, 3, 1, 5 }, removed);

            var linked = new LinkedListWithEvents<string>();
            var events = new List<string>();
            linked.NodeAdded += (l, e) => events.Add("+" + e.Node.Value);
            linked.NodeRemoved += (l, e) => events.Add("-" + e.Node.Value);
            var a = linked.AddLast("a");
            linked.AddBefore(a, "b");
            linked.AddFirst("c");
            linked.Remove("a");
            // The list is now c b; Clear raises -b before -c, again from the end.
            linked.Clear();
            Assert.Equal(new[] { "+a", "+b", "+c", "-a", "-b", "-c" }, events);
            // RemoveFirst on the now empty list throws.
            Assert.Throws<InvalidOperationException>(() => linked.RemoveFirst());
        }

        [Fact]
        public void EnumDescriptionsAndTypeConverter()
        {
            Assert.Equal("ZEROTRONIC Type 1", DeviceId.Zerotronic1.Description());
            Assert.Equal("Meter", Calsaria.Support.Units.LengthUnit.Meter.Description());
            // A value with no enum member falls back to its number as text.
            Assert.Equal("999", ((DeviceId)999).Description());
            // The converter registered for DeviceId turns a value into its description text.
            TypeConverter conv = TypeDescriptor.GetConverter(typeof(DeviceId));
            Assert.True(conv.CanConvertTo(typeof(string)));
            Assert.Equal("MINILEVEL NT", conv.ConvertToString(DeviceId.MinilevelNt));
        }

        [Fact]
        public void GraphicsHelpersDrawOnBitmapAndResourcesLoad()
        {
            using (var bmp = new Bitmap(40, 40))
            using (var g = Graphics.FromImage(bmp))
            using (var pen = new Pen(Color.Black, 3))
            {
                g.Clear(Color.White);
                g.DrawCircle(pen, new PointF(20, 20), 10);
                // A pen 3 wide drawn along radius 10 covers the pixel at x 30 on the circle's
                // right side, while the centre stays white.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(30, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(20, 20).ToArgb());
                g.FillCircle(Brushes.Red, 20, 20, 4);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(20, 20).ToArgb());
                // Angles start on the +x axis and turn clockwise because screen y points down, so
                // the 0 to 90 degree arc of radius 15 reaches (20, 35) below the centre, and (20,
                // 5) above it stays white.
                g.DrawArc(pen, new PointF(20, 20), 15, 0, 90);
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(20, 35).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(20, 5).ToArgb());
            }
            var rm = new ResourceManager("Calsaria.Support.Properties.Resources", typeof(Log).Assembly);
            // USB_16 is stored as an image resource.
            Assert.IsType<Bitmap>(rm.GetObject("USB_16"));
            Assert.Equal("The license has expired.", rm.GetString("Licence_Status_Expired"));
        }
    }
}
