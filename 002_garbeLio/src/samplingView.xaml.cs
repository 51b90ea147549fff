/*
 * Shows live readings for the chosen devices, one grid row per channel view. Angle and
 * device-status events from the bus are handed to every channel view. A 500 ms timer asks each
 * view to redraw in the unit picked in the combo box, which is read from and saved to the "unit"
 * setting. Row heights are capped so about seven rows fit, and Back stops the timer and detaches
 * the bus handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Calsaria.WyBus;

namespace garbeLio
{
    class SelectedUnit
    {
        public EDisplayUnit DisplayUnit { get; set; }
        public String Name { get; set; }

        public SelectedUnit(EDisplayUnit displayUnit, String name)
        {
            DisplayUnit = displayUnit;
            Name = name;
        }
    }


    /// <summary>
    /// Interaktionslogik für samplingView.xaml
    /// </summary>
    public partial class samplingView : ViewBase
    {
        /// <summary>
        /// Caps how many rows share the view height in LayoutValues_SizeChanged; with more channels
        /// than this, each row keeps the seven-row height.
        /// </summary>
        const int channelCountInView = 7;

        private Calsaria.WyBus.WyBus _wyBus;
        List<channelView> _channels = new List<channelView>();

        EDisplayUnit _selectedUnit;
        DispatcherTimer _timer;

        /// <summary>
        /// Builds four fixed-label channel views with no bus: no timer runs and no bus handlers are
        /// attached.
        /// </summary>
        public samplingView()
        {
            InitializeComponent();

            addChannel(new channelView("Item1"));
            addChannel(new channelView("Item2"));
            addChannel(new channelView("Item3"));
            addChannel(new channelView("Item4"));
        }

        public samplingView(Calsaria.WyBus.WyBus wyBus, List<WyBusDevice> selectedDevices)
        {
            InitializeComponent();

            _wyBus = wyBus;

            // The setting holds the unit as an int; if it matches none of the five units below,
            // the combo box stays unselected but that value is still used for drawing.
            _selectedUnit = (EDisplayUnit)Properties.Settings.Default["unit"];
            ObservableCollection<SelectedUnit> units = new ObservableCollection<SelectedUnit>();
            units.Add(new SelectedUnit(EDisplayUnit.deg, "deg"));
            units.Add(new SelectedUnit(EDisplayUnit.mm_m, "mm/m"));
            units.Add(new SelectedUnit(EDisplayUnit.um_m, "um/m"));
            units.Add(new SelectedUnit(EDisplayUnit.rad, "rad"));
            units.Add(new SelectedUnit(EDisplayUnit.mRad, "milli rad"));
            cmbUnit.ItemsSource = units;
            List<SelectedUnit> selected = units.Where((SelectedUnit d) => { return d.DisplayUnit == _selectedUnit; }).ToList();
            if (selected.Count == 1)
                cmbUnit.SelectedIndex = units.IndexOf(selected[0]);

            // create list of channel views
            foreach (WyBusDevice dev in selectedDevices)
            {
                // Current-meter channels get their own view type; every other device gets a plain
                // channelView.
                if (dev.ChannelType == WyBusChannelType.ChannelCurrentMeter)
                    addChannel(new channelViewCurrent(dev));
                else
                {
                    try
                    {
                        addChannel(new channelView(dev));
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }

            _timer = new DispatcherTimer();
            _timer.Tick += new EventHandler(dispatcherTimer_Tick);
            _timer.Interval = TimeSpan.FromMilliseconds(500);
            _timer.Start();

            
            // register event handling
            _wyBus.OnAngleReceived += _wyBus_OnAngleReceived;
            _wyBus.OnDeviceStatus += OnWyBusDeviceStatus;
        }


        /// <summary>
        /// Appends a grid row and places the view in it, so rows follow the order of
        /// selectedDevices and _channels keeps that same order.
        /// </summary>
        private void addChannel(channelView vw)
        {
            layoutValues.RowDefinitions.Add(new RowDefinition());
            layoutValues.Children.Add(vw);
            Grid.SetRow(vw, layoutValues.RowDefinitions.Count - 1);
            _channels.Add(vw);
        }

        /// <summary>
        /// Each reading is passed to every channel view along with its source device; nothing is
        /// redrawn here, because the timer does that.
        /// </summary>
        private void _wyBus_OnAngleReceived(WyBus wyBus, WyBusMeasuringDevice device, WyBusValue value)
        {
            foreach (channelView vw in _channels)
            {
                vw.UpdateValue(device, value);
            }
        }

        private void OnWyBusDeviceStatus(WyBus wyBus, WyBusDevice device, EWyBusDeviceStatus status)
        {
            // Non-measuring devices and any status other than Disconnected are ignored.
            WyBusMeasuringDevice mDevice = device as WyBusMeasuringDevice;
            if (mDevice == null) return;
            if (status == EWyBusDeviceStatus.Disconnected)
            {
                foreach (channelView vw in _channels)
                {
                    vw.SetDisconnected(mDevice);
                }
            }
        }

        private void LayoutValues_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Example: ActualHeight 700 with 10 channels uses 7 rows, so each view is capped at
            // 700 / 7 * 0.9 = 90; with 2 channels the cap is 315.
            int vis_devices = Math.Min(channelCountInView, _channels.Count);
            var maxSize = this.ActualHeight / vis_devices * 0.9;
            foreach (UIElement vw in layoutValues.Children)
            {
                channelView chvw = vw as channelView;
                if (chvw != null) chvw.MaxHeight = maxSize;
            }
        }

        /// <summary>
        /// Redraws every channel view in the current unit, so a unit change shows within one 500 ms
        /// tick.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            foreach (UIElement vw in layoutValues.Children)
            {
                channelView chvw = vw as channelView;
                if (chvw != null) chvw.UpdateView(_selectedUnit);
            }
        }

        private void CmbUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Saves the new unit at once so the next sampling view starts with it.
            SelectedUnit unit = (SelectedUnit)cmbUnit.SelectedItem;
            if (unit != null)
            {
                _selectedUnit = unit.DisplayUnit;
                Properties.Settings.Default["unit"] = (int)unit.DisplayUnit;
                Properties.Settings.Default.Save();
            }
        }

        public override void Back()
        {
            // Back ends this view for good (sampling starts with a new one), so its timer and
            // handlers are released here.
            _timer?.Stop();
            _wyBus.OnAngleReceived -= _wyBus_OnAngleReceived;
            _wyBus.OnDeviceStatus -= OnWyBusDeviceStatus;
            base.Back();
        }
    }
}
