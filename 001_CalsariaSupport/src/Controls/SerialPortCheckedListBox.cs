/*
 * A checked list box that draws SerialPortInfo items itself and can reload them from
 * SerialPortManager. OnDrawItem paints a check box and then the item's own DrawListEntry output,
 * and hands other items and design mode to the base drawing. RefreshSerialPortsList rebuilds Items
 * while keeping check marks. The two nested collections give typed read access over Items and
 * CheckedItems.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;


namespace Calsaria.Support.Controls
{
	[Obsolete("Bessere Variante in WyBusCLR.dll -> namespace Calsaria.WyBus.Gui")]
	public class SerialPortCheckedListBox : CheckedListBox
	{
		#region Properties

		/// <summary>
		/// DefaultValue only tells the designer which value counts as default; both accessors pass
		/// straight through to the base.
		/// </summary>
		[DefaultValue(DrawMode.OwnerDrawFixed)]
		public override DrawMode DrawMode
		{
			get => base.DrawMode;
			set => base.DrawMode = value;
		}
		#endregion

		#region Eventhandler

		private CheckBoxState GetCheckBoxState(int index)
		{
			switch(this.GetItemCheckState(index))
			{
				case CheckState.Checked:
					return CheckBoxState.CheckedNormal;
				case CheckState.Unchecked:
					return CheckBoxState.UncheckedNormal;
				
				// Indeterminate and any other state fall through to the unchecked look.
				case CheckState.Indeterminate:
				default:
				break;
			}

			return CheckBoxState.UncheckedNormal;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{

			if(this.DesignMode)
			{
				base.OnDrawItem(e);
				return;
			}

			// A negative or stale index draws nothing.
			if (e.Index < 0 || e.Index >= Items.Count)
				return;

			object item = Items[e.Index];


			if(item is SerialPortInfo)
			{
				// The text starts one item height to the right, leaving a square for the check box
				// at the left; with 16-pixel rows starting at X 0, the text begins at X 16.
				Rectangle textRect = new Rectangle(e.Bounds.X + e.Bounds.Height, e.Bounds.Y, e.Bounds.Width , e.Bounds.Height);
				Point checkBoxPos = new Point(e.Bounds.Location.X + 1, e.Bounds.Location.Y + 1 );


				e.DrawBackground();
				e.DrawFocusRectangle();

				
				SerialPortInfo serialPortInfo = (SerialPortInfo)item;

				CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxPos, this.GetCheckBoxState(e.Index));
				
				serialPortInfo.DrawListEntry(e.Graphics, textRect, e.Font, e.ForeColor);

				return;
			}

			base.OnDrawItem(e);
			return;

		}
		#endregion

		/// <summary>
		/// Aktualisieren der, in der Klasse anegezeigten Schnittstellen.
		/// </summary>
		public void RefreshSerialPortsList()
		{

			// Check marks are copied out before Items is cleared, because clearing also empties
			// CheckedItems; every checked item must be a SerialPortInfo or the cast throws.
			List<SerialPortInfo> checkedList = new List<SerialPortInfo>(this.CheckedItems.Count);
			SerialPortInfo[] serialList = SerialPortManager.GetSerialPorts();

			foreach (object item in this.CheckedItems)
			{
				checkedList.Add((SerialPortInfo)item);
			}

			this.Items.Clear();

			foreach (SerialPortInfo info in serialList)
			{
				// Contains compares by Equals, so a port stays checked only if the new
				// SerialPortInfo equals the old one.
				this.Items.Add(info, checkedList.Contains(info));
			}
		}

		public SerialPortInfoCollection SerialPortInfos
		{
			get
			{
				return new SerialPortInfoCollection(this.Items);
			}
		}
		public CheckedSerialPortInfoCollection CheckedSerialPortInfos
		{
			get
			{
				return new CheckedSerialPortInfoCollection(this.CheckedItems);
			}
		}

		/// <summary>
		/// Typed read-only wrapper that keeps the collection it was given rather than a copy; the
		/// indexer returns null for items that are not SerialPortInfo.
		/// </summary>
		public class CheckedSerialPortInfoCollection
		{
			CheckedListBox.CheckedItemCollection _checkedItemCollection;

			public CheckedSerialPortInfoCollection(CheckedListBox.CheckedItemCollection checkedItemCollection)
			{
				this._checkedItemCollection = checkedItemCollection;
			}

			public int Count
			{ 
				get
				{
					return this._checkedItemCollection.Count;
				}
			}

			public SerialPortInfo this[int index]
			{ 
				get
				{
					return this._checkedItemCollection[index] as SerialPortInfo;
				}
			}

			public bool Contains(string serialPortName)
			{
				return _checkedItemCollection.Contains(serialPortName);
			}

			public bool Contains(SerialPortInfo serialPortInfo)
			{
				return _checkedItemCollection.Contains(serialPortInfo);
			}
		}

		/// <summary>
		/// The same kind of wrapper, over the list's Items.
		/// </summary>
		public class SerialPortInfoCollection
		{

			ListBox.ObjectCollection _objectCollection;

			public SerialPortInfoCollection(ListBox.ObjectCollection objectCollection)
			{
				this._objectCollection = objectCollection;
			}

			public int Count
			{ 
				get
				{
					return this._objectCollection.Count;
				}
			}

			public SerialPortInfo this[int index]
			{ 
				get
				{
					return this._objectCollection[index] as SerialPortInfo;
				}
			}

			public bool Contains(string serialPortName)
			{
				return _objectCollection.Contains(serialPortName);
			}

			public bool Contains(SerialPortInfo serialPortInfo)
			{
				return _objectCollection.Contains(serialPortInfo);
			}
		}
	}
}
