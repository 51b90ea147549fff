/*
 * Lists the bus's inclination devices in a grid and lets the user pick which ones to sample.
 * Earlier picks come from the "channels" setting, a JSON list of device URLs, and are preselected.
 * Next saves the current picks there in the same form and moves on only if at least one is
 * selected. Cancel calls Cancel on the bus before the base view's Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json;
using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Row item for the grid, wrapping one device; Selected records only whether its URL was saved,
    /// while the grid's own selection decides what SelectedChannels returns.
    /// </summary>
    public class wyBusChannel
    {
        private WyBusDevice _dev;
        private bool _selected;

        public wyBusChannel(Calsaria.WyBus.WyBusDevice dev, bool selected)
        {
            _dev = dev;
            _selected = selected;
        }

        public WyBusDevice Device
        {
            get { return _dev; }
        }

        public Boolean Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public String Name
        {
            get { return _dev.Name; }
        }

        public String DeviceTypeName
        {
            get { return _dev.DeviceTypeName; }
        }

        public String Url
        {
            get { return _dev.URL; }
        }

        /// <summary>
        /// Converts the device icon to a WPF image through a PNG in memory; OnLoad caching reads
        /// the whole stream during EndInit, so the stream can be disposed on return. A new image is
        /// built on each read.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage Image
        {
            get 
            {
                using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
                {
                    _dev.Icon.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                    memory.Position = 0;
                    var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = memory;
                    bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                    return bitmapImage;
                }
            }
        }
    }

    /// <summary>
    /// Interaktionslogik für selectDevices.xaml
    /// </summary>
    public partial class selectDevices : ViewBase
    {
        private Calsaria.WyBus.WyBus _wyBus;
        private List<wyBusChannel> _channels = new List<wyBusChannel>();

        public selectDevices(Calsaria.WyBus.WyBus wyBus)
        {
            InitializeComponent();

            _wyBus = wyBus;

            List<String> selectedUrls = null;
            // Malformed JSON is ignored, and a null result becomes an empty list, so nothing is
            // preselected.
            String json = (String)Properties.Settings.Default["channels"];
            try
            {
                selectedUrls = JsonConvert.DeserializeObject<List<String>>(json);
            }
            catch (JsonReaderException)
            {
            }
            if (selectedUrls == null)
                selectedUrls = new List<String>();

            foreach (WyBusDevice dev in _wyBus.AvailableMeasuringDevices)
            {
                // Only inclination devices get a row; other measuring devices are left out.
                if (dev.IsInclinationDevice)
                {
                    wyBusChannel channel = new wyBusChannel(dev, selectedUrls.Contains(dev.URL));
                    _channels.Add(channel);
                }
            }

            grdFoundDevices.ItemsSource = _channels;
            foreach (wyBusChannel channel in _channels)
            {
                if (channel.Selected)
                    grdFoundDevices.SelectedItems.Add(channel);
            }

            // Ctrl+A selects every row through the SelectAll command.
            grdFoundDevices.InputBindings.Add(new KeyBinding(ApplicationCommands.SelectAll, new KeyGesture(Key.A, ModifierKeys.Control)));
            grdFoundDevices.CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, (object _sender, ExecutedRoutedEventArgs _e) =>
            {
                grdFoundDevices.SelectAll();
            }));
        }

        public List<WyBusDevice> SelectedChannels
        {
            get
            {
                // Reads the grid selection on every call, so it reflects changes the user made
                // after construction.
                return grdFoundDevices.SelectedItems.Cast<wyBusChannel>().ToList().Select((wyBusChannel d) => { return d.Device; }).ToList();
            }
        }

        public override void Next()
        {
            if (SelectedChannels.Count == 0)
                return;

            // Example: selecting two rows stores a JSON array of their two URLs, which the
            // constructor reads back to preselect them next time.
            String json = JsonConvert.SerializeObject(grdFoundDevices.SelectedItems.Cast<wyBusChannel>().ToList().Select((wyBusChannel dev) => { return dev.Device.URL; }).ToList());
            Properties.Settings.Default["channels"] = json;
            Properties.Settings.Default.Save();

            base.Next();
        }

        public override void Cancel()
        {
            _wyBus.Cancel();
            base.Cancel();
        }

        private void ChkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            grdFoundDevices.SelectAll();
        }

        private void ChkSelectNone_Checked(object sender, RoutedEventArgs e)
        {
            grdFoundDevices.UnselectAll();
        }
    }
}
