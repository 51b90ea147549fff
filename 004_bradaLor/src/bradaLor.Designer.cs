namespace bradaLor
{
    partial class bradaLor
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(bradaLor));
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblDongleLicense = new System.Windows.Forms.Label();
            this.lblCopyMinderLicense = new System.Windows.Forms.Label();
            this.lblCalsariaSPEC = new System.Windows.Forms.Label();
            this.lblCalsariaSPECDongleStatus = new System.Windows.Forms.Label();
            this.lblCalsariaSPECCopyMinderStatus = new System.Windows.Forms.Label();
            this.lblCalsariaINSERT = new System.Windows.Forms.Label();
            this.lblCalsariaINSERTDongleStatus = new System.Windows.Forms.Label();
            this.lblCalsariaINSERTCopyMinderStatus = new System.Windows.Forms.Label();
            this.lblCalsariaDYNAM = new System.Windows.Forms.Label();
            this.lblCalsariaDYNAMDongleStatus = new System.Windows.Forms.Label();
            this.lblCalsariaDYNAMCopyMinderStatus = new System.Windows.Forms.Label();
            this.btnRequestCopyMinderLicense = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new System.Drawing.Point(25, 20);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(64, 20);
            this.lblProduct.TabIndex = 0;
            this.lblProduct.Text = "Product";
            // 
            // lblDongleLicense
            // 
            this.lblDongleLicense.AutoSize = true;
            this.lblDongleLicense.Location = new System.Drawing.Point(195, 20);
            this.lblDongleLicense.Name = "lblDongleLicense";
            this.lblDongleLicense.Size = new System.Drawing.Size(112, 20);
            this.lblDongleLicense.TabIndex = 1;
            this.lblDongleLicense.Text = "Dongle licence";
            // 
            // lblCopyMinderLicense
            // 
            this.lblCopyMinderLicense.AutoSize = true;
            this.lblCopyMinderLicense.Location = new System.Drawing.Point(535, 20);
            this.lblCopyMinderLicense.Name = "lblCopyMinderLicense";
            this.lblCopyMinderLicense.Size = new System.Drawing.Size(148, 20);
            this.lblCopyMinderLicense.TabIndex = 2;
            this.lblCopyMinderLicense.Text = "CopyMinder licence";
            // 
            // lblCalsariaSPEC
            // 
            this.lblCalsariaSPEC.AutoSize = true;
            this.lblCalsariaSPEC.Location = new System.Drawing.Point(25, 60);
            this.lblCalsariaSPEC.Name = "lblCalsariaSPEC";
            this.lblCalsariaSPEC.Size = new System.Drawing.Size(110, 20);
            this.lblCalsariaSPEC.TabIndex = 3;
            this.lblCalsariaSPEC.Text = "calsariaSPEC";
            // 
            // lblCalsariaSPECDongleStatus
            // 
            this.lblCalsariaSPECDongleStatus.Location = new System.Drawing.Point(195, 60);
            this.lblCalsariaSPECDongleStatus.Name = "lblCalsariaSPECDongleStatus";
            this.lblCalsariaSPECDongleStatus.Size = new System.Drawing.Size(320, 75);
            this.lblCalsariaSPECDongleStatus.TabIndex = 4;
            // 
            // lblCalsariaSPECCopyMinderStatus
            // 
            this.lblCalsariaSPECCopyMinderStatus.Location = new System.Drawing.Point(535, 60);
            this.lblCalsariaSPECCopyMinderStatus.Name = "lblCalsariaSPECCopyMinderStatus";
            this.lblCalsariaSPECCopyMinderStatus.Size = new System.Drawing.Size(320, 75);
            this.lblCalsariaSPECCopyMinderStatus.TabIndex = 5;
            // 
            // lblCalsariaINSERT
            // 
            this.lblCalsariaINSERT.AutoSize = true;
            this.lblCalsariaINSERT.Location = new System.Drawing.Point(25, 145);
            this.lblCalsariaINSERT.Name = "lblCalsariaINSERT";
            this.lblCalsariaINSERT.Size = new System.Drawing.Size(110, 20);
            this.lblCalsariaINSERT.TabIndex = 6;
            this.lblCalsariaINSERT.Text = "calsariaINSERT";
            // 
            // lblCalsariaINSERTDongleStatus
            // 
            this.lblCalsariaINSERTDongleStatus.Location = new System.Drawing.Point(195, 145);
            this.lblCalsariaINSERTDongleStatus.Name = "lblCalsariaINSERTDongleStatus";
            this.lblCalsariaINSERTDongleStatus.Size = new System.Drawing.Size(320, 75);
            this.lblCalsariaINSERTDongleStatus.TabIndex = 7;
            // 
            // lblCalsariaINSERTCopyMinderStatus
            // 
            this.lblCalsariaINSERTCopyMinderStatus.Location = new System.Drawing.Point(535, 145);
            this.lblCalsariaINSERTCopyMinderStatus.Name = "lblCalsariaINSERTCopyMinderStatus";
            this.lblCalsariaINSERTCopyMinderStatus.Size = new System.Drawing.Size(320, 75);
            this.lblCalsariaINSERTCopyMinderStatus.TabIndex = 8;
            // 
            // lblCalsariaDYNAM
            // 
            this.lblCalsariaDYNAM.AutoSize = true;
            this.lblCalsariaDYNAM.Location = new System.Drawing.Point(25, 230);
            this.lblCalsariaDYNAM.Name = "lblCalsariaDYNAM";
            this.lblCalsariaDYNAM.Size = new System.Drawing.Size(110, 20);
            this.lblCalsariaDYNAM.TabIndex = 9;
            this.lblCalsariaDYNAM.Text = "calsariaDYNAM";
            // 
            // lblCalsariaDYNAMDongleStatus
            // 
            this.lblCalsariaDYNAMDongleStatus.Location = new System.Drawing.Point(195, 230);
            this.lblCalsariaDYNAMDongleStatus.Name = "lblCalsariaDYNAMDongleStatus";
            this.lblCalsariaDYNAMDongleStatus.Size = new System.Drawing.Size(320, 75);
            this.lblCalsariaDYNAMDongleStatus.TabIndex = 10;
            // 
            // lblCalsariaDYNAMCopyMinderStatus
            // 
            this.lblCalsariaDYNAMCopyMinderStatus.Location = new System.Drawing.Point(535, 230);
            this.lblCalsariaDYNAMCopyMinderStatus.Name = "lblCalsariaDYNAMCopyMinderStatus";
            this.lblCalsariaDYNAMCopyMinderStatus.Size = new System.Drawing.Size(320, 75);
            this.lblCalsariaDYNAMCopyMinderStatus.TabIndex = 11;
            // 
            // btnRequestCopyMinderLicense
            // 
            this.btnRequestCopyMinderLicense.Location = new System.Drawing.Point(535, 315);
            this.btnRequestCopyMinderLicense.Name = "btnRequestCopyMinderLicense";
            this.btnRequestCopyMinderLicense.Size = new System.Drawing.Size(320, 61);
            this.btnRequestCopyMinderLicense.TabIndex = 12;
            this.btnRequestCopyMinderLicense.Text = "Request CopyMinder licence";
            this.btnRequestCopyMinderLicense.UseVisualStyleBackColor = true;
            this.btnRequestCopyMinderLicense.Click += new System.EventHandler(this.btnRequestCopyMinderLicense_Click);
            // 
            // bradaLor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(890, 400);
            this.Controls.Add(this.btnRequestCopyMinderLicense);
            this.Controls.Add(this.lblCalsariaDYNAMCopyMinderStatus);
            this.Controls.Add(this.lblCalsariaDYNAMDongleStatus);
            this.Controls.Add(this.lblCalsariaDYNAM);
            this.Controls.Add(this.lblCalsariaINSERTCopyMinderStatus);
            this.Controls.Add(this.lblCalsariaINSERTDongleStatus);
            this.Controls.Add(this.lblCalsariaINSERT);
            this.Controls.Add(this.lblCalsariaSPECCopyMinderStatus);
            this.Controls.Add(this.lblCalsariaSPECDongleStatus);
            this.Controls.Add(this.lblCalsariaSPEC);
            this.Controls.Add(this.lblCopyMinderLicense);
            this.Controls.Add(this.lblDongleLicense);
            this.Controls.Add(this.lblProduct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "bradaLor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "bradaLor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblDongleLicense;
        private System.Windows.Forms.Label lblCopyMinderLicense;
        private System.Windows.Forms.Label lblCalsariaSPEC;
        private System.Windows.Forms.Label lblCalsariaSPECDongleStatus;
        private System.Windows.Forms.Label lblCalsariaSPECCopyMinderStatus;
        private System.Windows.Forms.Label lblCalsariaINSERT;
        private System.Windows.Forms.Label lblCalsariaINSERTDongleStatus;
        private System.Windows.Forms.Label lblCalsariaINSERTCopyMinderStatus;
        private System.Windows.Forms.Label lblCalsariaDYNAM;
        private System.Windows.Forms.Label lblCalsariaDYNAMDongleStatus;
        private System.Windows.Forms.Label lblCalsariaDYNAMCopyMinderStatus;
        private System.Windows.Forms.Button btnRequestCopyMinderLicense;
    }
}
