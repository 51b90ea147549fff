/*
 * Lists the bus's non-simulation interfaces for selection, ordered by port type. Interfaces whose
 * URLs appear in the "selectedInterface" setting, a JSON list of URLs, are preselected. Next
 * writes the current selection back there before moving on, and unlike device selection it moves
 * on even with nothing selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Calsaria.WyBus;

namespace garbeLio
{
	/// <summary>
	/// Row item for the interface list; Selected holds only the saved state, while
	/// SelectedInterfaces reads the list box's own selection.
	/// </summary>
	public class lstInterface
	{
		private WyBusInterface _itf;
		private Boolean _selected;

		public lstInterface(WyBusInterface itf, bool selected)
		{
			_itf = itf;
			_selected = selected;
		}

		public Boolean Selected
		{
			get { return _selected; }
            set { _selected = value; }
		}

		public WyBusInterface Interface
		{
			get { return _itf; }
		}

		public String TypeName
		{
			get { return _itf.TypeName; }
		}

		public String Name
		{
			get { return _itf.Description; }
		}

		public String Url
		{
			get { return _itf.URL; }
		}

		/// <summary>
		/// Same PNG-through-memory conversion as the device rows; a new image is built on every
		/// read.
		/// </summary>
		public System.Windows.Media.Imaging.BitmapImage Image
		{
			get
			{
				using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
				{
					_itf.Icon.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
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
	/// Interaktionslogik für selectInterfaces.xaml
	/// </summary>
	public partial class SelectInterfaces : ViewBase
	{
		private Calsaria.WyBus.WyBus _wyBus;
		private List<lstInterface> _interfaces = new List<lstInterface>();

		public SelectInterfaces(Calsaria.WyBus.WyBus wyBus)
		{
			InitializeComponent();

			_wyBus = wyBus;

			List<String> selectedUrls = null;
			// Bad JSON is ignored and a null result becomes an empty list.
			String json = (String)Properties.Settings.Default["selectedInterface"];
			try
			{
				selectedUrls = JsonConvert.DeserializeObject<List<String>>(json);
			}
			catch (JsonReaderException)
			{
			}
			if (selectedUrls == null)
				selectedUrls = new List<String>();

			foreach (WyBusInterface itf in _wyBus.AvailableInterfaces)
			{
				if (itf.PortType != WyBusSerialPortType.SIMULATION)
					_interfaces.Add(new lstInterface(itf, selectedUrls.Contains(itf.URL)));
			}

			// List.Sort is not stable, so interfaces with the same priority can end up in any
			// order.
			_interfaces.Sort((lstInterface itf1, lstInterface itf2) =>
			{
				int prio1 = getInterfaceSortPriority(itf1);
				int prio2 = getInterfaceSortPriority(itf2);
				if (prio1 > prio2) return 1;
				if (prio1 < prio2) return -1;
				return 0;
			});

			lstInterfaces.ItemsSource = _interfaces;
			foreach (lstInterface itf in _interfaces)
			{
				if (itf.Selected)
					lstInterfaces.SelectedItems.Add(itf);
			}
		}

		/// <summary>
		/// Priority is the port type's position in the list below, so ILON sorts first (0) and
		/// ILEC_USB last among the listed types; any type not listed gets 255 and goes after all of
		/// them.
		/// </summary>
		private static int getInterfaceSortPriority(lstInterface itf)
		{
			int index = new List<WyBusSerialPortType>()
			{
				WyBusSerialPortType.ILON,
				WyBusSerialPortType.WYBUS_ETHERNET,
				WyBusSerialPortType.WYBUS_USB,
				WyBusSerialPortType.WYBUS_WLAN,
				WyBusSerialPortType.ETHERNET,
				WyBusSerialPortType.WLAN,
				WyBusSerialPortType.BLUETOOTH,
				WyBusSerialPortType.BLUETOOTH_LE,
				WyBusSerialPortType.USB,
				WyBusSerialPortType.COM,
				WyBusSerialPortType.VIRTUAL_COM,
				WyBusSerialPortType.VIRTUAL_COM,
				WyBusSerialPortType.ILEC_ETHERNET,
				WyBusSerialPortType.ILEC_COM,
				WyBusSerialPortType.ILEC_USB
			}.IndexOf(itf.Interface.PortType);
			// 255 is higher than any index in the list, so unknown types come last.
			if (index < 0)
				return 255;
			return index;
		}

		public List<WyBusInterface> SelectedInterfaces
		{
			get
			{
				return lstInterfaces.SelectedItems.Cast<lstInterface>().ToList().Select((lstInterface d) => { return d.Interface; }).ToList();
			}
		}

		public override void Next()
		{
			// An empty selection is saved as an empty JSON array, clearing earlier picks.
			String json = JsonConvert.SerializeObject(lstInterfaces.SelectedItems.Cast<lstInterface>().ToList().Select((lstInterface itf) => { return itf.Interface.URL; }).ToList());
			Properties.Settings.Default["selectedInterface"] = json;
			Properties.Settings.Default.Save();

			base.Next();
		}
	}
}
