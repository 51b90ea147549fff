/*
 * Channel view for current readings that replaces the base rendering: it never shows a sign
 * indicator and prints the signed value itself in amperes.
 */
using System.Windows;

using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Channel view for current measuring devices
    /// </summary>
  public class channelViewCurrent :channelView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="title"></param>
        public channelViewCurrent(string title): base(title)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dev"></param>
        public channelViewCurrent(WyBusDevice dev): base(dev)
        {


        }

        public override void UpdateView(EDisplayUnit unit)
        {
            polSignPos.Visibility = Visibility.Hidden;
            polSignNeg.Visibility = Visibility.Hidden;
            lblSign.Text = "";
            string stringToDisplay = "##";

            if (_value == null)
            {
                lblValue.Text = stringToDisplay;
                return;
            }

            if (_value.isValid)
            {
                // The sign stays in the number, with three decimals, so -0.01234 shows as -0.012
                // A; an invalid reading stays ## with no status word.
                stringToDisplay = $"{_value.Value:0.000} A";
            }

            lblValue.Text = stringToDisplay;
        }
    }
}
