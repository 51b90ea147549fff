namespace TeldeVan
{
    partial class formTeldeVan
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.BackgroundWorker bgInternetAccess;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnSWTools;
        private System.Windows.Forms.Button btnInterface;
        private System.Windows.Forms.Button btnMonitoring;
        private System.Windows.Forms.Button btnGeometry;
        private System.ComponentModel.BackgroundWorker bgLicenseCalsariaSPEC;
        private System.ComponentModel.BackgroundWorker bgLicenseCalsariaDYNAM;
        private System.ComponentModel.BackgroundWorker bgLicenseCalsariaINSERT;
        private System.Windows.Forms.Button btnTeldeVan;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabCalsaria;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnFaq;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.Button btnVideos;
        private System.Windows.Forms.Button btnTrainings;
        private System.Windows.Forms.Button btnManuals;
        private System.Windows.Forms.Button btnProducts;
        private System.Windows.Forms.TabPage tabCalsariaELEMENTS;
        private System.Windows.Forms.ProgressBar progressBarDownloadCalsariaSPEC_E;
        private System.Windows.Forms.Button btnPositionELEMENTS;
        private System.Windows.Forms.Button btn11_E;
        private System.Windows.Forms.Button btnComplex_E;
        private System.Windows.Forms.Button btn12_E;
        private System.Windows.Forms.Button btnCalsariaSPECInstalled_E;
        private System.Windows.Forms.Button btnCalsariaSPECStart_E;
        private System.Windows.Forms.Button btnSurfacesParallelism_E;
        private System.Windows.Forms.Button btnCalsariaSPECMovie_E;
        private System.Windows.Forms.Button btnPitchAndRoll_E;
        private System.Windows.Forms.Button btnCalsariaSPECDownload_E;
        private System.Windows.Forms.Button btnSpindle_E;
        private System.Windows.Forms.Button btnCalsariaSPECManual_E;
        private System.Windows.Forms.Button btnGuideWays_E;
        private System.Windows.Forms.Button btnCalsariaSPECReleaseNotes_E;
        private System.Windows.Forms.Button btnCircles_E;
        private System.Windows.Forms.Button btnCalsariaSPECLicense_E;
        private System.Windows.Forms.Button btnFlatness_E;
        private System.Windows.Forms.Button btnLines_E;
        private System.Windows.Forms.Button btnSquareness_E;
        private System.Windows.Forms.Button btnLinesWithTwist_E;
        private System.Windows.Forms.TabPage tabCalsariaPROFESSIONAL;
        private System.Windows.Forms.ProgressBar progressBarDownloadCalsariaSPEC_P;
        private System.Windows.Forms.Button btnPositionPROFESSIONAL;
        private System.Windows.Forms.Button btn11_P;
        private System.Windows.Forms.Button btnComplex_P;
        private System.Windows.Forms.Button btn12_P;
        private System.Windows.Forms.Button btnCalsariaSPECInstalled_P;
        private System.Windows.Forms.Button btnCalsariaSPECStart_P;
        private System.Windows.Forms.Button btnSurfacesParallelism_P;
        private System.Windows.Forms.Button btnCalsariaSPECMovie_P;
        private System.Windows.Forms.Button btnPitchAndRoll_P;
        private System.Windows.Forms.Button btnCalsariaSPECDownload_P;
        private System.Windows.Forms.Button btnSpindle_P;
        private System.Windows.Forms.Button btnCalsariaSPECManual_P;
        private System.Windows.Forms.Button btnGuideWays_P;
        private System.Windows.Forms.Button btnCalsariaSPECReleaseNotes_P;
        private System.Windows.Forms.Button btnCircles_P;
        private System.Windows.Forms.Button btnCalsariaSPECLicense_P;
        private System.Windows.Forms.Button btnFlatness_P;
        private System.Windows.Forms.Button btnLines_P;
        private System.Windows.Forms.Button btnSquareness_P;
        private System.Windows.Forms.Button btnLinesWithTwist_P;
        private System.Windows.Forms.TabPage tabCalsariaSPEC;
        private System.Windows.Forms.ProgressBar progressBarDownloadCalsariaSPEC;
        private System.Windows.Forms.Button btnPositionSPEC;
        private System.Windows.Forms.Button btn11;
        private System.Windows.Forms.Button btnComplex;
        private System.Windows.Forms.Button btn12;
        private System.Windows.Forms.Button btnCalsariaSPECInstalled;
        private System.Windows.Forms.Button btnCalsariaSPECStart;
        private System.Windows.Forms.Button btnSurfacesParallelism;
        private System.Windows.Forms.Button btnCalsariaSPECMovie;
        private System.Windows.Forms.Button btnPitchAndRoll;
        private System.Windows.Forms.Button btnCalsariaSPECDownload;
        private System.Windows.Forms.Button btnSpindle;
        private System.Windows.Forms.Button btnCalsariaSPECManual;
        private System.Windows.Forms.Button btnGuideWays;
        private System.Windows.Forms.Button btnCalsariaSPECReleaseNotes;
        private System.Windows.Forms.Button btnCircles;
        private System.Windows.Forms.Button btnCalsariaSPECLicense;
        private System.Windows.Forms.Button btnFlatness;
        private System.Windows.Forms.Button btnLines;
        private System.Windows.Forms.Button btnSquareness;
        private System.Windows.Forms.Button btnLinesWithTwist;
        private System.Windows.Forms.TabPage tabCalsariaPLOT;
        private System.Windows.Forms.ProgressBar progressBarDownloadCalsariaPLOT;
        private System.Windows.Forms.Button btnPositionCalsariaPLOT;
        private System.Windows.Forms.Button btnCalsariaPLOTDownload;
        private System.Windows.Forms.Button btnCalsariaPLOTReleaseNotes;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Button btnCalsariaPLOTInstalled;
        private System.Windows.Forms.Button btnCalsariaPLOTStart;
        private System.Windows.Forms.Button btnCalsariaPLOTLicense;
        private System.Windows.Forms.TabPage tabCalsariaCHART;
        private System.Windows.Forms.ProgressBar progressBarDownloadCalsariaCHART;
        private System.Windows.Forms.Button btnPositionCHART;
        private System.Windows.Forms.Button btnCalsariaCHARTMovie;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnCalsariaCHARTInstalled;
        private System.Windows.Forms.Button btnCalsariaCHARTStart;
        private System.Windows.Forms.Button btnCalsariaCHARTDownload;
        private System.Windows.Forms.Button btnCalsariaCHARTManual;
        private System.Windows.Forms.Button btnCalsariaCHARTLicense;
        private System.Windows.Forms.Button btnCalsariaCHARTReleaseNotes;
        private System.Windows.Forms.TabPage tabCalsariaDYNAM;
        private System.Windows.Forms.ProgressBar progressBarDownloadCalsariaDYNAM;
        private System.Windows.Forms.Button btnPositionDYNAM;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button btnCalsariaDYNAMStart;
        private System.Windows.Forms.Button btnCalsariaDYNAMInstalled;
        private System.Windows.Forms.Button btnCalsariaDYNAMDownload;
        private System.Windows.Forms.Button btnCalsariaDYNAMLicense;
        private System.Windows.Forms.Button btnCalsariaDYNAMManual;
        private System.Windows.Forms.Button btnCalsariaDYNAMReleaseNotes;
        private System.Windows.Forms.TabPage tabCalsariaINSERT;
        private System.Windows.Forms.ProgressBar progressBarDownloadCalsariaINSERT;
        private System.Windows.Forms.Button btnPositionINSERT;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Button btnCalsariaINSERTInstalled;
        private System.Windows.Forms.Button btnCalsariaINSERTLicense;
        private System.Windows.Forms.Button btnCalsariaINSERTStart;
        private System.Windows.Forms.Button btnCalsariaINSERTReleaseNotes;
        private System.Windows.Forms.Button btnCalsariaINSERTManual;
        private System.Windows.Forms.Button btnCalsariaINSERTDownload;
        private System.Windows.Forms.TabPage tabToolsSDK;
        private System.Windows.Forms.Button btnFirmwareReleaseNotes;
        private System.Windows.Forms.Button btnBradaLorReleaseNotes;
        private System.Windows.Forms.Button btnGarbeLioReleaseNotes;
        private System.Windows.Forms.ProgressBar progressBarDownloadLabEXCELClino;
        private System.Windows.Forms.ProgressBar progressBarDownloadFirmwareLoader;
        private System.Windows.Forms.Label lblLegacySoftware;
        private System.Windows.Forms.ProgressBar progressBarDownloadZEROTRONIC;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblSoftwareAvailableForDownload;
        private System.Windows.Forms.Label lblInstalledSoftware;
        private System.Windows.Forms.ProgressBar progressBarDownloadLEDCorssConfig;
        private System.Windows.Forms.ProgressBar progressBarDownloadConfigurator;
        private System.Windows.Forms.Button btnPositionSDK;
        private System.Windows.Forms.Button btnBradaLorManual;
        private System.Windows.Forms.Button btnGarbeLioManual;
        private System.Windows.Forms.Button btnFirmwareInstallation;
        private System.Windows.Forms.Button cmdGarbeLio;
        private System.Windows.Forms.Button btnBradaLor;
        private System.Windows.Forms.Button btnSDK;
        private System.Windows.Forms.Button btnLEDCrossConfigInstallation;
        private System.Windows.Forms.Button btnZEROTRONICInstallation;
        private System.Windows.Forms.Button btnZEROMATICInstallation;
        private System.Windows.Forms.Button btnLabEXCELClinoInstallation;
        private System.Windows.Forms.Button btnCalsaria;
        private System.Windows.Forms.Button btnLanguage;
        private System.Windows.Forms.Label lblNewVersion;
        private System.Windows.Forms.Label lblDownloadTeldeVan;
        private System.Windows.Forms.ProgressBar progressDownload;
        private System.Windows.Forms.Button btnCancelDownload;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pBCalsaria;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.LinkLabel teldeVan3Link;
        private System.Windows.Forms.Label label1;
    }
}
