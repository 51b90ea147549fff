/*
 * Display for one measuring channel. The device constructor sets the title, URL and icon.
 * UpdateValue and SetDisconnected store or clear the latest reading, and UpdateView renders the
 * stored reading in the chosen unit. Storing and rendering are separate calls, so a new value
 * appears only after the next UpdateView. Angles are shown as a magnitude with the sign in
 * separate indicators, and invalid readings show a status word instead.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using Calsaria.Support.Units;
using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Interaction logic for channelview.xaml
    /// </summary>
    public partial class channelView :UserControl
    {
        /// <summary>
        /// Null when the view is built from a title only.
        /// </summary>
        protected WyBusDevice _dev;
        protected WyBusValue _value;
        /// <summary>
        /// Per-unit step sizes and format settings handed to the angle formatter; units without an
        /// entry keep the formatter's own defaults.
        /// </summary>
        protected Dictionary<EDisplayUnit, int> _stepSize = new Dictionary<EDisplayUnit, int>();
        protected Dictionary<EDisplayUnit, UnitFormatSettings> _formatSettings = new Dictionary<EDisplayUnit, UnitFormatSettings>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="title"></param>
        public channelView(string title)
        {
            InitializeComponent();
            _dev = null;
            lblTitle.Content = title;
            lblChannelName.Text = "";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dev"></param>
        public channelView(WyBusDevice dev)
        {
            InitializeComponent();

            _dev = dev;
            lblTitle.Content = _dev.Name;
            lblChannelName.Text = _dev.URL;

            imgDevice.Source = null;
            using (MemoryStream ms = new MemoryStream())
            {
                dev.Icon.Save(ms, ImageFormat.Png);
                ms.Position = 0;

                var sImg = new BitmapImage();
                sImg.BeginInit();
                sImg.StreamSource = ms;
                sImg.CacheOption = BitmapCacheOption.OnLoad;
                sImg.EndInit();

                imgDevice.Source = sImg;
            }

            // Only the high-resolution aiming channel type fills these tables; for every other
            // device both stay empty.
            if (dev.ChannelType == WyBusChannelType.StPp_AimingAngleHighResolution)
            {
                _stepSize[EDisplayUnit.um_m] = 200;
                _stepSize[EDisplayUnit.mm_m] = 20;
                _stepSize[EDisplayUnit.deg] = 5;
                _stepSize[EDisplayUnit.mRad] = 2;

                _formatSettings[EDisplayUnit.mRad] = new UnitFormatSettings(1, 2);
            }
        }

        /// <summary>
        /// Function to disable the view
        /// </summary>
        /// <param name="device"></param>
        public void SetDisconnected(WyBusMeasuringDevice device)
        {
            // Matches by reference, so only the device object this view was built with clears the
            // reading.
            if (device == _dev)
            {
                _value = null;
            }
        }

        /// <summary>
        /// Function to update the value...
        /// </summary>
        /// <param name="device"></param>
        /// <param name="value"></param>
        public void UpdateValue(WyBusMeasuringDevice device, WyBusValue value)
        {
            if (device == _dev)
            {
                _value = value;
            }
        }

        /// <summary>
        /// Function to update the display
        /// </summary>
        /// <param name="unit"></param>
        public virtual void UpdateView(EDisplayUnit unit)
        {
            string stringToDisplay = "##";

            // No reading yet, or the device was disconnected: both sign indicators are hidden and
            // ## is shown.
            if (_value == null)
            {
                lblSign.Text = "";
                polSignPos.Visibility = Visibility.Hidden;
                polSignNeg.Visibility = Visibility.Hidden;
                lblValue.Text = stringToDisplay;
                return;
            }

            if (_value.isValid)
            {
                // The magnitude goes into the text and the sign is shown separately. For example,
                // -0.5 is displayed as 0.5 in the chosen unit, with a minus sign and the negative
                // indicator.
                double tmpValue = System.Math.Abs(_value.Value);
                if (_dev.IsInclinationDevice)
                {
                    stringToDisplay = convertAngle(tmpValue, unit);
                }
                else
                {
                    // Devices that are not inclination devices show the magnitude as is, followed
                    // by mA.
                    stringToDisplay = $"{tmpValue} mA";
                }

                if (_value.Value < 0)
                {
                    lblSign.Text = "-";
                    polSignPos.Visibility = Visibility.Hidden;
                    polSignNeg.Visibility = Visibility.Visible;
                }
                else
                {
                    lblSign.Text = "+";
                    polSignPos.Visibility = Visibility.Visible;
                    polSignNeg.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                // The flags are checked in this order and the first one that is set wins; an
                // invalid reading with none of them set keeps ##.
                if (_value.Overrange)
                {
                    stringToDisplay = "Overrange";
                }
                else if (_value.Underrange)
                {
                    stringToDisplay = "Underrange";
                }
                else if (_value.BatLow)
                {
                    stringToDisplay = "LowBat";
                }
                else if (_value.InvalidRelOffset)
                {
                    stringToDisplay = "Invalid REL offset";
                }
                else if (_value.InvalidAbsOffset)
                {
                    stringToDisplay = "Invalid ABS offset";
                }
            }

            lblValue.Text = stringToDisplay;
        }

        /// <summary>
        /// Function to convert the angle
        /// </summary>
        /// <param name="radian"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        string convertAngle(double radian, EDisplayUnit unit)
        {
            // NaN also gives ##, and no unit object is built for it.
            if (double.IsNaN(radian))
            {
                return "##";
            }

            Angle tmpAngle;
            // Any unit not listed falls back to radians.
            switch (unit)
            {
                case EDisplayUnit.um_m:
                    tmpAngle = new Angle(radian, AngleUnit.MicroMeterPerMeter);
                    break;
                case EDisplayUnit.mm_m:
                    tmpAngle = new Angle(radian, AngleUnit.MilliMeterPerMeter);
                    break;
                case EDisplayUnit.deg:
                    tmpAngle = new Angle(radian, AngleUnit.Degree);
                    break;
                case EDisplayUnit.mRad:
                    tmpAngle = new Angle(radian, AngleUnit.MilliRadian);
                    break;
                default:
                    tmpAngle = new Angle(radian, AngleUnit.Radian);
                    break;
            }

            // Set the stepsize
            if (_stepSize.ContainsKey(unit))
            {
                tmpAngle.StepSize = _stepSize[unit];
            }

            if (_formatSettings.ContainsKey(unit))
            {
                tmpAngle.UnitFormatSettings = _formatSettings[unit];
            }

            // The value passed in is already the magnitude and UpdateView draws the sign, so the
            // formatter must not add one.
            tmpAngle.AlwaysShowSign = false;

            return tmpAngle.ToString();
        }
    }
}
