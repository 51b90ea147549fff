using System.Collections.Generic;

using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Class to collect all the Navigation methods
    /// </summary>
    public class GuiFunctions
    {
        // Define delegates

        /// <summary>
        /// Go to the sampling view
        /// </summary>
        public delegate void samplingView();
        /// <summary>
        /// Each delegate is assigned by the window that owns the navigation; an unassigned one
        /// makes its call do nothing.
        /// </summary>
        public samplingView _samplingView;

        /// <summary>
        /// Go to the firmware update view
        /// </summary>
        public delegate void firmwareUpdate(WyBusDevice dev, List<CWyBusFirmware> availableFirmwareForDevice);
        public firmwareUpdate _firmwareUpdate;

        /// <summary>
        /// Change the WyBus address
        /// </summary>
        public delegate void wyBusAddress(WyBusDevice dev);
        public wyBusAddress _wyBusAddress;

        /// <summary>
        /// Delegate for the Abs/Rel
        /// </summary>
        public delegate void absRel();
        public absRel _absRel;

        /// <summary>
        /// Go to the Switchbox configuration...
        /// </summary>
        public delegate void switchbox();
        public switchbox _switchbox;

        /// <summary>
        /// Setup the info pane
        /// </summary>
        public delegate void info();
        public info _info;

        /// <summary>
        /// Setup the exit button.
        /// </summary>
        public delegate void exit();
        public exit _exit;

        /// <summary>
        /// Start searching
        /// </summary>
        public delegate void searchDevices();
        public searchDevices _searchDevices;

        /// <summary>
        /// Ends the searching
        /// </summary>
        public delegate void searchDevicesFinished();
        public searchDevicesFinished _searchDevicesFinished;

        /// <summary>
        /// Settings
        /// </summary>
        public delegate void settings();
        public settings _settings;

        /// <summary>
        /// Constructor
        /// </summary>
        public GuiFunctions()
        {

        }

        /// <summary>
        /// Go to the sampling view
        /// </summary>
        public void SamplingView()
        {
            // All wrappers use a null check, so a call before wiring is silently ignored.
            _samplingView?.Invoke();
        }

        /// <summary>
        /// Go to the firmware update
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="availableFirmwareForDevice"></param>
        public void FirmwareUpdate(WyBusDevice dev, List<CWyBusFirmware> availableFirmwareForDevice)
        {
            _firmwareUpdate?.Invoke(dev, availableFirmwareForDevice);
        }

        /// <summary>
        /// Function to change the WyBus address
        /// </summary>
        /// <param name="dev"></param>
        public void WyBusAddress(WyBusDevice dev)
        {
            _wyBusAddress?.Invoke(dev);
        }

        /// <summary>
        /// Change the Abs/Rel
        /// </summary>
        public void AbsRel()
        {
            _absRel?.Invoke();
        }

        /// <summary>
        /// Go to Switchbox configuration
        /// </summary>
        public void Switchbox()
        {
            _switchbox?.Invoke();
        }

        /// <summary>
        /// Go to info view
        /// </summary>
        public void Info()
        {
            _info?.Invoke();
        }

        /// <summary>
        /// Exit the program...
        /// </summary>
        public void Exit()
        {
            _exit?.Invoke();
        }

        /// <summary>
        /// Function to search devices
        /// </summary>
        public void SearchDevices()
        {
            _searchDevices?.Invoke();
        }

        /// <summary>
        /// Function to end to search...
        /// </summary>
        public void SearchDevicesFinished()
        {
            _searchDevicesFinished?.Invoke();
        }

        /// <summary>
        /// Function to navigate to Settings
        /// </summary>
        public void Settings()
        {
            _settings?.Invoke();
        }

    }


}
