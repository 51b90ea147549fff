using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Calsaria.Support.Controls
{
	[Designer(typeof(CollapsiblePanelDesigner))]
	public partial class CollapsiblePanel : UserControl
	{
		bool _collapsed = false;
		int _originalHeight;


		#region Konstruktor

		public CollapsiblePanel()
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
			// The title is kept in the label, so the designer and the UI always agree.
			get => title.Text;

			set => title.Text = value;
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
						// Must be saved before Height is shrunk below.
						_originalHeight = Height;
						// Content is removed rather than hidden, so only the top-docked header
						// remains.
						Controls.Remove(this.ContentArea);
						// Collapsed height is the header plus the vertical margin.
						Height = header.Height + this.Margin.Vertical;
					}
					else
					{
						Controls.Add(this.ContentArea);
						// Index 0 makes content dock last, so its Fill takes the space below the
						// header.
						Controls.SetChildIndex(content, 0);
						Height = _originalHeight;
					}
				}

				// Runs even when the value is unchanged, so the initial state from the designer
				// still gets the matching arrow.
				icon.Image = _collapsed ? Properties.Resources.arrows_down : Properties.Resources.arrows_up;
			}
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


		/// <summary>
		/// Berechnet die Mindesthöhe anhand vom Stauchen des Headerbereichs.
		/// Sonst so wie im Original.
		/// </summary>
		public override Size MinimumSize
		{
			// The height never drops below the header plus the vertical padding, so the header
			// can't be squeezed.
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
				// Passed on to content so that both the panel and its content grow or shrink
				// together.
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

		#endregion

		#region Eventhandler

		private void header_Click(object sender, EventArgs e)
		{
			Collapsed = !Collapsed;
		}

		#endregion
	}
}
