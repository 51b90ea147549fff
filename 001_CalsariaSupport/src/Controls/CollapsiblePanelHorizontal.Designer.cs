namespace Calsaria.Support.Controls
{
	partial class CollapsiblePanelHorizontal
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.content = new System.Windows.Forms.Panel();
			this.header = new System.Windows.Forms.TableLayoutPanel();
			this.icon = new System.Windows.Forms.PictureBox();
			this.header.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
			this.SuspendLayout();
			// 
			// content
			// 
			this.content.Dock = System.Windows.Forms.DockStyle.Fill;
			this.content.Location = new System.Drawing.Point(24, 2);
			this.content.Name = "content";
			this.content.Padding = new System.Windows.Forms.Padding(2);
			this.content.Size = new System.Drawing.Size(122, 144);
			this.content.TabIndex = 1;
			// 
			// header
			// 
			this.header.AutoSize = true;
			this.header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.header.BackColor = System.Drawing.SystemColors.ControlLight;
			this.header.ColumnCount = 2;
			this.header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.header.Controls.Add(this.icon, 0, 0);
			this.header.Dock = System.Windows.Forms.DockStyle.Left;
			this.header.Location = new System.Drawing.Point(2, 2);
			this.header.Name = "header";
			this.header.RowCount = 1;
			this.header.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.header.Size = new System.Drawing.Size(22, 144);
			this.header.TabIndex = 0;
			this.header.Click += new System.EventHandler(this.header_Click);
			this.header.Paint += new System.Windows.Forms.PaintEventHandler(this.header_Paint);
			// 
			// icon
			// 
			this.icon.Image = Support.Properties.Resources.arrows_left;
			this.icon.Location = new System.Drawing.Point(3, 3);
			this.icon.MinimumSize = new System.Drawing.Size(16, 16);
			this.icon.Name = "icon";
			this.icon.Size = new System.Drawing.Size(16, 16);
			this.icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.icon.TabIndex = 2;
			this.icon.TabStop = false;
			this.icon.Click += new System.EventHandler(this.header_Click);
			// 
			// CollapsiblePanelHorizontal
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.content);
			this.Controls.Add(this.header);
			this.Name = "CollapsiblePanelHorizontal";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.Size = new System.Drawing.Size(148, 148);
			this.header.ResumeLayout(false);
			this.header.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.Panel content;
		private System.Windows.Forms.TableLayoutPanel header;
		private System.Windows.Forms.PictureBox icon;

		#endregion
	}
}
