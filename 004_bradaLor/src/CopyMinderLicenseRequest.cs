/*
 * Shows a fixed-size dialog with one checkbox per product that the bradaLor class reports as
 * installed. On OK it records the texts of the ticked checkboxes in a static list, which other
 * code can read once the form closes. Cancel closes the form without touching the list.
 */
namespace bradaLor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class CopyMinderLicenseRequest : Form
    {
        private IContainer components;
        private Label lblRequestCopyMinderLicense;
        private FlowLayoutPanel pnlRequestCopyMinderLicense;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Static, so every instance shares it. It holds the result of the most recent OK. An empty
        /// list means OK was pressed with nothing ticked, no products were installed, or OK was
        /// never pressed.
        /// </summary>
        public static List<string> lstRequestCopyMinderLicense = new List<string>();

        public CopyMinderLicenseRequest()
        {
            InitializeComponent();

            // The title gets the assembly's file version after the name. This replaces the plain
            // title set in InitializeComponent, so InitializeComponent must run first.
            FileVersionInfo oFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            Text = "bradaLor " + oFileVersionInfo.FileVersion;

            // Each flag adds a checkbox whose text is the product name that OK later copies into
            // the list, so the panel ends up with zero to three checkboxes.
            if (bradaLor.blnIsCalsariaSPECInstalled)
            {
                CheckBox cbCalsariaSPEC = new CheckBox();
                cbCalsariaSPEC.Text = "calsariaSPEC";
                pnlRequestCopyMinderLicense.Controls.Add(cbCalsariaSPEC);
            }

            if (bradaLor.blnIsCalsariaINSERTInstalled)
            {
                CheckBox cbCalsariaINSERT = new CheckBox();
                cbCalsariaINSERT.Text = "calsariaINSERT";
                pnlRequestCopyMinderLicense.Controls.Add(cbCalsariaINSERT);
            }

            if (bradaLor.blnIsCalsariaDYNAMInstalled)
            {
                CheckBox cbCalsariaDYNAM = new CheckBox();
                cbCalsariaDYNAM.Text = "calsariaDYNAM";
                pnlRequestCopyMinderLicense.Controls.Add(cbCalsariaDYNAM);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            lstRequestCopyMinderLicense.Clear();

            // The loop casts every panel control to CheckBox, so the panel must hold only
            // checkboxes.
            foreach (CheckBox cb in pnlRequestCopyMinderLicense.Controls)
            {
                if (cb.Checked) 
                    lstRequestCopyMinderLicense.Add(cb.Text);
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyMinderLicenseRequest));
            this.lblRequestCopyMinderLicense = new System.Windows.Forms.Label();
            this.pnlRequestCopyMinderLicense = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRequestCopyMinderLicense
            // 
            this.lblRequestCopyMinderLicense.AutoSize = true;
            this.lblRequestCopyMinderLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequestCopyMinderLicense.Location = new System.Drawing.Point(25, 25);
            this.lblRequestCopyMinderLicense.Name = "lblRequestCopyMinderLicense";
            this.lblRequestCopyMinderLicense.Size = new System.Drawing.Size(610, 29);
            this.lblRequestCopyMinderLicense.TabIndex = 0;
            this.lblRequestCopyMinderLicense.Text = "Request Copy Minder license for the following products:";
            // 
            // pnlRequestCopyMinderLicense
            // 
            this.pnlRequestCopyMinderLicense.Location = new System.Drawing.Point(41, 78);
            this.pnlRequestCopyMinderLicense.Name = "pnlRequestCopyMinderLicense";
            this.pnlRequestCopyMinderLicense.Size = new System.Drawing.Size(581, 255);
            this.pnlRequestCopyMinderLicense.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(74, 363);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(155, 61);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(430, 363);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(155, 61);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // CopyMinderLicenseRequest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 458);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlRequestCopyMinderLicense);
            this.Controls.Add(this.lblRequestCopyMinderLicense);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CopyMinderLicenseRequest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "bradaLor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
