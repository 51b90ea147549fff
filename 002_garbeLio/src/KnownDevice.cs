/*
 * Remembered device stored as JSON by its name, type name and URL. The icon is rebuilt from the
 * type name each time it is read and is left out of the JSON.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;

using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// This is the class of a known device. Which is Serializible to a JSON file
    /// </summary>
    public class KnownDevice
    {
        public string Name { get; set; }
        public string DeviceTypeName { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dev"></param>
        public KnownDevice(WyBusDevice dev)
        {
            // A null device leaves all three properties null.
            if (dev != null)
            {
                Name = dev.Name;
                DeviceTypeName = dev.DeviceTypeName;
                Url = dev.URL;
            }
        }

        [JsonIgnore] //Don't serialize this property...
        public BitmapImage Image
        {
            get
            {
                using (var mStream = new MemoryStream())
                {
                    // The icon is looked up by type name with an img_ prefix; when nothing is
                    // found the property returns null.
                    var bmp = WyBus.GetDeviceIcon($"img_{DeviceTypeName}");
                    if (bmp == null)
                        return null;

                    bmp.Save(mStream, ImageFormat.Png);
                    mStream.Position = 0;

                    var sImg = new BitmapImage();
                    sImg.BeginInit();
                    sImg.StreamSource = mStream;
                    // OnLoad decodes the whole PNG during EndInit, so the image stays usable after
                    // the stream is disposed.
                    sImg.CacheOption = BitmapCacheOption.OnLoad;
                    sImg.EndInit();

                    return sImg;
                }
            }
        }

    };
}
