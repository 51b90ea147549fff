/*
 * Lets the user pick from a list of known devices in a grid. Init binds the list, adds Ctrl+A and
 * selects every row, and SelectedDevices reads back the current selection as a new list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace garbeLio
{
    /// <summary>
    /// Interaction logic for askaddknown.xaml
    /// </summary>
    public partial class askAddKnown : ViewBase
    {
        List<KnownDevice> _knownDevices;

        public List<KnownDevice> SelectedDevices
        {
            // Built fresh from the grid's selection on each read, so later selection changes do
            // not alter a list already returned.
            get { return grdKnownDevices.SelectedItems.Cast<KnownDevice>().ToList(); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="knownDevices"></param>
        public askAddKnown(List<KnownDevice> knownDevices)
        {
            InitializeComponent();
            _knownDevices = knownDevices;
        }

        /// <summary>
        /// The init function implementation
        /// </summary>
        public override void Init()
        {
            // The grid is bound to the list here rather than in the constructor, so Init has to
            // run before the rows appear.
            grdKnownDevices.ItemsSource = _knownDevices;

            // enable SelectAll with CTRL + A
            grdKnownDevices.InputBindings.Add(new KeyBinding(ApplicationCommands.SelectAll,
                                                new KeyGesture(Key.A, ModifierKeys.Control)));
            grdKnownDevices.CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll,
                                                (_sender,_e) =>
                                                {
                                                    grdKnownDevices.SelectAll();
                                                }));

            // all values are checked
            grdKnownDevices.SelectAll();
        }

        private void ChkSelectAll_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The select-all and select-none checkboxes act only when checked, and each replaces
            // whatever rows were selected before.
            grdKnownDevices.SelectAll();
        }

        private void ChkSelectNone_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            grdKnownDevices.UnselectAll();
        }
    }
}
