/*
 * Tree node for one physical device. The constructor reads the first device's features and builds
 * its channel list: property rows first, then a measuring channel and a temperature channel where
 * the device supports them. AddDevice adds further sub-devices as extra angle channels, and
 * UpdateValue routes each reading to the measuring channels whose device postfix matches. Name,
 * serial, type name and icon all come from the first device, and two nodes are equal when their
 * SerialNumber texts match.
 */
using System.Collections.ObjectModel;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

using Calsaria.WyBus;

namespace garbeLio
{
    public class DeviceNode
    {
        private WyBusDevice _firstDev;

        public DeviceNode(WyBusDevice dev)
        {
            _firstDev = dev;

            // Channel order matters: AddDevice inserts before the last entry, and readings only
            // reach angle and current channels.
            this.Channels = new ObservableCollection<DeviceChannel>();

            // WyBus Address
            if (dev.Supports(WyBusDeviceFeature.SupportsWyBusAddress))
            {
                this.Channels.Add(new DeviceChannelProperty(dev, "WyBusAddress", dev.Address.ToString()));
            }

            // Firmware feature
            if (dev.Supports(WyBusDeviceFeature.SupportsFirmwareUpdate))
            {
                Channels.Add(new DeviceChannelProperty(dev, "FirmwareVersion", dev.Version.ToString()));
                Channels.Add(new DeviceChannelProperty(dev, "HardwareRevision", dev.HardwareRevision.ToString()));
            }

            // Interface, always
            Channels.Add(new DeviceChannelProperty(dev, "Interface", dev.Interface.URL.ToString()));

            if (dev.ParentDevice != null)
            {
                Channels.Add(new DeviceChannelProperty(dev, "Interface type", dev.ParentDevice.Name));
            }

            // Measuring Angle
            if (dev.IsMeasuringDevice)
            {
                // Current devices get an ampere channel; every other measuring device gets an
                // angle channel in radians.
                if (dev.ChannelType == WyBusChannelType.Current_SPU)
                {
                    Channels.Add(new DeviceChannelCurrent(dev));
                }
                else
                {
                    Channels.Add(new DeviceChannelAngle(dev));
                }
            }

            // Temperature
            if (dev.Supports(WyBusDeviceFeature.SupportsTemperature))
            {
                Channels.Add(new DeviceChannelTemperature(dev));
            }

        }

        public void AddDevice(WyBusDevice dev)
        {
            // Inserts before the last channel. The Interface row is always present, so Count - 1
            // is at least 0. Example: with [WyBusAddress, Interface, Angle, Temperature] the new
            // angle goes to index 3, just before Temperature; without a temperature channel it
            // lands before the existing angle channel instead.
            Channels.Insert(Channels.Count - 1, new DeviceChannelAngle(dev));
        }

        public WyBusDevice Device
        {
            get
            {
                return _firstDev;
            }
        }

        public string Name
        {
            get
            {
                return _firstDev.Name;
            }
        }

        public string SerialNumber
        {
            get
            {
                // A WyBusDeviceMultiTC reports its type name here instead of a serial, and
                // DeviceTypeName returns an empty string for it, so the type name is shown once.
                // Equals also uses this value, so two such nodes of the same type compare equal.
                if (_firstDev is WyBusDeviceMultiTC)
                {
                    return _firstDev.DeviceTypeName;
                }
                return _firstDev.SerialNumber;
            }
        }

        public string DeviceTypeName
        {
            get
            {
                if (_firstDev is WyBusDeviceMultiTC)
                {
                    return "";
                }
                return _firstDev.DeviceTypeName;
            }
        }

        public BitmapImage Image
        {
            get
            {
                // Turns the device icon into a WPF image by writing it to memory as PNG. OnLoad
                // makes EndInit read the whole stream, so the stream can be disposed when the
                // using block ends. A new image is built on every get.
                using (MemoryStream ms = new MemoryStream())
                {
                    _firstDev.Icon.Save(ms, ImageFormat.Png);
                    ms.Position = 0;

                    var sImg = new BitmapImage();
                    sImg.BeginInit();
                    sImg.StreamSource = ms;
                    sImg.CacheOption = BitmapCacheOption.OnLoad;
                    sImg.EndInit();

                    return sImg;
                }
            }
        }

        public ObservableCollection<DeviceChannel> Channels { get; set; }

        private bool hasWyBusAddress()
        {
            switch (_firstDev.Interface.PortType)
            {
                case WyBusSerialPortType.COM:
                case WyBusSerialPortType.COM16:
                case WyBusSerialPortType.COM8:
                case WyBusSerialPortType.COMElectric:
                case WyBusSerialPortType.ComHire:
                case WyBusSerialPortType.ComHireDirect:
                case WyBusSerialPortType.ComHire16:
                case WyBusSerialPortType.ComHire8:
                case WyBusSerialPortType.AX2X:
                case WyBusSerialPortType.Cluster:
                    return true;
                case WyBusSerialPortType.TCP:
                case WyBusSerialPortType.UDP:
                case WyBusSerialPortType.HTTP:
                case WyBusSerialPortType.MQTT:
                case WyBusSerialPortType.USB:
                case WyBusSerialPortType.NONE:
                    return false;
                default:
                    return false;
            }
        }

        public override bool Equals(object obj)
        {
            DeviceNode node = obj as DeviceNode;
            if(node == null)
            {
                return false;
            }

            return (this.SerialNumber == node.SerialNumber);
        }

        public override int GetHashCode()
        {
            // Hash is by serial, like equality, so equal nodes share a hash.
            return this.SerialNumber.GetHashCode();
        }

        /// <summary>
        /// Function to update the value...
        /// </summary>
        /// <param name="device"></param>
        /// <param name="value"></param>
        public void UpdateValue(WyBusMeasuringDevice device, WyBusValue value)
        {
            // Matches by serial number and then by sub-device postfix, so one node can receive
            // values for several sub-devices. Only the measuring channels take the reading.
            if (_firstDev.SerialNumber == device.SerialNumber)
            {
                foreach (var channel in Channels)
                {
                    // Each channel checks its own device's postfix, so angle channels added by
                    // AddDevice receive only their own sub-device's values; property and
                    // temperature rows are skipped.
                    if (channel.SubDevicePostfix == device.SubDevicePostfix && (channel is DeviceChannelAngle || channel is DeviceChannelCurrent))
                    {
                        channel.UpdateValue(value);
                    }
                }
            }
        }

    }
}
