/*
 * Classifies a serial port by its kind; Unknown is first, so it is the zero default.
 */
using System.IO.Ports;
using System.Windows.Forms;
using Calsaria.Support.Resources;

namespace Calsaria.Support
{
    public enum SerialPortType : int
    {
        Unknown,
        BuiltIn,
        USB,
        Bluetooth,
        Disencouradged
    }
}
