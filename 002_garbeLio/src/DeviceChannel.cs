/*
 * Display models for one row of a device tree. The base channel holds a name, value text, unit and
 * property list. Subclasses preset the unit and properties for angle, temperature and current
 * readings, and one subclass carries a plain name/value pair. Readings arrive through UpdateValue,
 * which stores the value as text, and SubDevicePostfix passes on the device's postfix so a node
 * can route each reading to the right channel.
 */
using System.Collections.ObjectModel;

using Calsaria.WyBus;

namespace garbeLio
{
    public class DeviceChannel
    {
   
        /// <summary>
        /// Device this channel was built from; SubDevicePostfix reads its postfix on every access.
        /// </summary>
        protected WyBusDevice _dev;

        public DeviceChannel(WyBusDevice dev)
        {
            _dev = dev;
            Name = dev.Name;
        }

        public void UpdateValue(WyBusValue value)
        {
            // Stores the number through its default ToString, so no unit or rounding is applied
            // here.
            Value = value.Value.ToString();
        }

        /// <summary>
        /// List of the channel's properties
        /// </summary>
        public ObservableCollection<DeviceProperty> Properties { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string Unit { get; set; }

        public string Image { get; set; }

        public string SubDevicePostfix { get { return _dev.SubDevicePostfix; } }
    }

    public class DeviceChannelAngle : DeviceChannel
    {
        public DeviceChannelAngle(WyBusDevice dev) : base(dev)
        {
            Value = "";
            Unit = "rad";

            this.Properties = new ObservableCollection<DeviceProperty>();
            this.Properties.Add(new DeviceProperty("Url", dev.URL));

            // Equal limits mean a single fixed gate time, which is listed as one entry; otherwise
            // the min and max are listed as two separate entries.
            if (dev.MinGateTime == dev.MaxGateTime)
            {
                this.Properties.Add(new DeviceProperty("Gate time (fixed)", dev.MinGateTime.ToString(), "ms"));
            }
            else
            {
                this.Properties.Add(new DeviceProperty("Gate time (min)", dev.MinGateTime.ToString(), "ms"));
                this.Properties.Add(new DeviceProperty("Gate time (max)", dev.MaxGateTime.ToString(), "ms"));
            }

        }
    }

    public class DeviceChannelTemperature : DeviceChannel
    {
        public DeviceChannelTemperature(WyBusDevice dev) : base(dev)
        {
            Unit = "°C";
            Value = "0.00";

            this.Properties = new ObservableCollection<DeviceProperty>();
            this.Properties.Add(new DeviceProperty("Url", dev.URL));
        }
    }

    public class DeviceChannelCurrent : DeviceChannel
    {
        public DeviceChannelCurrent(WyBusDevice dev) : base(dev)
        {
            Unit = "A";
            Value = "0.00";

            this.Properties = new ObservableCollection<DeviceProperty>();
            this.Properties.Add(new DeviceProperty("Url", dev.URL));
        }
    }

    public class DeviceChannelProperty : DeviceChannel
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public DeviceChannelProperty(WyBusDevice dev, string name, string value) : base(dev)
        {
            Name = name;
            Value = value;
        }
    }
}
