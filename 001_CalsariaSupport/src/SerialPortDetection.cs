/*
 * Lists the serial ports present on the machine and sorts them by port number. Each port is then
 * classed as built-in, USB, Bluetooth, discouraged or unknown by matching it to Windows device
 * entries queried through WMI. GetSerialPorts wraps each name in a SerialPortInfo, sorts the list,
 * then fills in the types in place. SerialPortInfo orders and compares ports by name and draws
 * itself as an icon plus text in an owner-drawn list. SerialPortTypeExtensions maps each type to
 * the icon shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using Calsaria.Support.Properties;

namespace Calsaria.Support
{
    public static class SerialPortManager
    {
        /// <summary>
        /// Get serial ports available and return them with some information.
        /// </summary>
        /// <returns></returns>
        public static SerialPortInfo[] GetSerialPorts()
        {
            var serialPortNames = SerialPort.GetPortNames();
            var serialPortInfos = new List<SerialPortInfo>(serialPortNames.Length);
            for (int i = 0; i < serialPortNames.Length; i++)
            {
                serialPortInfos.Add(new SerialPortInfo(serialPortNames[i]));
            }
            // Uses SerialPortInfo.CompareTo, so COM2 sorts before COM10 instead of after it as
            // plain text would.
            serialPortInfos.Sort();
            AssignSerialPortType(serialPortInfos);
            return serialPortInfos.ToArray();
        }


        private static void AssignSerialPortType(List<SerialPortInfo> serialPortInfos)
        {
            // Selects Plug and Play devices of one fixed device class, leaving out any driven by
            // the Parport service; only the name and service columns are read.
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("root\\CIMV2",
                    "SELECT name,service FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\" AND Service!=\"Parport\"");

            var queryCollection = searcher.Get();

            foreach (SerialPortInfo serialPortInfo in serialPortInfos)
            {
                // The parentheses make the match exact to the port, so "(COM1)" is not found
                // inside a device named "... (COM10)".
                string serialPortName = "(" + serialPortInfo.SerialPort + ")";
                // Every result is checked for each port; if more than one name matches, the last
                // one sets the type, and a port with no match keeps Unknown.
                foreach (ManagementBaseObject queryResult in queryCollection)
                {
                    // Find corresponding entry.
                    if (((string)queryResult.GetPropertyValue("Name")).Contains(serialPortName))
                    {
                        // Assing type based on service.
                        switch ((string)queryResult.GetPropertyValue("Service"))
                        {
                            case "Serial":
                                serialPortInfo.SerialPortType = SerialPortType.BuiltIn;
                                break;
                            case "FTSER2K":
                            case "silabser":
                                serialPortInfo.SerialPortType = SerialPortType.USB;
                                break;
                            case "BTHMODEM":
                                serialPortInfo.SerialPortType = SerialPortType.Bluetooth;
                                break;
                            case "Mbm3DevMt":
                            case "h36wgps":
                                serialPortInfo.SerialPortType = SerialPortType.Disencouradged;
                                break;
                            // A service not listed above is echoed to the console and left as
                            // Unknown.
                            default:
                                Console.WriteLine("Unknown serial port device " + queryResult.GetPropertyValue("Name") + " ; " + queryResult.GetPropertyValue("Service"));
                                serialPortInfo.SerialPortType = SerialPortType.Unknown;
                                break;
                        }
                    }
                }
            }
            // The collection and searcher hold WMI resources and are disposed once all ports are
            // typed.
            queryCollection.Dispose();
            searcher.Dispose();
        }
    }

    /// <summary>
    /// Helper class for serial port information. It also sorts the ports with COM1 to the left and COM2 behind COM1 etc. As an string it resolves to the port name.
    /// </summary>
    public class SerialPortInfo : IComparable<SerialPortInfo>, IComparable<string>, IEquatable<SerialPortInfo>, IEquatable<string>
    {
        /// <summary>
        /// Captures "COM" plus the digits after it from anywhere in the name, so a name with
        /// trailing non-digit text still yields just, for example, "COM3".
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex _validPortNameRegex = new System.Text.RegularExpressions.Regex(@"(?:.*)(COM\d*)(?:\D*)", System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.CultureInvariant);

        public string SerialPort;
        public SerialPortType SerialPortType;

        public SerialPortInfo(string serialPort)
        {
            try
            {
                // A name without "COM" yields an empty group value rather than the raw name; the
                // catch only runs when Match throws, for example on null input.
                SerialPort = _validPortNameRegex.Match(serialPort).Groups[1].Value;
            }
            catch
            {
                SerialPort = serialPort;
            }
            SerialPortType = SerialPortType.Unknown;
        }

        public void DrawListEntry(Graphics g, Rectangle bounds, Font font, Color foreColor)
        {
            // The icon takes a square as tall as the row at the left edge, and the text fills the
            // width that remains.
            Rectangle iconRect = new Rectangle(bounds.Location, new Size(bounds.Height, bounds.Height));
            Rectangle textRect = new Rectangle(iconRect.Right, iconRect.Top, bounds.Width - iconRect.Width, bounds.Height);

            // A discouraged port is drawn in a lighter colour and struck through so it still shows
            // but stands out as one to avoid.
            if (SerialPortType == SerialPortType.Disencouradged)
            {
                foreColor = ControlPaint.Light(foreColor, 0.25f);
                font = new Font(font, font.Style | FontStyle.Strikeout);
            }

            // Each type maps to a bitmap through GetIcon; Unknown and discouraged ports share one
            // icon.
            g.DrawImage(SerialPortType.GetIcon(), iconRect);
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                g.DrawString(SerialPort, font, brush, textRect);
            }
            // Only the struck-through font was made here; the caller's font stays theirs.
            if (SerialPortType == SerialPortType.Disencouradged)
            {
                font.Dispose();
            }
        }

        public int CompareTo(SerialPortInfo other)
        {
            return CompareTo(other.SerialPort);
        }

        /// <summary>
        /// When both names follow "COMn", the numbers after the first three characters are
        /// compared. For example, COM2 against COM10 compares 2 with 10 and returns a negative
        /// value. If either number fails to parse, or the other name does not start with "COM", the
        /// names are compared as strings.
        /// </summary>
        public int CompareTo(string other)
        {
            try
            {
                if (other.StartsWith("COM"))
                {
                    int thisValue = int.Parse(this.SerialPort.Substring(3));
                    int otherValue = int.Parse(other.Substring(3));
                    return thisValue.CompareTo(otherValue);
                }
            }
            catch { }
            return this.SerialPort.CompareTo(other);
        }

        public bool Equals(SerialPortInfo other)
        {
            // Unlike the string overload below, this comparison is case-sensitive.
            return SerialPort.Equals(other.SerialPort);
        }

        public bool Equals(string other)
        {
            return SerialPort.Equals(other, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Lets a SerialPortInfo be passed wherever a port name string is expected.
        /// </summary>
        public static implicit operator string(SerialPortInfo serialPortInfo)
        {
            return serialPortInfo.SerialPort;
        }

        public override string ToString()
        {
            return SerialPort;
        }
    }

    public static class SerialPortTypeExtensions
    {
        public static Bitmap GetIcon(this SerialPortType serialPortType)
        {
            switch (serialPortType)
            {
                case SerialPortType.USB:
                    return Properties.Resources.USB_16;
                case SerialPortType.BuiltIn:
                    return Properties.Resources.SerialPort_16;
                case SerialPortType.Bluetooth:
                    return Properties.Resources.Bluetooth_16;
                case SerialPortType.Unknown:
                case SerialPortType.Disencouradged:
                default:
                    return Properties.Resources.Unknown_16;
            }
        }
    }
}
