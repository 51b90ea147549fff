using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Calsaria.Support.Controls
{
	[Designer(typeof(CollapsiblePanelDesigner))]
	public partial class CollapsiblePanelHorizontal : UserControl
	{
		string _title;

		bool _collapsed = false;
		/// <summary>
		/// Holds the expanded width so that expanding again can restore it.
		/// </summary>
		int _originalWidth;


		#region Konstruktor

		public CollapsiblePanelHorizontal()
		{
			InitializeComponent();
		}

		#endregion


		#region Properties

		/// <summary>
		/// Title (Header) des Panels
		/// </summary>
		[Category("Appearance")]
		[Localizable(true)]
		[Browsable(true)]
		public string Title
		{
			get => _title;

			set
			{
				_title = value;
				// The title is painted by the header, so it must repaint to show the new text.
				header.Invalidate();
			}
		}


		/// <summary>
		/// Ob der Titel aufgeklappt (Der Inhalt ist sichtbar) oder zugeklappt ist.
		/// Das Setzen ändert sowohl diese Backingvariable als auch die UI,..
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool Collapsed
		{
			get => _collapsed;

			set
			{
				if (_collapsed != value)
				{
					_collapsed = value;

					if (_collapsed)
					{
						// Must be saved before Width is shrunk below.
						_originalWidth = Width;
						// Content is removed rather than hidden, so only the left-docked header
						// remains to size against.
						Controls.Remove(this.ContentArea);
						// Collapsed width is the header plus the horizontal margin.
						Width = header.Width + this.Margin.Horizontal;
					}
					else
					{
						Controls.Add(this.ContentArea);
						// Index 0 makes content dock last, so its Fill takes what remains after
						// the header has docked left.
						Controls.SetChildIndex(content, 0);
						Width = _originalWidth;
					}
				}
				// Runs even when the value is unchanged, so an initial value set by the designer
				// still gets the matching arrow.
				icon.Image = _collapsed ? Properties.Resources.arrows_right : Properties.Resources.arrows_left;
			}
		}

		/// <summary>
		/// Berechnet die Mindesthöhe anhand vom Stauchen des Headerbereichs.
		/// Sonst so wie im Original.
		/// </summary>
		public override Size MinimumSize
		{
			// The height never drops below the header plus the vertical padding.
			get => new Size(base.MinimumSize.Width, Math.Max(base.MinimumSize.Height, header.Height + Padding.Vertical));
			set => base.MinimumSize = value;
		}


		/// <summary>
		/// AutoSize. Berichtigt den Wert der content.
		/// </summary>
		public override bool AutoSize 
		{
			get => base.AutoSize;
			set
			{
				base.AutoSize = value;
				content.AutoSize = value;
			}
		}
		/// <summary>
		/// AutoSizeMode für das content Panel.
		/// </summary>
		[Category("Layout")]
		[Browsable(true)]
		public AutoSizeMode AutoSizeModeContentPanel
		{
			get => content.AutoSizeMode;
			set => content.AutoSizeMode = value;
		}

		/// <summary>
		/// Stellt das Panel 'content' zur Verfügung um Style Properties anzupassen.
		/// </summary>
		[Category("Appearance")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public Panel ContentArea
		{
			get => content;
		}

		[Category("Appearance")]
		[Browsable(true)]
		public Color HeaderBackColor 
		{
			get => header.BackColor; 
			set => header.BackColor = value; 
		}

		[Category("Appearance")]
		[Browsable(true)]
		[DefaultValue(TableLayoutPanelCellBorderStyle.None)]
		public TableLayoutPanelCellBorderStyle HeaderCellBorderStyle 
		{
			get => header.CellBorderStyle;
			set => header.CellBorderStyle = value;
		}

		#endregion

		#region Eventhandler

		private void header_Click(object sender, EventArgs e)
		{
			Collapsed = !Collapsed;
		}

		private void header_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.InterpolationMode = InterpolationMode.Bicubic;

			// After the 90° rotation, x runs downward and y runs to the left, so the text is drawn
			// at negative y.
			e.Graphics.RotateTransform(90f);
			SizeF labelSize = e.Graphics.MeasureString(Title, Font);

			// x starts below the icon. y centers the text across the header: with width 22 and
			// text height 14, y = -(22-14)/2 - 14 = -18, leaving 4 pixels on each side.
			PointF labelCenter = new PointF(icon.Height + icon.Margin.Vertical, -(header.Width - labelSize.Height) / 2 - labelSize.Height);
			using (SolidBrush brush = new SolidBrush(ForeColor))
				e.Graphics.DrawString(Title, Font, brush, labelCenter);
		}
		#endregion
	}
}
