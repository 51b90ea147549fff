/*
 * Name, value and unit text for one property row of a channel; the two-argument constructor leaves
 * the unit empty.
 */
namespace garbeLio
{
    public class DeviceProperty
    {
        public DeviceProperty(string name, string value, string unit)
        {
            Name = name;
            Value = value;
            Unit = unit;
        }


        public DeviceProperty(string name, string value)
            : this(name, value, "")
        {
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public string Unit { get; set; }
    }
}
