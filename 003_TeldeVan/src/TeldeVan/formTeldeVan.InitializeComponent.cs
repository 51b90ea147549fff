/*
 * Builds the form's tabs, buttons, progress bars and background workers, and wires their events to
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TeldeVan
{
    public partial class formTeldeVan : Form
    {
        /// <summary>
        /// Layout stays suspended until every control is configured, then resumes once.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(formTeldeVan));
            this.bgInternetAccess = new BackgroundWorker();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnSWTools = new System.Windows.Forms.Button();
            this.btnInterface = new System.Windows.Forms.Button();
            this.btnMonitoring = new System.Windows.Forms.Button();
            this.btnGeometry = new System.Windows.Forms.Button();
            this.bgLicenseCalsariaSPEC = new System.ComponentModel.BackgroundWorker();
            this.bgLicenseCalsariaDYNAM = new System.ComponentModel.BackgroundWorker();
            this.bgLicenseCalsariaINSERT = new System.ComponentModel.BackgroundWorker();
            this.btnTeldeVan = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabCalsaria = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.btnFaq = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.btnVideos = new System.Windows.Forms.Button();
            this.btnTrainings = new System.Windows.Forms.Button();
            this.btnManuals = new System.Windows.Forms.Button();
            this.btnProducts = new System.Windows.Forms.Button();
            this.tabCalsariaELEMENTS = new System.Windows.Forms.TabPage();
            this.progressBarDownloadCalsariaSPEC_E = new System.Windows.Forms.ProgressBar();
            this.btnPositionELEMENTS = new System.Windows.Forms.Button();
            this.btn11_E = new System.Windows.Forms.Button();
            this.btnComplex_E = new System.Windows.Forms.Button();
            this.btn12_E = new System.Windows.Forms.Button();
            this.btnCalsariaSPECInstalled_E = new System.Windows.Forms.Button();
            this.btnCalsariaSPECStart_E = new System.Windows.Forms.Button();
            this.btnSurfacesParallelism_E = new System.Windows.Forms.Button();
            this.btnCalsariaSPECMovie_E = new System.Windows.Forms.Button();
            this.btnPitchAndRoll_E = new System.Windows.Forms.Button();
            this.btnCalsariaSPECDownload_E = new System.Windows.Forms.Button();
            this.btnSpindle_E = new System.Windows.Forms.Button();
            this.btnCalsariaSPECManual_E = new System.Windows.Forms.Button();
            this.btnGuideWays_E = new System.Windows.Forms.Button();
            this.btnCalsariaSPECReleaseNotes_E = new System.Windows.Forms.Button();
            this.btnCircles_E = new System.Windows.Forms.Button();
            this.btnCalsariaSPECLicense_E = new System.Windows.Forms.Button();
            this.btnFlatness_E = new System.Windows.Forms.Button();
            this.btnLines_E = new System.Windows.Forms.Button();
            this.btnSquareness_E = new System.Windows.Forms.Button();
            this.btnLinesWithTwist_E = new System.Windows.Forms.Button();
            this.tabCalsariaPROFESSIONAL = new System.Windows.Forms.TabPage();
            this.progressBarDownloadCalsariaSPEC_P = new System.Windows.Forms.ProgressBar();
            this.btnPositionPROFESSIONAL = new System.Windows.Forms.Button();
            this.btn11_P = new System.Windows.Forms.Button();
            this.btnComplex_P = new System.Windows.Forms.Button();
            this.btn12_P = new System.Windows.Forms.Button();
            this.btnCalsariaSPECInstalled_P = new System.Windows.Forms.Button();
            this.btnCalsariaSPECStart_P = new System.Windows.Forms.Button();
            this.btnSurfacesParallelism_P = new System.Windows.Forms.Button();
            this.btnCalsariaSPECMovie_P = new System.Windows.Forms.Button();
            this.btnPitchAndRoll_P = new System.Windows.Forms.Button();
            this.btnCalsariaSPECDownload_P = new System.Windows.Forms.Button();
            this.btnSpindle_P = new System.Windows.Forms.Button();
            this.btnCalsariaSPECManual_P = new System.Windows.Forms.Button();
            this.btnGuideWays_P = new System.Windows.Forms.Button();
            this.btnCalsariaSPECReleaseNotes_P = new System.Windows.Forms.Button();
            this.btnCircles_P = new System.Windows.Forms.Button();
            this.btnCalsariaSPECLicense_P = new System.Windows.Forms.Button();
            this.btnFlatness_P = new System.Windows.Forms.Button();
            this.btnLines_P = new System.Windows.Forms.Button();
            this.btnSquareness_P = new System.Windows.Forms.Button();
            this.btnLinesWithTwist_P = new System.Windows.Forms.Button();
            this.tabCalsariaSPEC = new System.Windows.Forms.TabPage();
            this.progressBarDownloadCalsariaSPEC = new System.Windows.Forms.ProgressBar();
            this.btnPositionSPEC = new System.Windows.Forms.Button();
            this.btn11 = new System.Windows.Forms.Button();
            this.btnComplex = new System.Windows.Forms.Button();
            this.btn12 = new System.Windows.Forms.Button();
            this.btnCalsariaSPECInstalled = new System.Windows.Forms.Button();
            this.btnCalsariaSPECStart = new System.Windows.Forms.Button();
            this.btnSurfacesParallelism = new System.Windows.Forms.Button();
            this.btnCalsariaSPECMovie = new System.Windows.Forms.Button();
            this.btnPitchAndRoll = new System.Windows.Forms.Button();
            this.btnCalsariaSPECDownload = new System.Windows.Forms.Button();
            this.btnSpindle = new System.Windows.Forms.Button();
            this.btnCalsariaSPECManual = new System.Windows.Forms.Button();
            this.btnGuideWays = new System.Windows.Forms.Button();
            this.btnCalsariaSPECReleaseNotes = new System.Windows.Forms.Button();
            this.btnCircles = new System.Windows.Forms.Button();
            this.btnCalsariaSPECLicense = new System.Windows.Forms.Button();
            this.btnFlatness = new System.Windows.Forms.Button();
            this.btnLines = new System.Windows.Forms.Button();
            this.btnSquareness = new System.Windows.Forms.Button();
            this.btnLinesWithTwist = new System.Windows.Forms.Button();
            this.tabCalsariaPLOT = new System.Windows.Forms.TabPage();
            this.progressBarDownloadCalsariaPLOT = new System.Windows.Forms.ProgressBar();
            this.btnPositionCalsariaPLOT = new System.Windows.Forms.Button();
            this.btnCalsariaPLOTDownload = new System.Windows.Forms.Button();
            this.btnCalsariaPLOTReleaseNotes = new System.Windows.Forms.Button();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.btnCalsariaPLOTInstalled = new System.Windows.Forms.Button();
            this.btnCalsariaPLOTStart = new System.Windows.Forms.Button();
            this.btnCalsariaPLOTLicense = new System.Windows.Forms.Button();
            this.tabCalsariaCHART = new System.Windows.Forms.TabPage();
            this.progressBarDownloadCalsariaCHART = new System.Windows.Forms.ProgressBar();
            this.btnPositionCHART = new System.Windows.Forms.Button();
            this.btnCalsariaCHARTMovie = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCalsariaCHARTInstalled = new System.Windows.Forms.Button();
            this.btnCalsariaCHARTStart = new System.Windows.Forms.Button();
            this.btnCalsariaCHARTDownload = new System.Windows.Forms.Button();
            this.btnCalsariaCHARTManual = new System.Windows.Forms.Button();
            this.btnCalsariaCHARTLicense = new System.Windows.Forms.Button();
            this.btnCalsariaCHARTReleaseNotes = new System.Windows.Forms.Button();
            this.tabCalsariaDYNAM = new System.Windows.Forms.TabPage();
            this.progressBarDownloadCalsariaDYNAM = new System.Windows.Forms.ProgressBar();
            this.btnPositionDYNAM = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnCalsariaDYNAMStart = new System.Windows.Forms.Button();
            this.btnCalsariaDYNAMInstalled = new System.Windows.Forms.Button();
            this.btnCalsariaDYNAMDownload = new System.Windows.Forms.Button();
            this.btnCalsariaDYNAMLicense = new System.Windows.Forms.Button();
            this.btnCalsariaDYNAMManual = new System.Windows.Forms.Button();
            this.btnCalsariaDYNAMReleaseNotes = new System.Windows.Forms.Button();
            this.tabCalsariaINSERT = new System.Windows.Forms.TabPage();
            this.progressBarDownloadCalsariaINSERT = new System.Windows.Forms.ProgressBar();
            this.btnPositionINSERT = new System.Windows.Forms.Button();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.btnCalsariaINSERTInstalled = new System.Windows.Forms.Button();
            this.btnCalsariaINSERTLicense = new System.Windows.Forms.Button();
            this.btnCalsariaINSERTStart = new System.Windows.Forms.Button();
            this.btnCalsariaINSERTReleaseNotes = new System.Windows.Forms.Button();
            this.btnCalsariaINSERTManual = new System.Windows.Forms.Button();
            this.btnCalsariaINSERTDownload = new System.Windows.Forms.Button();
            this.tabToolsSDK = new System.Windows.Forms.TabPage();
            this.btnFirmwareReleaseNotes = new System.Windows.Forms.Button();
            this.btnBradaLorReleaseNotes = new System.Windows.Forms.Button();
            this.btnGarbeLioReleaseNotes = new System.Windows.Forms.Button();
            this.progressBarDownloadLabEXCELClino = new System.Windows.Forms.ProgressBar();
            this.progressBarDownloadFirmwareLoader = new System.Windows.Forms.ProgressBar();
            this.lblLegacySoftware = new System.Windows.Forms.Label();
            this.progressBarDownloadZEROTRONIC = new System.Windows.Forms.ProgressBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSoftwareAvailableForDownload = new System.Windows.Forms.Label();
            this.lblInstalledSoftware = new System.Windows.Forms.Label();
            this.progressBarDownloadLEDCorssConfig = new System.Windows.Forms.ProgressBar();
            this.progressBarDownloadConfigurator = new System.Windows.Forms.ProgressBar();
            this.btnPositionSDK = new System.Windows.Forms.Button();
            this.btnBradaLorManual = new System.Windows.Forms.Button();
            this.btnGarbeLioManual = new System.Windows.Forms.Button();
            this.btnFirmwareInstallation = new System.Windows.Forms.Button();
            this.cmdGarbeLio = new System.Windows.Forms.Button();
            this.btnBradaLor = new System.Windows.Forms.Button();
            this.btnSDK = new System.Windows.Forms.Button();
            this.btnLEDCrossConfigInstallation = new System.Windows.Forms.Button();
            this.btnZEROTRONICInstallation = new System.Windows.Forms.Button();
            this.btnZEROMATICInstallation = new System.Windows.Forms.Button();
            this.btnLabEXCELClinoInstallation = new System.Windows.Forms.Button();
            this.btnCalsaria = new System.Windows.Forms.Button();
            this.btnLanguage = new System.Windows.Forms.Button();
            this.lblNewVersion = new System.Windows.Forms.Label();
            this.lblDownloadTeldeVan = new System.Windows.Forms.Label();
            this.progressDownload = new System.Windows.Forms.ProgressBar();
            this.btnCancelDownload = new System.Windows.Forms.Button();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pBCalsaria = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.teldeVan3Link = new LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.tabCalsaria.SuspendLayout();
            this.tabCalsariaELEMENTS.SuspendLayout();
            this.tabCalsariaPROFESSIONAL.SuspendLayout();
            this.tabCalsariaSPEC.SuspendLayout();
            this.tabCalsariaPLOT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.tabCalsariaCHART.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabCalsariaDYNAM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabCalsariaINSERT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.tabToolsSDK.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBCalsaria)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgInternetAccess
            // 
            this.bgInternetAccess.WorkerSupportsCancellation = true;
            this.bgInternetAccess.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgInternetAccess_DoWork);
            this.bgInternetAccess.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgInternetAccess_RunWorkerCompleted);
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // btnSWTools
            // 
            this.btnSWTools.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(150)))), ((int)(((byte)(64)))));
            resources.ApplyResources(this.btnSWTools, "btnSWTools");
            this.btnSWTools.ForeColor = System.Drawing.Color.White;
            this.btnSWTools.Name = "btnSWTools";
            this.btnSWTools.UseVisualStyleBackColor = false;
            this.btnSWTools.Click += new System.EventHandler(this.btnSWTools_Click);
            // 
            // btnInterface
            // 
            this.btnInterface.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(125)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.btnInterface, "btnInterface");
            this.btnInterface.ForeColor = System.Drawing.Color.White;
            this.btnInterface.Name = "btnInterface";
            this.btnInterface.UseVisualStyleBackColor = false;
            this.btnInterface.Click += new System.EventHandler(this.btnInterface_Click);
            // 
            // btnMonitoring
            // 
            this.btnMonitoring.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(110)))), ((int)(((byte)(184)))));
            resources.ApplyResources(this.btnMonitoring, "btnMonitoring");
            this.btnMonitoring.ForeColor = System.Drawing.Color.White;
            this.btnMonitoring.Name = "btnMonitoring";
            this.btnMonitoring.UseVisualStyleBackColor = false;
            this.btnMonitoring.Click += new System.EventHandler(this.btnMonitoring_Click);
            // 
            // btnGeometry
            // 
            this.btnGeometry.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.btnGeometry, "btnGeometry");
            this.btnGeometry.ForeColor = System.Drawing.Color.White;
            this.btnGeometry.Name = "btnGeometry";
            this.btnGeometry.UseVisualStyleBackColor = false;
            this.btnGeometry.Click += new System.EventHandler(this.btnGeometry_Click);
            // 
            // bgLicenseCalsariaSPEC
            // 
            this.bgLicenseCalsariaSPEC.WorkerSupportsCancellation = true;
            this.bgLicenseCalsariaSPEC.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgLicenseCalsariaSPEC_DoWork);
            this.bgLicenseCalsariaSPEC.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgLicenseCalsariaSPEC_RunWorkerCompleted);
            // 
            // bgLicenseCalsariaDYNAM
            // 
            this.bgLicenseCalsariaDYNAM.WorkerSupportsCancellation = true;
            this.bgLicenseCalsariaDYNAM.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgLicenseCalsariaDYNAM_DoWork);
            this.bgLicenseCalsariaDYNAM.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgLicenseCalsariaDYNAM_RunWorkerCompleted);
            // 
            // bgLicenseCalsariaINSERT
            // 
            this.bgLicenseCalsariaINSERT.WorkerSupportsCancellation = true;
            this.bgLicenseCalsariaINSERT.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgLicenseCalsariaINSERT_DoWork);
            this.bgLicenseCalsariaINSERT.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgLicenseCalsariaINSERT_RunWorkerCompleted);
            // 
            // btnTeldeVan
            // 
            this.btnTeldeVan.BackColor = System.Drawing.Color.Silver;
            this.btnTeldeVan.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnTeldeVan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
            this.btnTeldeVan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.btnTeldeVan, "btnTeldeVan");
            this.btnTeldeVan.ForeColor = System.Drawing.Color.White;
            this.btnTeldeVan.Name = "btnTeldeVan";
            this.btnTeldeVan.UseVisualStyleBackColor = false;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabCalsaria);
            this.tabControl.Controls.Add(this.tabCalsariaELEMENTS);
            this.tabControl.Controls.Add(this.tabCalsariaPROFESSIONAL);
            this.tabControl.Controls.Add(this.tabCalsariaSPEC);
            this.tabControl.Controls.Add(this.tabCalsariaPLOT);
            this.tabControl.Controls.Add(this.tabCalsariaCHART);
            this.tabControl.Controls.Add(this.tabCalsariaDYNAM);
            this.tabControl.Controls.Add(this.tabCalsariaINSERT);
            this.tabControl.Controls.Add(this.tabToolsSDK);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectionIndexChanged);
            // 
            // tabCalsaria
            // 
            this.tabCalsaria.Controls.Add(this.button1);
            this.tabCalsaria.Controls.Add(this.btnFaq);
            this.tabCalsaria.Controls.Add(this.btnAbout);
            this.tabCalsaria.Controls.Add(this.btnVideos);
            this.tabCalsaria.Controls.Add(this.btnTrainings);
            this.tabCalsaria.Controls.Add(this.btnManuals);
            this.tabCalsaria.Controls.Add(this.btnProducts);
            resources.ApplyResources(this.tabCalsaria, "tabCalsaria");
            this.tabCalsaria.Name = "tabCalsaria";
            this.tabCalsaria.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(110)))), ((int)(((byte)(184)))));
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.button1.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // btnFaq
            // 
            resources.ApplyResources(this.btnFaq, "btnFaq");
            this.btnFaq.BackColor = System.Drawing.SystemColors.Control;
            this.btnFaq.Name = "btnFaq";
            this.btnFaq.UseVisualStyleBackColor = false;
            this.btnFaq.Click += new System.EventHandler(this.btnFaq_Click);
            // 
            // btnAbout
            // 
            resources.ApplyResources(this.btnAbout, "btnAbout");
            this.btnAbout.BackColor = System.Drawing.SystemColors.Control;
            this.btnAbout.Image = global::TeldeVan.Properties.Resources.slide1_32;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.UseVisualStyleBackColor = false;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnVideos
            // 
            resources.ApplyResources(this.btnVideos, "btnVideos");
            this.btnVideos.BackColor = System.Drawing.SystemColors.Control;
            this.btnVideos.Name = "btnVideos";
            this.btnVideos.UseVisualStyleBackColor = false;
            this.btnVideos.Click += new System.EventHandler(this.btnVideos_Click);
            // 
            // btnTrainings
            // 
            resources.ApplyResources(this.btnTrainings, "btnTrainings");
            this.btnTrainings.BackColor = System.Drawing.SystemColors.Control;
            this.btnTrainings.Name = "btnTrainings";
            this.btnTrainings.UseVisualStyleBackColor = false;
            this.btnTrainings.Click += new System.EventHandler(this.btnTrainings_Click);
            // 
            // btnManuals
            // 
            resources.ApplyResources(this.btnManuals, "btnManuals");
            this.btnManuals.BackColor = System.Drawing.SystemColors.Control;
            this.btnManuals.Name = "btnManuals";
            this.btnManuals.UseVisualStyleBackColor = false;
            this.btnManuals.Click += new System.EventHandler(this.btnManuals_Click);
            // 
            // btnProducts
            // 
            resources.ApplyResources(this.btnProducts, "btnProducts");
            this.btnProducts.BackColor = System.Drawing.SystemColors.Control;
            this.btnProducts.Name = "btnProducts";
            this.btnProducts.UseVisualStyleBackColor = false;
            this.btnProducts.Click += new System.EventHandler(this.btnProducts_Click);
            // 
            // tabCalsariaELEMENTS
            // 
            resources.ApplyResources(this.tabCalsariaELEMENTS, "tabCalsariaELEMENTS");
            this.tabCalsariaELEMENTS.Controls.Add(this.progressBarDownloadCalsariaSPEC_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnPositionELEMENTS);
            this.tabCalsariaELEMENTS.Controls.Add(this.btn11_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnComplex_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btn12_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnCalsariaSPECInstalled_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnCalsariaSPECStart_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnSurfacesParallelism_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnCalsariaSPECMovie_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnPitchAndRoll_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnCalsariaSPECDownload_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnSpindle_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnCalsariaSPECManual_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnGuideWays_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnCalsariaSPECReleaseNotes_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnCircles_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnCalsariaSPECLicense_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnFlatness_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnLines_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnSquareness_E);
            this.tabCalsariaELEMENTS.Controls.Add(this.btnLinesWithTwist_E);
            this.tabCalsariaELEMENTS.Name = "tabCalsariaELEMENTS";
            this.tabCalsariaELEMENTS.UseVisualStyleBackColor = true;
            this.tabCalsariaELEMENTS.Click += new System.EventHandler(this.btnCalsariaELEMENTS_Click);
            this.tabCalsariaELEMENTS.Enter += new System.EventHandler(this.btnCalsariaELEMENTS_Click);
            // 
            // progressBarDownloadCalsariaSPEC_E
            // 
            resources.ApplyResources(this.progressBarDownloadCalsariaSPEC_E, "progressBarDownloadCalsariaSPEC_E");
            this.progressBarDownloadCalsariaSPEC_E.Name = "progressBarDownloadCalsariaSPEC_E";
            // 
            // btnPositionELEMENTS
            // 
            this.btnPositionELEMENTS.BackColor = System.Drawing.Color.Red;
            this.btnPositionELEMENTS.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnPositionELEMENTS.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnPositionELEMENTS, "btnPositionELEMENTS");
            this.btnPositionELEMENTS.Name = "btnPositionELEMENTS";
            this.btnPositionELEMENTS.UseVisualStyleBackColor = false;
            // 
            // btn11_E
            // 
            this.btn11_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btn11_E, "btn11_E");
            this.btn11_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_011;
            this.btn11_E.Name = "btn11_E";
            this.btn11_E.UseVisualStyleBackColor = false;
            // 
            // btnComplex_E
            // 
            this.btnComplex_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnComplex_E, "btnComplex_E");
            this.btnComplex_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_010;
            this.btnComplex_E.Name = "btnComplex_E";
            this.btnComplex_E.UseVisualStyleBackColor = false;
            // 
            // btn12_E
            // 
            this.btn12_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btn12_E, "btn12_E");
            this.btn12_E.Image = global::TeldeVan.Properties.Resources.ico_database;
            this.btn12_E.Name = "btn12_E";
            this.btn12_E.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECInstalled_E
            // 
            resources.ApplyResources(this.btnCalsariaSPECInstalled_E, "btnCalsariaSPECInstalled_E");
            this.btnCalsariaSPECInstalled_E.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECInstalled_E.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECInstalled_E.Name = "btnCalsariaSPECInstalled_E";
            this.btnCalsariaSPECInstalled_E.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECInstalled_E.Click += new System.EventHandler(this.btnCalsariaSPECInstalled_Click);
            // 
            // btnCalsariaSPECStart_E
            // 
            resources.ApplyResources(this.btnCalsariaSPECStart_E, "btnCalsariaSPECStart_E");
            this.btnCalsariaSPECStart_E.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECStart_E.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECStart_E.FlatAppearance.BorderSize = 0;
            this.btnCalsariaSPECStart_E.Name = "btnCalsariaSPECStart_E";
            this.btnCalsariaSPECStart_E.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECStart_E.Click += new System.EventHandler(this.btnCalsariaSPECStart_Click);
            // 
            // btnSurfacesParallelism_E
            // 
            this.btnSurfacesParallelism_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSurfacesParallelism_E, "btnSurfacesParallelism_E");
            this.btnSurfacesParallelism_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_009;
            this.btnSurfacesParallelism_E.Name = "btnSurfacesParallelism_E";
            this.btnSurfacesParallelism_E.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECMovie_E
            // 
            resources.ApplyResources(this.btnCalsariaSPECMovie_E, "btnCalsariaSPECMovie_E");
            this.btnCalsariaSPECMovie_E.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECMovie_E.Name = "btnCalsariaSPECMovie_E";
            this.btnCalsariaSPECMovie_E.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECMovie_E.Click += new System.EventHandler(this.btnCalsariaSPECMovie_Click);
            // 
            // btnPitchAndRoll_E
            // 
            this.btnPitchAndRoll_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnPitchAndRoll_E, "btnPitchAndRoll_E");
            this.btnPitchAndRoll_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_008;
            this.btnPitchAndRoll_E.Name = "btnPitchAndRoll_E";
            this.btnPitchAndRoll_E.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECDownload_E
            // 
            resources.ApplyResources(this.btnCalsariaSPECDownload_E, "btnCalsariaSPECDownload_E");
            this.btnCalsariaSPECDownload_E.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECDownload_E.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECDownload_E.Name = "btnCalsariaSPECDownload_E";
            this.btnCalsariaSPECDownload_E.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECDownload_E.Click += new System.EventHandler(this.btnCalsariaSPECDownload_Click);
            // 
            // btnSpindle_E
            // 
            this.btnSpindle_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSpindle_E, "btnSpindle_E");
            this.btnSpindle_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_007;
            this.btnSpindle_E.Name = "btnSpindle_E";
            this.btnSpindle_E.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECManual_E
            // 
            resources.ApplyResources(this.btnCalsariaSPECManual_E, "btnCalsariaSPECManual_E");
            this.btnCalsariaSPECManual_E.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECManual_E.Name = "btnCalsariaSPECManual_E";
            this.btnCalsariaSPECManual_E.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECManual_E.Click += new System.EventHandler(this.btnCalsariaSPECManual_Click);
            // 
            // btnGuideWays_E
            // 
            this.btnGuideWays_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnGuideWays_E, "btnGuideWays_E");
            this.btnGuideWays_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_006;
            this.btnGuideWays_E.Name = "btnGuideWays_E";
            this.btnGuideWays_E.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECReleaseNotes_E
            // 
            resources.ApplyResources(this.btnCalsariaSPECReleaseNotes_E, "btnCalsariaSPECReleaseNotes_E");
            this.btnCalsariaSPECReleaseNotes_E.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECReleaseNotes_E.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECReleaseNotes_E.Name = "btnCalsariaSPECReleaseNotes_E";
            this.btnCalsariaSPECReleaseNotes_E.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECReleaseNotes_E.Click += new System.EventHandler(this.btnCalsariaSPECReleaseNotes_Click);
            // 
            // btnCircles_E
            // 
            this.btnCircles_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnCircles_E, "btnCircles_E");
            this.btnCircles_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_005;
            this.btnCircles_E.Name = "btnCircles_E";
            this.btnCircles_E.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECLicense_E
            // 
            resources.ApplyResources(this.btnCalsariaSPECLicense_E, "btnCalsariaSPECLicense_E");
            this.btnCalsariaSPECLicense_E.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECLicense_E.BackgroundImage = global::TeldeVan.Properties.Resources.LicenseNotKnown;
            this.btnCalsariaSPECLicense_E.Name = "btnCalsariaSPECLicense_E";
            this.btnCalsariaSPECLicense_E.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECLicense_E.Click += new System.EventHandler(this.btnCalsariaSPECLicense_Click);
            // 
            // btnFlatness_E
            // 
            this.btnFlatness_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnFlatness_E, "btnFlatness_E");
            this.btnFlatness_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_004;
            this.btnFlatness_E.Name = "btnFlatness_E";
            this.btnFlatness_E.UseVisualStyleBackColor = false;
            // 
            // btnLines_E
            // 
            this.btnLines_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnLines_E, "btnLines_E");
            this.btnLines_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_001;
            this.btnLines_E.Name = "btnLines_E";
            this.btnLines_E.UseVisualStyleBackColor = false;
            // 
            // btnSquareness_E
            // 
            this.btnSquareness_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSquareness_E, "btnSquareness_E");
            this.btnSquareness_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_003;
            this.btnSquareness_E.Name = "btnSquareness_E";
            this.btnSquareness_E.UseVisualStyleBackColor = false;
            // 
            // btnLinesWithTwist_E
            // 
            this.btnLinesWithTwist_E.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnLinesWithTwist_E, "btnLinesWithTwist_E");
            this.btnLinesWithTwist_E.Image = global::TeldeVan.Properties.Resources.img_fig_group_002;
            this.btnLinesWithTwist_E.Name = "btnLinesWithTwist_E";
            this.btnLinesWithTwist_E.UseVisualStyleBackColor = false;
            // 
            // tabCalsariaPROFESSIONAL
            // 
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.progressBarDownloadCalsariaSPEC_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnPositionPROFESSIONAL);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btn11_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnComplex_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btn12_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnCalsariaSPECInstalled_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnCalsariaSPECStart_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnSurfacesParallelism_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnCalsariaSPECMovie_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnPitchAndRoll_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnCalsariaSPECDownload_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnSpindle_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnCalsariaSPECManual_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnGuideWays_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnCalsariaSPECReleaseNotes_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnCircles_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnCalsariaSPECLicense_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnFlatness_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnLines_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnSquareness_P);
            this.tabCalsariaPROFESSIONAL.Controls.Add(this.btnLinesWithTwist_P);
            resources.ApplyResources(this.tabCalsariaPROFESSIONAL, "tabCalsariaPROFESSIONAL");
            this.tabCalsariaPROFESSIONAL.Name = "tabCalsariaPROFESSIONAL";
            this.tabCalsariaPROFESSIONAL.UseVisualStyleBackColor = true;
            this.tabCalsariaPROFESSIONAL.Click += new System.EventHandler(this.btnCalsariaPROFESSIONAL_Click);
            this.tabCalsariaPROFESSIONAL.Enter += new System.EventHandler(this.btnCalsariaPROFESSIONAL_Click);
            // 
            // progressBarDownloadCalsariaSPEC_P
            // 
            resources.ApplyResources(this.progressBarDownloadCalsariaSPEC_P, "progressBarDownloadCalsariaSPEC_P");
            this.progressBarDownloadCalsariaSPEC_P.Name = "progressBarDownloadCalsariaSPEC_P";
            // 
            // btnPositionPROFESSIONAL
            // 
            this.btnPositionPROFESSIONAL.BackColor = System.Drawing.Color.Red;
            this.btnPositionPROFESSIONAL.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnPositionPROFESSIONAL.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnPositionPROFESSIONAL, "btnPositionPROFESSIONAL");
            this.btnPositionPROFESSIONAL.Name = "btnPositionPROFESSIONAL";
            this.btnPositionPROFESSIONAL.UseVisualStyleBackColor = false;
            // 
            // btn11_P
            // 
            this.btn11_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btn11_P, "btn11_P");
            this.btn11_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_011;
            this.btn11_P.Name = "btn11_P";
            this.btn11_P.UseVisualStyleBackColor = false;
            // 
            // btnComplex_P
            // 
            this.btnComplex_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnComplex_P, "btnComplex_P");
            this.btnComplex_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_010;
            this.btnComplex_P.Name = "btnComplex_P";
            this.btnComplex_P.UseVisualStyleBackColor = false;
            // 
            // btn12_P
            // 
            this.btn12_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btn12_P, "btn12_P");
            this.btn12_P.Image = global::TeldeVan.Properties.Resources.ico_database;
            this.btn12_P.Name = "btn12_P";
            this.btn12_P.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECInstalled_P
            // 
            resources.ApplyResources(this.btnCalsariaSPECInstalled_P, "btnCalsariaSPECInstalled_P");
            this.btnCalsariaSPECInstalled_P.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECInstalled_P.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECInstalled_P.Name = "btnCalsariaSPECInstalled_P";
            this.btnCalsariaSPECInstalled_P.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECInstalled_P.Click += new System.EventHandler(this.btnCalsariaSPECInstalled_Click);
            // 
            // btnCalsariaSPECStart_P
            // 
            resources.ApplyResources(this.btnCalsariaSPECStart_P, "btnCalsariaSPECStart_P");
            this.btnCalsariaSPECStart_P.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECStart_P.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECStart_P.FlatAppearance.BorderSize = 0;
            this.btnCalsariaSPECStart_P.Name = "btnCalsariaSPECStart_P";
            this.btnCalsariaSPECStart_P.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECStart_P.Click += new System.EventHandler(this.btnCalsariaSPECStart_Click);
            // 
            // btnSurfacesParallelism_P
            // 
            this.btnSurfacesParallelism_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSurfacesParallelism_P, "btnSurfacesParallelism_P");
            this.btnSurfacesParallelism_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_009;
            this.btnSurfacesParallelism_P.Name = "btnSurfacesParallelism_P";
            this.btnSurfacesParallelism_P.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECMovie_P
            // 
            resources.ApplyResources(this.btnCalsariaSPECMovie_P, "btnCalsariaSPECMovie_P");
            this.btnCalsariaSPECMovie_P.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECMovie_P.Name = "btnCalsariaSPECMovie_P";
            this.btnCalsariaSPECMovie_P.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECMovie_P.Click += new System.EventHandler(this.btnCalsariaSPECMovie_Click);
            // 
            // btnPitchAndRoll_P
            // 
            this.btnPitchAndRoll_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnPitchAndRoll_P, "btnPitchAndRoll_P");
            this.btnPitchAndRoll_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_008;
            this.btnPitchAndRoll_P.Name = "btnPitchAndRoll_P";
            this.btnPitchAndRoll_P.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECDownload_P
            // 
            resources.ApplyResources(this.btnCalsariaSPECDownload_P, "btnCalsariaSPECDownload_P");
            this.btnCalsariaSPECDownload_P.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECDownload_P.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECDownload_P.Name = "btnCalsariaSPECDownload_P";
            this.btnCalsariaSPECDownload_P.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECDownload_P.Click += new System.EventHandler(this.btnCalsariaSPECDownload_Click);
            // 
            // btnSpindle_P
            // 
            this.btnSpindle_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSpindle_P, "btnSpindle_P");
            this.btnSpindle_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_007;
            this.btnSpindle_P.Name = "btnSpindle_P";
            this.btnSpindle_P.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECManual_P
            // 
            resources.ApplyResources(this.btnCalsariaSPECManual_P, "btnCalsariaSPECManual_P");
            this.btnCalsariaSPECManual_P.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECManual_P.Name = "btnCalsariaSPECManual_P";
            this.btnCalsariaSPECManual_P.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECManual_P.Click += new System.EventHandler(this.btnCalsariaSPECManual_Click);
            // 
            // btnGuideWays_P
            // 
            this.btnGuideWays_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnGuideWays_P, "btnGuideWays_P");
            this.btnGuideWays_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_006;
            this.btnGuideWays_P.Name = "btnGuideWays_P";
            this.btnGuideWays_P.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECReleaseNotes_P
            // 
            resources.ApplyResources(this.btnCalsariaSPECReleaseNotes_P, "btnCalsariaSPECReleaseNotes_P");
            this.btnCalsariaSPECReleaseNotes_P.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECReleaseNotes_P.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECReleaseNotes_P.Name = "btnCalsariaSPECReleaseNotes_P";
            this.btnCalsariaSPECReleaseNotes_P.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECReleaseNotes_P.Click += new System.EventHandler(this.btnCalsariaSPECReleaseNotes_Click);
            // 
            // btnCircles_P
            // 
            this.btnCircles_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnCircles_P, "btnCircles_P");
            this.btnCircles_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_005;
            this.btnCircles_P.Name = "btnCircles_P";
            this.btnCircles_P.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECLicense_P
            // 
            resources.ApplyResources(this.btnCalsariaSPECLicense_P, "btnCalsariaSPECLicense_P");
            this.btnCalsariaSPECLicense_P.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECLicense_P.BackgroundImage = global::TeldeVan.Properties.Resources.LicenseNotKnown;
            this.btnCalsariaSPECLicense_P.Name = "btnCalsariaSPECLicense_P";
            this.btnCalsariaSPECLicense_P.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECLicense_P.Click += new System.EventHandler(this.btnCalsariaSPECLicense_Click);
            // 
            // btnFlatness_P
            // 
            this.btnFlatness_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnFlatness_P, "btnFlatness_P");
            this.btnFlatness_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_004;
            this.btnFlatness_P.Name = "btnFlatness_P";
            this.btnFlatness_P.UseVisualStyleBackColor = false;
            // 
            // btnLines_P
            // 
            this.btnLines_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnLines_P, "btnLines_P");
            this.btnLines_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_001;
            this.btnLines_P.Name = "btnLines_P";
            this.btnLines_P.UseVisualStyleBackColor = false;
            // 
            // btnSquareness_P
            // 
            this.btnSquareness_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSquareness_P, "btnSquareness_P");
            this.btnSquareness_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_003;
            this.btnSquareness_P.Name = "btnSquareness_P";
            this.btnSquareness_P.UseVisualStyleBackColor = false;
            // 
            // btnLinesWithTwist_P
            // 
            this.btnLinesWithTwist_P.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnLinesWithTwist_P, "btnLinesWithTwist_P");
            this.btnLinesWithTwist_P.Image = global::TeldeVan.Properties.Resources.img_fig_group_002;
            this.btnLinesWithTwist_P.Name = "btnLinesWithTwist_P";
            this.btnLinesWithTwist_P.UseVisualStyleBackColor = false;
            // 
            // tabCalsariaSPEC
            // 
            this.tabCalsariaSPEC.Controls.Add(this.progressBarDownloadCalsariaSPEC);
            this.tabCalsariaSPEC.Controls.Add(this.btnPositionSPEC);
            this.tabCalsariaSPEC.Controls.Add(this.btn11);
            this.tabCalsariaSPEC.Controls.Add(this.btnComplex);
            this.tabCalsariaSPEC.Controls.Add(this.btn12);
            this.tabCalsariaSPEC.Controls.Add(this.btnCalsariaSPECInstalled);
            this.tabCalsariaSPEC.Controls.Add(this.btnCalsariaSPECStart);
            this.tabCalsariaSPEC.Controls.Add(this.btnSurfacesParallelism);
            this.tabCalsariaSPEC.Controls.Add(this.btnCalsariaSPECMovie);
            this.tabCalsariaSPEC.Controls.Add(this.btnPitchAndRoll);
            this.tabCalsariaSPEC.Controls.Add(this.btnCalsariaSPECDownload);
            this.tabCalsariaSPEC.Controls.Add(this.btnSpindle);
            this.tabCalsariaSPEC.Controls.Add(this.btnCalsariaSPECManual);
            this.tabCalsariaSPEC.Controls.Add(this.btnGuideWays);
            this.tabCalsariaSPEC.Controls.Add(this.btnCalsariaSPECReleaseNotes);
            this.tabCalsariaSPEC.Controls.Add(this.btnCircles);
            this.tabCalsariaSPEC.Controls.Add(this.btnCalsariaSPECLicense);
            this.tabCalsariaSPEC.Controls.Add(this.btnFlatness);
            this.tabCalsariaSPEC.Controls.Add(this.btnLines);
            this.tabCalsariaSPEC.Controls.Add(this.btnSquareness);
            this.tabCalsariaSPEC.Controls.Add(this.btnLinesWithTwist);
            resources.ApplyResources(this.tabCalsariaSPEC, "tabCalsariaSPEC");
            this.tabCalsariaSPEC.Name = "tabCalsariaSPEC";
            this.tabCalsariaSPEC.UseVisualStyleBackColor = true;
            this.tabCalsariaSPEC.Click += new System.EventHandler(this.btnCalsariaSPEC_Click);
            this.tabCalsariaSPEC.Enter += new System.EventHandler(this.btnCalsariaSPEC_Click);
            // 
            // progressBarDownloadCalsariaSPEC
            // 
            resources.ApplyResources(this.progressBarDownloadCalsariaSPEC, "progressBarDownloadCalsariaSPEC");
            this.progressBarDownloadCalsariaSPEC.Name = "progressBarDownloadCalsariaSPEC";
            // 
            // btnPositionSPEC
            // 
            this.btnPositionSPEC.BackColor = System.Drawing.Color.Red;
            this.btnPositionSPEC.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnPositionSPEC.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnPositionSPEC, "btnPositionSPEC");
            this.btnPositionSPEC.Name = "btnPositionSPEC";
            this.btnPositionSPEC.UseVisualStyleBackColor = false;
            // 
            // btn11
            // 
            this.btn11.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btn11, "btn11");
            this.btn11.Image = global::TeldeVan.Properties.Resources.img_fig_group_011;
            this.btn11.Name = "btn11";
            this.btn11.UseVisualStyleBackColor = false;
            // 
            // btnComplex
            // 
            this.btnComplex.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnComplex, "btnComplex");
            this.btnComplex.Image = global::TeldeVan.Properties.Resources.img_fig_group_010;
            this.btnComplex.Name = "btnComplex";
            this.btnComplex.UseVisualStyleBackColor = false;
            // 
            // btn12
            // 
            this.btn12.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btn12, "btn12");
            this.btn12.Image = global::TeldeVan.Properties.Resources.img_fig_group_012;
            this.btn12.Name = "btn12";
            this.btn12.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECInstalled
            // 
            resources.ApplyResources(this.btnCalsariaSPECInstalled, "btnCalsariaSPECInstalled");
            this.btnCalsariaSPECInstalled.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECInstalled.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECInstalled.Name = "btnCalsariaSPECInstalled";
            this.btnCalsariaSPECInstalled.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECInstalled.Click += new System.EventHandler(this.btnCalsariaSPECInstalled_Click);
            // 
            // btnCalsariaSPECStart
            // 
            resources.ApplyResources(this.btnCalsariaSPECStart, "btnCalsariaSPECStart");
            this.btnCalsariaSPECStart.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECStart.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECStart.FlatAppearance.BorderSize = 0;
            this.btnCalsariaSPECStart.Name = "btnCalsariaSPECStart";
            this.btnCalsariaSPECStart.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECStart.Click += new System.EventHandler(this.btnCalsariaSPECStart_Click);
            // 
            // btnSurfacesParallelism
            // 
            this.btnSurfacesParallelism.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSurfacesParallelism, "btnSurfacesParallelism");
            this.btnSurfacesParallelism.Image = global::TeldeVan.Properties.Resources.img_fig_group_009;
            this.btnSurfacesParallelism.Name = "btnSurfacesParallelism";
            this.btnSurfacesParallelism.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECMovie
            // 
            resources.ApplyResources(this.btnCalsariaSPECMovie, "btnCalsariaSPECMovie");
            this.btnCalsariaSPECMovie.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECMovie.Name = "btnCalsariaSPECMovie";
            this.btnCalsariaSPECMovie.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECMovie.Click += new System.EventHandler(this.btnCalsariaSPECMovie_Click);
            // 
            // btnPitchAndRoll
            // 
            this.btnPitchAndRoll.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnPitchAndRoll, "btnPitchAndRoll");
            this.btnPitchAndRoll.Image = global::TeldeVan.Properties.Resources.img_fig_group_008;
            this.btnPitchAndRoll.Name = "btnPitchAndRoll";
            this.btnPitchAndRoll.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECDownload
            // 
            resources.ApplyResources(this.btnCalsariaSPECDownload, "btnCalsariaSPECDownload");
            this.btnCalsariaSPECDownload.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECDownload.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECDownload.Name = "btnCalsariaSPECDownload";
            this.btnCalsariaSPECDownload.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECDownload.Click += new System.EventHandler(this.btnCalsariaSPECDownload_Click);
            // 
            // btnSpindle
            // 
            this.btnSpindle.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSpindle, "btnSpindle");
            this.btnSpindle.Image = global::TeldeVan.Properties.Resources.img_fig_group_007;
            this.btnSpindle.Name = "btnSpindle";
            this.btnSpindle.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECManual
            // 
            resources.ApplyResources(this.btnCalsariaSPECManual, "btnCalsariaSPECManual");
            this.btnCalsariaSPECManual.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECManual.Name = "btnCalsariaSPECManual";
            this.btnCalsariaSPECManual.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECManual.Click += new System.EventHandler(this.btnCalsariaSPECManual_Click);
            // 
            // btnGuideWays
            // 
            this.btnGuideWays.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnGuideWays, "btnGuideWays");
            this.btnGuideWays.Image = global::TeldeVan.Properties.Resources.img_fig_group_006;
            this.btnGuideWays.Name = "btnGuideWays";
            this.btnGuideWays.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECReleaseNotes
            // 
            resources.ApplyResources(this.btnCalsariaSPECReleaseNotes, "btnCalsariaSPECReleaseNotes");
            this.btnCalsariaSPECReleaseNotes.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECReleaseNotes.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSPEC_cube_32;
            this.btnCalsariaSPECReleaseNotes.Name = "btnCalsariaSPECReleaseNotes";
            this.btnCalsariaSPECReleaseNotes.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECReleaseNotes.Click += new System.EventHandler(this.btnCalsariaSPECReleaseNotes_Click);
            // 
            // btnCircles
            // 
            this.btnCircles.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnCircles, "btnCircles");
            this.btnCircles.Image = global::TeldeVan.Properties.Resources.img_fig_group_005;
            this.btnCircles.Name = "btnCircles";
            this.btnCircles.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaSPECLicense
            // 
            resources.ApplyResources(this.btnCalsariaSPECLicense, "btnCalsariaSPECLicense");
            this.btnCalsariaSPECLicense.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaSPECLicense.BackgroundImage = global::TeldeVan.Properties.Resources.LicenseNotKnown;
            this.btnCalsariaSPECLicense.Name = "btnCalsariaSPECLicense";
            this.btnCalsariaSPECLicense.UseVisualStyleBackColor = false;
            this.btnCalsariaSPECLicense.Click += new System.EventHandler(this.btnCalsariaSPECLicense_Click);
            // 
            // btnFlatness
            // 
            this.btnFlatness.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnFlatness, "btnFlatness");
            this.btnFlatness.Image = global::TeldeVan.Properties.Resources.img_fig_group_004;
            this.btnFlatness.Name = "btnFlatness";
            this.btnFlatness.UseVisualStyleBackColor = false;
            // 
            // btnLines
            // 
            this.btnLines.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnLines, "btnLines");
            this.btnLines.Image = global::TeldeVan.Properties.Resources.img_fig_group_001;
            this.btnLines.Name = "btnLines";
            this.btnLines.UseVisualStyleBackColor = false;
            // 
            // btnSquareness
            // 
            this.btnSquareness.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSquareness, "btnSquareness");
            this.btnSquareness.Image = global::TeldeVan.Properties.Resources.img_fig_group_003;
            this.btnSquareness.Name = "btnSquareness";
            this.btnSquareness.UseVisualStyleBackColor = false;
            // 
            // btnLinesWithTwist
            // 
            this.btnLinesWithTwist.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnLinesWithTwist, "btnLinesWithTwist");
            this.btnLinesWithTwist.Image = global::TeldeVan.Properties.Resources.img_fig_group_002;
            this.btnLinesWithTwist.Name = "btnLinesWithTwist";
            this.btnLinesWithTwist.UseVisualStyleBackColor = false;
            // 
            // tabCalsariaPLOT
            // 
            this.tabCalsariaPLOT.Controls.Add(this.progressBarDownloadCalsariaPLOT);
            this.tabCalsariaPLOT.Controls.Add(this.btnPositionCalsariaPLOT);
            this.tabCalsariaPLOT.Controls.Add(this.btnCalsariaPLOTDownload);
            this.tabCalsariaPLOT.Controls.Add(this.btnCalsariaPLOTReleaseNotes);
            this.tabCalsariaPLOT.Controls.Add(this.pictureBox5);
            this.tabCalsariaPLOT.Controls.Add(this.btnCalsariaPLOTInstalled);
            this.tabCalsariaPLOT.Controls.Add(this.btnCalsariaPLOTStart);
            this.tabCalsariaPLOT.Controls.Add(this.btnCalsariaPLOTLicense);
            resources.ApplyResources(this.tabCalsariaPLOT, "tabCalsariaPLOT");
            this.tabCalsariaPLOT.Name = "tabCalsariaPLOT";
            this.tabCalsariaPLOT.UseVisualStyleBackColor = true;
            this.tabCalsariaPLOT.Click += new System.EventHandler(this.btnCalsariaPLOT_Click);
            this.tabCalsariaPLOT.Enter += new System.EventHandler(this.btnCalsariaPLOT_Click);
            // 
            // progressBarDownloadCalsariaPLOT
            // 
            resources.ApplyResources(this.progressBarDownloadCalsariaPLOT, "progressBarDownloadCalsariaPLOT");
            this.progressBarDownloadCalsariaPLOT.Name = "progressBarDownloadCalsariaPLOT";
            // 
            // btnPositionCalsariaPLOT
            // 
            this.btnPositionCalsariaPLOT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(110)))), ((int)(((byte)(184)))));
            this.btnPositionCalsariaPLOT.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnPositionCalsariaPLOT.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnPositionCalsariaPLOT, "btnPositionCalsariaPLOT");
            this.btnPositionCalsariaPLOT.Name = "btnPositionCalsariaPLOT";
            this.btnPositionCalsariaPLOT.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaPLOTDownload
            // 
            resources.ApplyResources(this.btnCalsariaPLOTDownload, "btnCalsariaPLOTDownload");
            this.btnCalsariaPLOTDownload.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaPLOTDownload.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_plot_icon_32;
            this.btnCalsariaPLOTDownload.Name = "btnCalsariaPLOTDownload";
            this.btnCalsariaPLOTDownload.UseVisualStyleBackColor = false;
            this.btnCalsariaPLOTDownload.Click += new System.EventHandler(this.btnCalsariaPLOTDownload_Click);
            // 
            // btnCalsariaPLOTReleaseNotes
            // 
            resources.ApplyResources(this.btnCalsariaPLOTReleaseNotes, "btnCalsariaPLOTReleaseNotes");
            this.btnCalsariaPLOTReleaseNotes.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaPLOTReleaseNotes.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_plot_icon_32;
            this.btnCalsariaPLOTReleaseNotes.Name = "btnCalsariaPLOTReleaseNotes";
            this.btnCalsariaPLOTReleaseNotes.UseVisualStyleBackColor = false;
            this.btnCalsariaPLOTReleaseNotes.Click += new System.EventHandler(this.btnCalsariaPLOTReleaseNotes_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::TeldeVan.Properties.Resources.calsariaPLOT_2;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // btnCalsariaPLOTInstalled
            // 
            resources.ApplyResources(this.btnCalsariaPLOTInstalled, "btnCalsariaPLOTInstalled");
            this.btnCalsariaPLOTInstalled.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaPLOTInstalled.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_plot_icon_32;
            this.btnCalsariaPLOTInstalled.Name = "btnCalsariaPLOTInstalled";
            this.btnCalsariaPLOTInstalled.UseVisualStyleBackColor = false;
            this.btnCalsariaPLOTInstalled.Click += new System.EventHandler(this.btnCalsariaPLOTInstalled_Click);
            // 
            // btnCalsariaPLOTStart
            // 
            resources.ApplyResources(this.btnCalsariaPLOTStart, "btnCalsariaPLOTStart");
            this.btnCalsariaPLOTStart.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaPLOTStart.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_plot_icon_32;
            this.btnCalsariaPLOTStart.Name = "btnCalsariaPLOTStart";
            this.btnCalsariaPLOTStart.UseVisualStyleBackColor = false;
            this.btnCalsariaPLOTStart.Click += new System.EventHandler(this.btnCalsariaPLOTStart_Click);
            // 
            // btnCalsariaPLOTLicense
            // 
            resources.ApplyResources(this.btnCalsariaPLOTLicense, "btnCalsariaPLOTLicense");
            this.btnCalsariaPLOTLicense.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaPLOTLicense.BackgroundImage = global::TeldeVan.Properties.Resources.LicenseNotKnown;
            this.btnCalsariaPLOTLicense.Name = "btnCalsariaPLOTLicense";
            this.btnCalsariaPLOTLicense.UseVisualStyleBackColor = false;
            this.btnCalsariaPLOTLicense.Click += new System.EventHandler(this.btnCalsariaPLOTLicense_Click);
            // 
            // tabCalsariaCHART
            // 
            this.tabCalsariaCHART.Controls.Add(this.progressBarDownloadCalsariaCHART);
            this.tabCalsariaCHART.Controls.Add(this.btnPositionCHART);
            this.tabCalsariaCHART.Controls.Add(this.btnCalsariaCHARTMovie);
            this.tabCalsariaCHART.Controls.Add(this.pictureBox1);
            this.tabCalsariaCHART.Controls.Add(this.btnCalsariaCHARTInstalled);
            this.tabCalsariaCHART.Controls.Add(this.btnCalsariaCHARTStart);
            this.tabCalsariaCHART.Controls.Add(this.btnCalsariaCHARTDownload);
            this.tabCalsariaCHART.Controls.Add(this.btnCalsariaCHARTManual);
            this.tabCalsariaCHART.Controls.Add(this.btnCalsariaCHARTLicense);
            this.tabCalsariaCHART.Controls.Add(this.btnCalsariaCHARTReleaseNotes);
            resources.ApplyResources(this.tabCalsariaCHART, "tabCalsariaCHART");
            this.tabCalsariaCHART.Name = "tabCalsariaCHART";
            this.tabCalsariaCHART.UseVisualStyleBackColor = true;
            this.tabCalsariaCHART.Click += new System.EventHandler(this.btnCalsariaCHART_Click);
            this.tabCalsariaCHART.Enter += new System.EventHandler(this.btnCalsariaCHART_Click);
            // 
            // progressBarDownloadCalsariaCHART
            // 
            resources.ApplyResources(this.progressBarDownloadCalsariaCHART, "progressBarDownloadCalsariaCHART");
            this.progressBarDownloadCalsariaCHART.Name = "progressBarDownloadCalsariaCHART";
            // 
            // btnPositionCHART
            // 
            this.btnPositionCHART.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(110)))), ((int)(((byte)(184)))));
            this.btnPositionCHART.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnPositionCHART.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnPositionCHART, "btnPositionCHART");
            this.btnPositionCHART.Name = "btnPositionCHART";
            this.btnPositionCHART.UseVisualStyleBackColor = false;
            // 
            // btnCalsariaCHARTMovie
            // 
            resources.ApplyResources(this.btnCalsariaCHARTMovie, "btnCalsariaCHARTMovie");
            this.btnCalsariaCHARTMovie.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaCHARTMovie.Name = "btnCalsariaCHARTMovie";
            this.btnCalsariaCHARTMovie.UseVisualStyleBackColor = false;
            this.btnCalsariaCHARTMovie.Click += new System.EventHandler(this.btnCalsariaCHARTMovie_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::TeldeVan.Properties.Resources.calsariaCHART_slider2;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btnCalsariaCHARTInstalled
            // 
            resources.ApplyResources(this.btnCalsariaCHARTInstalled, "btnCalsariaCHARTInstalled");
            this.btnCalsariaCHARTInstalled.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaCHARTInstalled.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_dynam_icon_32;
            this.btnCalsariaCHARTInstalled.Name = "btnCalsariaCHARTInstalled";
            this.btnCalsariaCHARTInstalled.UseVisualStyleBackColor = false;
            this.btnCalsariaCHARTInstalled.Click += new System.EventHandler(this.btnCalsariaCHARTInstalled_Click);
            // 
            // btnCalsariaCHARTStart
            // 
            resources.ApplyResources(this.btnCalsariaCHARTStart, "btnCalsariaCHARTStart");            
            this.btnCalsariaCHARTStart.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaCHARTStart.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_chart_icon_32;
            this.btnCalsariaCHARTStart.Name = "btnCalsariaCHARTStart";
            this.btnCalsariaCHARTStart.UseVisualStyleBackColor = false;
            this.btnCalsariaCHARTStart.Click += new System.EventHandler(this.btnCalsariaCHARTStart_Click);
            // 
            // btnCalsariaCHARTDownload
            // 
            resources.ApplyResources(this.btnCalsariaCHARTDownload, "btnCalsariaCHARTDownload");
            this.btnCalsariaCHARTDownload.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaCHARTDownload.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_dynam_icon_32;
            this.btnCalsariaCHARTDownload.Name = "btnCalsariaCHARTDownload";
            this.btnCalsariaCHARTDownload.UseVisualStyleBackColor = false;
            this.btnCalsariaCHARTDownload.Click += new System.EventHandler(this.btnCalsariaDYNAMDownload_Click);
            // 
            // btnCalsariaCHARTManual
            // 
            resources.ApplyResources(this.btnCalsariaCHARTManual, "btnCalsariaCHARTManual");
            this.btnCalsariaCHARTManual.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaCHARTManual.Name = "btnCalsariaCHARTManual";
            this.btnCalsariaCHARTManual.UseVisualStyleBackColor = false;
            this.btnCalsariaCHARTManual.Click += new System.EventHandler(this.btnCalsariaCHARTManual_Click);
            // 
            // btnCalsariaCHARTLicense
            // 
            resources.ApplyResources(this.btnCalsariaCHARTLicense, "btnCalsariaCHARTLicense");
            this.btnCalsariaCHARTLicense.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaCHARTLicense.BackgroundImage = global::TeldeVan.Properties.Resources.LicenseNotKnown;
            this.btnCalsariaCHARTLicense.Name = "btnCalsariaCHARTLicense";
            this.btnCalsariaCHARTLicense.UseVisualStyleBackColor = false;
            this.btnCalsariaCHARTLicense.Click += new System.EventHandler(this.btnCalsariaDYNAMLicense_Click);
            // 
            // btnCalsariaCHARTReleaseNotes
            // 
            resources.ApplyResources(this.btnCalsariaCHARTReleaseNotes, "btnCalsariaCHARTReleaseNotes");
            this.btnCalsariaCHARTReleaseNotes.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaCHARTReleaseNotes.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_dynam_icon_32;
            this.btnCalsariaCHARTReleaseNotes.Name = "btnCalsariaCHARTReleaseNotes";
            this.btnCalsariaCHARTReleaseNotes.UseVisualStyleBackColor = false;
            this.btnCalsariaCHARTReleaseNotes.Click += new System.EventHandler(this.btnDYNAMReleaseNotes_Click);
            // 
            // tabCalsariaDYNAM
            // 
            this.tabCalsariaDYNAM.Controls.Add(this.progressBarDownloadCalsariaDYNAM);
            this.tabCalsariaDYNAM.Controls.Add(this.btnPositionDYNAM);
            this.tabCalsariaDYNAM.Controls.Add(this.pictureBox2);
            this.tabCalsariaDYNAM.Controls.Add(this.btnCalsariaDYNAMStart);
            this.tabCalsariaDYNAM.Controls.Add(this.btnCalsariaDYNAMInstalled);
            this.tabCalsariaDYNAM.Controls.Add(this.btnCalsariaDYNAMDownload);
            this.tabCalsariaDYNAM.Controls.Add(this.btnCalsariaDYNAMLicense);
            this.tabCalsariaDYNAM.Controls.Add(this.btnCalsariaDYNAMManual);
            this.tabCalsariaDYNAM.Controls.Add(this.btnCalsariaDYNAMReleaseNotes);
            resources.ApplyResources(this.tabCalsariaDYNAM, "tabCalsariaDYNAM");
            this.tabCalsariaDYNAM.Name = "tabCalsariaDYNAM";
            this.tabCalsariaDYNAM.UseVisualStyleBackColor = true;
            this.tabCalsariaDYNAM.Click += new System.EventHandler(this.btnCalsariaDYNAM_Click);
            this.tabCalsariaDYNAM.Enter += new System.EventHandler(this.btnCalsariaDYNAM_Click);
            // 
            // progressBarDownloadCalsariaDYNAM
            // 
            resources.ApplyResources(this.progressBarDownloadCalsariaDYNAM, "progressBarDownloadCalsariaDYNAM");
            this.progressBarDownloadCalsariaDYNAM.Name = "progressBarDownloadCalsariaDYNAM";
            // 
            // btnPositionDYNAM
            // 
            this.btnPositionDYNAM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(110)))), ((int)(((byte)(184)))));
            this.btnPositionDYNAM.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnPositionDYNAM.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnPositionDYNAM, "btnPositionDYNAM");
            this.btnPositionDYNAM.Name = "btnPositionDYNAM";
            this.btnPositionDYNAM.UseVisualStyleBackColor = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::TeldeVan.Properties.Resources.calsariaDYNAM;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // btnCalsariaDYNAMStart
            // 
            resources.ApplyResources(this.btnCalsariaDYNAMStart, "btnCalsariaDYNAMStart");
            this.btnCalsariaDYNAMStart.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaDYNAMStart.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_dynam_icon_32;
            this.btnCalsariaDYNAMStart.Name = "btnCalsariaDYNAMStart";
            this.btnCalsariaDYNAMStart.UseVisualStyleBackColor = false;
            this.btnCalsariaDYNAMStart.Click += new System.EventHandler(this.btnCalsariaDYNAMStart_Click);
            // 
            // btnCalsariaDYNAMInstalled
            // 
            resources.ApplyResources(this.btnCalsariaDYNAMInstalled, "btnCalsariaDYNAMInstalled");
            this.btnCalsariaDYNAMInstalled.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaDYNAMInstalled.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_dynam_icon_32;
            this.btnCalsariaDYNAMInstalled.Name = "btnCalsariaDYNAMInstalled";
            this.btnCalsariaDYNAMInstalled.UseVisualStyleBackColor = false;
            this.btnCalsariaDYNAMInstalled.Click += new System.EventHandler(this.btnCalsariaDYNAMInstalled_Click);
            // 
            // btnCalsariaDYNAMDownload
            // 
            resources.ApplyResources(this.btnCalsariaDYNAMDownload, "btnCalsariaDYNAMDownload");
            this.btnCalsariaDYNAMDownload.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaDYNAMDownload.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_dynam_icon_32;
            this.btnCalsariaDYNAMDownload.Name = "btnCalsariaDYNAMDownload";
            this.btnCalsariaDYNAMDownload.UseVisualStyleBackColor = false;
            this.btnCalsariaDYNAMDownload.Click += new System.EventHandler(this.btnCalsariaDYNAMDownload_Click);
            // 
            // btnCalsariaDYNAMLicense
            // 
            resources.ApplyResources(this.btnCalsariaDYNAMLicense, "btnCalsariaDYNAMLicense");
            this.btnCalsariaDYNAMLicense.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaDYNAMLicense.BackgroundImage = global::TeldeVan.Properties.Resources.LicenseNotKnown;
            this.btnCalsariaDYNAMLicense.Name = "btnCalsariaDYNAMLicense";
            this.btnCalsariaDYNAMLicense.UseVisualStyleBackColor = false;
            this.btnCalsariaDYNAMLicense.Click += new System.EventHandler(this.btnCalsariaDYNAMLicense_Click);
            // 
            // btnCalsariaDYNAMManual
            // 
            resources.ApplyResources(this.btnCalsariaDYNAMManual, "btnCalsariaDYNAMManual");
            this.btnCalsariaDYNAMManual.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaDYNAMManual.Name = "btnCalsariaDYNAMManual";
            this.btnCalsariaDYNAMManual.UseVisualStyleBackColor = false;
            this.btnCalsariaDYNAMManual.Click += new System.EventHandler(this.btnCalsariaDYNAMManual_Click);
            // 
            // btnCalsariaDYNAMReleaseNotes
            // 
            resources.ApplyResources(this.btnCalsariaDYNAMReleaseNotes, "btnCalsariaDYNAMReleaseNotes");
            this.btnCalsariaDYNAMReleaseNotes.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaDYNAMReleaseNotes.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_dynam_icon_32;
            this.btnCalsariaDYNAMReleaseNotes.Name = "btnCalsariaDYNAMReleaseNotes";
            this.btnCalsariaDYNAMReleaseNotes.UseVisualStyleBackColor = false;
            this.btnCalsariaDYNAMReleaseNotes.Click += new System.EventHandler(this.btnDYNAMReleaseNotes_Click);
            // 
            // tabCalsariaINSERT
            // 
            this.tabCalsariaINSERT.Controls.Add(this.progressBarDownloadCalsariaINSERT);
            this.tabCalsariaINSERT.Controls.Add(this.btnPositionINSERT);
            this.tabCalsariaINSERT.Controls.Add(this.pictureBox4);
            this.tabCalsariaINSERT.Controls.Add(this.btnCalsariaINSERTInstalled);
            this.tabCalsariaINSERT.Controls.Add(this.btnCalsariaINSERTLicense);
            this.tabCalsariaINSERT.Controls.Add(this.btnCalsariaINSERTStart);
            this.tabCalsariaINSERT.Controls.Add(this.btnCalsariaINSERTReleaseNotes);
            this.tabCalsariaINSERT.Controls.Add(this.btnCalsariaINSERTManual);
            this.tabCalsariaINSERT.Controls.Add(this.btnCalsariaINSERTDownload);
            resources.ApplyResources(this.tabCalsariaINSERT, "tabCalsariaINSERT");
            this.tabCalsariaINSERT.Name = "tabCalsariaINSERT";
            this.tabCalsariaINSERT.UseVisualStyleBackColor = true;
            this.tabCalsariaINSERT.Click += new System.EventHandler(this.btnCalsariaINSERT_Click);
            this.tabCalsariaINSERT.Enter += new System.EventHandler(this.btnCalsariaINSERT_Click);
            // 
            // progressBarDownloadCalsariaINSERT
            // 
            resources.ApplyResources(this.progressBarDownloadCalsariaINSERT, "progressBarDownloadCalsariaINSERT");
            this.progressBarDownloadCalsariaINSERT.Name = "progressBarDownloadCalsariaINSERT";
            // 
            // btnPositionINSERT
            // 
            this.btnPositionINSERT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(125)))), ((int)(((byte)(0)))));
            this.btnPositionINSERT.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnPositionINSERT.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnPositionINSERT, "btnPositionINSERT");
            this.btnPositionINSERT.Name = "btnPositionINSERT";
            this.btnPositionINSERT.UseVisualStyleBackColor = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::TeldeVan.Properties.Resources.csm_wynsert;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // btnCalsariaINSERTInstalled
            // 
            resources.ApplyResources(this.btnCalsariaINSERTInstalled, "btnCalsariaINSERTInstalled");
            this.btnCalsariaINSERTInstalled.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaINSERTInstalled.BackgroundImage = global::TeldeVan.Properties.Resources.Wynser_4;
            this.btnCalsariaINSERTInstalled.Name = "btnCalsariaINSERTInstalled";
            this.btnCalsariaINSERTInstalled.UseVisualStyleBackColor = false;
            this.btnCalsariaINSERTInstalled.Click += new System.EventHandler(this.btnCalsariaINSERTInstalled_Click);
            // 
            // btnCalsariaINSERTLicense
            // 
            resources.ApplyResources(this.btnCalsariaINSERTLicense, "btnCalsariaINSERTLicense");
            this.btnCalsariaINSERTLicense.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaINSERTLicense.BackgroundImage = global::TeldeVan.Properties.Resources.LicenseNotKnown;
            this.btnCalsariaINSERTLicense.Name = "btnCalsariaINSERTLicense";
            this.btnCalsariaINSERTLicense.UseVisualStyleBackColor = false;
            this.btnCalsariaINSERTLicense.Click += new System.EventHandler(this.btnCalsariaINSERTLicense_Click);
            // 
            // btnCalsariaINSERTStart
            // 
            resources.ApplyResources(this.btnCalsariaINSERTStart, "btnCalsariaINSERTStart");
            this.btnCalsariaINSERTStart.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaINSERTStart.BackgroundImage = global::TeldeVan.Properties.Resources.Wynser_4;
            this.btnCalsariaINSERTStart.Name = "btnCalsariaINSERTStart";
            this.btnCalsariaINSERTStart.UseVisualStyleBackColor = false;
            this.btnCalsariaINSERTStart.Click += new System.EventHandler(this.btnCalsariaINSERTStart_Click);
            // 
            // btnCalsariaINSERTReleaseNotes
            // 
            resources.ApplyResources(this.btnCalsariaINSERTReleaseNotes, "btnCalsariaINSERTReleaseNotes");
            this.btnCalsariaINSERTReleaseNotes.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaINSERTReleaseNotes.BackgroundImage = global::TeldeVan.Properties.Resources.Wynser_4;
            this.btnCalsariaINSERTReleaseNotes.Name = "btnCalsariaINSERTReleaseNotes";
            this.btnCalsariaINSERTReleaseNotes.UseVisualStyleBackColor = false;
            this.btnCalsariaINSERTReleaseNotes.Click += new System.EventHandler(this.btnCalsariaINSERTReleaseNotes_Click);
            // 
            // btnCalsariaINSERTManual
            // 
            resources.ApplyResources(this.btnCalsariaINSERTManual, "btnCalsariaINSERTManual");
            this.btnCalsariaINSERTManual.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaINSERTManual.Name = "btnCalsariaINSERTManual";
            this.btnCalsariaINSERTManual.UseVisualStyleBackColor = false;
            this.btnCalsariaINSERTManual.Click += new System.EventHandler(this.btnCalsariaINSERTManual_Click);
            // 
            // btnCalsariaINSERTDownload
            // 
            resources.ApplyResources(this.btnCalsariaINSERTDownload, "btnCalsariaINSERTDownload");
            this.btnCalsariaINSERTDownload.BackColor = System.Drawing.SystemColors.Control;
            this.btnCalsariaINSERTDownload.BackgroundImage = global::TeldeVan.Properties.Resources.Wynser_4;
            this.btnCalsariaINSERTDownload.Name = "btnCalsariaINSERTDownload";
            this.btnCalsariaINSERTDownload.UseVisualStyleBackColor = false;
            this.btnCalsariaINSERTDownload.Click += new System.EventHandler(this.btnCalsariaINSERTDownload_Click);
            // 
            // tabToolsSDK
            // 
            this.tabToolsSDK.Controls.Add(this.btnFirmwareReleaseNotes);
            this.tabToolsSDK.Controls.Add(this.btnBradaLorReleaseNotes);
            this.tabToolsSDK.Controls.Add(this.btnGarbeLioReleaseNotes);
            this.tabToolsSDK.Controls.Add(this.progressBarDownloadLabEXCELClino);
            this.tabToolsSDK.Controls.Add(this.progressBarDownloadFirmwareLoader);
            this.tabToolsSDK.Controls.Add(this.lblLegacySoftware);
            this.tabToolsSDK.Controls.Add(this.progressBarDownloadZEROTRONIC);
            this.tabToolsSDK.Controls.Add(this.panel2);
            this.tabToolsSDK.Controls.Add(this.panel1);
            this.tabToolsSDK.Controls.Add(this.lblSoftwareAvailableForDownload);
            this.tabToolsSDK.Controls.Add(this.lblInstalledSoftware);
            this.tabToolsSDK.Controls.Add(this.progressBarDownloadLEDCorssConfig);
            this.tabToolsSDK.Controls.Add(this.progressBarDownloadConfigurator);
            this.tabToolsSDK.Controls.Add(this.btnPositionSDK);
            this.tabToolsSDK.Controls.Add(this.btnBradaLorManual);
            this.tabToolsSDK.Controls.Add(this.btnGarbeLioManual);
            this.tabToolsSDK.Controls.Add(this.btnFirmwareInstallation);
            this.tabToolsSDK.Controls.Add(this.cmdGarbeLio);
            this.tabToolsSDK.Controls.Add(this.btnBradaLor);
            this.tabToolsSDK.Controls.Add(this.btnSDK);
            this.tabToolsSDK.Controls.Add(this.btnLEDCrossConfigInstallation);
            this.tabToolsSDK.Controls.Add(this.btnZEROTRONICInstallation);
            this.tabToolsSDK.Controls.Add(this.btnZEROMATICInstallation);
            this.tabToolsSDK.Controls.Add(this.btnLabEXCELClinoInstallation);
            resources.ApplyResources(this.tabToolsSDK, "tabToolsSDK");
            this.tabToolsSDK.Name = "tabToolsSDK";
            this.tabToolsSDK.UseVisualStyleBackColor = true;
            this.tabToolsSDK.Click += new System.EventHandler(this.btnSDKandTools_Click);
            this.tabToolsSDK.Enter += new System.EventHandler(this.btnSDKandTools_Click);
            // 
            // btnFirmwareReleaseNotes
            // 
            this.btnFirmwareReleaseNotes.BackColor = System.Drawing.SystemColors.Control;
            this.btnFirmwareReleaseNotes.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_explorer_32;
            resources.ApplyResources(this.btnFirmwareReleaseNotes, "btnFirmwareReleaseNotes");
            this.btnFirmwareReleaseNotes.Name = "btnFirmwareReleaseNotes";
            this.btnFirmwareReleaseNotes.UseVisualStyleBackColor = false;
            this.btnFirmwareReleaseNotes.Click += new System.EventHandler(this.btnFirmwareReleaseNotes_Click);
            // 
            // btnBradaLorReleaseNotes
            // 
            this.btnBradaLorReleaseNotes.BackColor = System.Drawing.SystemColors.Control;
            this.btnBradaLorReleaseNotes.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_license_32;
            resources.ApplyResources(this.btnBradaLorReleaseNotes, "btnBradaLorReleaseNotes");
            this.btnBradaLorReleaseNotes.Name = "btnBradaLorReleaseNotes";
            this.btnBradaLorReleaseNotes.UseVisualStyleBackColor = false;
            this.btnBradaLorReleaseNotes.Click += new System.EventHandler(this.btnBradaLorReleaseNotes_Click);
            // 
            // btnGarbeLioReleaseNotes
            // 
            this.btnGarbeLioReleaseNotes.BackColor = System.Drawing.SystemColors.Control;
            this.btnGarbeLioReleaseNotes.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_explorer_32;
            resources.ApplyResources(this.btnGarbeLioReleaseNotes, "btnGarbeLioReleaseNotes");
            this.btnGarbeLioReleaseNotes.Name = "btnGarbeLioReleaseNotes";
            this.btnGarbeLioReleaseNotes.UseVisualStyleBackColor = false;
            this.btnGarbeLioReleaseNotes.Click += new System.EventHandler(this.btnGarbeLioReleaseNotes_Click);
            // 
            // progressBarDownloadLabEXCELClino
            // 
            resources.ApplyResources(this.progressBarDownloadLabEXCELClino, "progressBarDownloadLabEXCELClino");
            this.progressBarDownloadLabEXCELClino.Name = "progressBarDownloadLabEXCELClino";
            // 
            // progressBarDownloadFirmwareLoader
            // 
            resources.ApplyResources(this.progressBarDownloadFirmwareLoader, "progressBarDownloadFirmwareLoader");
            this.progressBarDownloadFirmwareLoader.Name = "progressBarDownloadFirmwareLoader";
            // 
            // lblLegacySoftware
            // 
            resources.ApplyResources(this.lblLegacySoftware, "lblLegacySoftware");
            this.lblLegacySoftware.Name = "lblLegacySoftware";
            // 
            // progressBarDownloadZEROTRONIC
            // 
            resources.ApplyResources(this.progressBarDownloadZEROTRONIC, "progressBarDownloadZEROTRONIC");
            this.progressBarDownloadZEROTRONIC.Name = "progressBarDownloadZEROTRONIC";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblSoftwareAvailableForDownload
            // 
            resources.ApplyResources(this.lblSoftwareAvailableForDownload, "lblSoftwareAvailableForDownload");
            this.lblSoftwareAvailableForDownload.Name = "lblSoftwareAvailableForDownload";
            // 
            // lblInstalledSoftware
            // 
            resources.ApplyResources(this.lblInstalledSoftware, "lblInstalledSoftware");
            this.lblInstalledSoftware.Name = "lblInstalledSoftware";
            // 
            // progressBarDownloadLEDCorssConfig
            // 
            resources.ApplyResources(this.progressBarDownloadLEDCorssConfig, "progressBarDownloadLEDCorssConfig");
            this.progressBarDownloadLEDCorssConfig.Name = "progressBarDownloadLEDCorssConfig";
            // 
            // progressBarDownloadConfigurator
            // 
            resources.ApplyResources(this.progressBarDownloadConfigurator, "progressBarDownloadConfigurator");
            this.progressBarDownloadConfigurator.Name = "progressBarDownloadConfigurator";
            // 
            // btnPositionSDK
            // 
            this.btnPositionSDK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(150)))), ((int)(((byte)(64)))));
            this.btnPositionSDK.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnPositionSDK.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnPositionSDK, "btnPositionSDK");
            this.btnPositionSDK.Name = "btnPositionSDK";
            this.btnPositionSDK.UseVisualStyleBackColor = false;
            // 
            // btnBradaLorManual
            // 
            this.btnBradaLorManual.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnBradaLorManual, "btnBradaLorManual");
            this.btnBradaLorManual.Name = "btnBradaLorManual";
            this.btnBradaLorManual.UseVisualStyleBackColor = false;
            this.btnBradaLorManual.Click += new System.EventHandler(this.btnBradaLorManual_Click);
            // 
            // btnGarbeLioManual
            // 
            this.btnGarbeLioManual.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnGarbeLioManual, "btnGarbeLioManual");
            this.btnGarbeLioManual.Name = "btnGarbeLioManual";
            this.btnGarbeLioManual.UseVisualStyleBackColor = false;
            this.btnGarbeLioManual.Click += new System.EventHandler(this.btnGarbeLioManual_Click);
            // 
            // btnFirmwareInstallation
            // 
            this.btnFirmwareInstallation.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnFirmwareInstallation, "btnFirmwareInstallation");
            this.btnFirmwareInstallation.Name = "btnFirmwareInstallation";
            this.btnFirmwareInstallation.UseVisualStyleBackColor = false;
            this.btnFirmwareInstallation.Click += new System.EventHandler(this.firmwareInstallation_Click);
            // 
            // cmdGarbeLio
            // 
            this.cmdGarbeLio.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_explorer_32;
            resources.ApplyResources(this.cmdGarbeLio, "cmdGarbeLio");
            this.cmdGarbeLio.Name = "cmdGarbeLio";
            this.cmdGarbeLio.UseVisualStyleBackColor = true;
            this.cmdGarbeLio.Click += new System.EventHandler(this.cmdGarbeLio_Click);
            // 
            // btnBradaLor
            // 
            this.btnBradaLor.BackgroundImage = global::TeldeVan.Properties.Resources.calsaria_license_32;
            resources.ApplyResources(this.btnBradaLor, "btnBradaLor");
            this.btnBradaLor.Name = "btnBradaLor";
            this.btnBradaLor.UseVisualStyleBackColor = true;
            this.btnBradaLor.Click += new System.EventHandler(this.btnBradaLor_Click);
            // 
            // btnSDK
            // 
            this.btnSDK.BackColor = System.Drawing.SystemColors.Control;
            this.btnSDK.BackgroundImage = global::TeldeVan.Properties.Resources.calsariaSDK;
            resources.ApplyResources(this.btnSDK, "btnSDK");
            this.btnSDK.Name = "btnSDK";
            this.btnSDK.UseVisualStyleBackColor = false;
            this.btnSDK.Click += new System.EventHandler(this.btnSDK_Click);
            // 
            // btnLEDCrossConfigInstallation
            // 
            this.btnLEDCrossConfigInstallation.BackColor = System.Drawing.SystemColors.Control;
            this.btnLEDCrossConfigInstallation.BackgroundImage = global::TeldeVan.Properties.Resources.LEDCross;
            resources.ApplyResources(this.btnLEDCrossConfigInstallation, "btnLEDCrossConfigInstallation");
            this.btnLEDCrossConfigInstallation.Name = "btnLEDCrossConfigInstallation";
            this.btnLEDCrossConfigInstallation.UseVisualStyleBackColor = false;
            this.btnLEDCrossConfigInstallation.Click += new System.EventHandler(this.btnLEDCrossConfigInstallation_Click);
            // 
            // btnZEROTRONICInstallation
            // 
            this.btnZEROTRONICInstallation.BackColor = System.Drawing.SystemColors.Control;
            this.btnZEROTRONICInstallation.BackgroundImage = global::TeldeVan.Properties.Resources.Zerotronic;
            resources.ApplyResources(this.btnZEROTRONICInstallation, "btnZEROTRONICInstallation");
            this.btnZEROTRONICInstallation.Name = "btnZEROTRONICInstallation";
            this.btnZEROTRONICInstallation.UseVisualStyleBackColor = false;
            this.btnZEROTRONICInstallation.Click += new System.EventHandler(this.ZEROTRONICInstallation_Click);
            // 
            // btnZEROMATICInstallation
            // 
            this.btnZEROMATICInstallation.BackColor = System.Drawing.SystemColors.Control;
            this.btnZEROMATICInstallation.BackgroundImage = global::TeldeVan.Properties.Resources.Zeromatic_48_48_256;
            resources.ApplyResources(this.btnZEROMATICInstallation, "btnZEROMATICInstallation");
            this.btnZEROMATICInstallation.Name = "btnZEROMATICInstallation";
            this.btnZEROMATICInstallation.UseVisualStyleBackColor = false;
            this.btnZEROMATICInstallation.Click += new System.EventHandler(this.ZEROMATICInstallation_Click);
            // 
            // btnLabEXCELClinoInstallation
            // 
            this.btnLabEXCELClinoInstallation.BackColor = System.Drawing.SystemColors.Control;
            this.btnLabEXCELClinoInstallation.BackgroundImage = global::TeldeVan.Properties.Resources.LabExcel_Clino;
            resources.ApplyResources(this.btnLabEXCELClinoInstallation, "btnLabEXCELClinoInstallation");
            this.btnLabEXCELClinoInstallation.Name = "btnLabEXCELClinoInstallation";
            this.btnLabEXCELClinoInstallation.UseVisualStyleBackColor = false;
            this.btnLabEXCELClinoInstallation.Click += new System.EventHandler(this.btnLabEXCELClinoInstallation_Click);
            // 
            // btnCalsaria
            // 
            this.btnCalsaria.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(110)))), ((int)(((byte)(184)))));
            resources.ApplyResources(this.btnCalsaria, "btnCalsaria");
            this.btnCalsaria.ForeColor = System.Drawing.Color.White;
            this.btnCalsaria.Name = "btnCalsaria";
            this.btnCalsaria.UseVisualStyleBackColor = false;
            this.btnCalsaria.Click += new System.EventHandler(this.btnCalsaria_Click);
            // 
            // btnLanguage
            // 
            this.btnLanguage.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnLanguage, "btnLanguage");
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.UseVisualStyleBackColor = true;
            this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
            // 
            // lblNewVersion
            // 
            resources.ApplyResources(this.lblNewVersion, "lblNewVersion");
            this.lblNewVersion.BackColor = System.Drawing.Color.Yellow;
            this.lblNewVersion.Name = "lblNewVersion";
            // 
            // lblDownloadTeldeVan
            // 
            resources.ApplyResources(this.lblDownloadTeldeVan, "lblDownloadTeldeVan");
            this.lblDownloadTeldeVan.BackColor = System.Drawing.Color.Silver;
            this.lblDownloadTeldeVan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblDownloadTeldeVan.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblDownloadTeldeVan.Name = "lblDownloadTeldeVan";
            this.lblDownloadTeldeVan.Click += new System.EventHandler(this.lblDownloadTeldeVan_Click);
            // 
            // progressDownload
            // 
            resources.ApplyResources(this.progressDownload, "progressDownload");
            this.progressDownload.Name = "progressDownload";
            // 
            // btnCancelDownload
            // 
            resources.ApplyResources(this.btnCancelDownload, "btnCancelDownload");
            this.btnCancelDownload.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancelDownload.BackgroundImage = global::TeldeVan.Properties.Resources.img_cancel_32;
            this.btnCancelDownload.Name = "btnCancelDownload";
            this.btnCancelDownload.UseVisualStyleBackColor = false;
            this.btnCancelDownload.Click += new System.EventHandler(this.btnCancelDownload_Click);
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Silver;
            this.pictureBox6.BackgroundImage = global::TeldeVan.Properties.Resources.swiss_quality_07;
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // 
            // pBCalsaria
            // 
            resources.ApplyResources(this.pBCalsaria, "pBCalsaria");
            this.pBCalsaria.Image = global::TeldeVan.Properties.Resources.Calsaria_Banner;
            this.pBCalsaria.Name = "pBCalsaria";
            this.pBCalsaria.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Yellow;
            this.panel3.Controls.Add(this.teldeVan3Link);
            this.panel3.Controls.Add(this.label1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // teldeVan3Link
            // 
            resources.ApplyResources(this.teldeVan3Link, "teldeVan3Link");
            this.teldeVan3Link.Name = "teldeVan3Link";
            this.teldeVan3Link.TabStop = true;
            this.teldeVan3Link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.teldeVan3Link_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // formTeldeVan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.btnCancelDownload);
            this.Controls.Add(this.progressDownload);
            this.Controls.Add(this.lblDownloadTeldeVan);
            this.Controls.Add(this.lblNewVersion);
            this.Controls.Add(this.btnSWTools);
            this.Controls.Add(this.btnCalsaria);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnTeldeVan);
            this.Controls.Add(this.btnGeometry);
            this.Controls.Add(this.btnMonitoring);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.pBCalsaria);
            this.Controls.Add(this.btnInterface);
            this.Controls.Add(this.btnLanguage);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "formTeldeVan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.tabControl.ResumeLayout(false);
            this.tabCalsaria.ResumeLayout(false);
            this.tabCalsariaELEMENTS.ResumeLayout(false);
            this.tabCalsariaPROFESSIONAL.ResumeLayout(false);
            this.tabCalsariaSPEC.ResumeLayout(false);
            this.tabCalsariaPLOT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.tabCalsariaCHART.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabCalsariaDYNAM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabCalsariaINSERT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tabToolsSDK.ResumeLayout(false);
            this.tabToolsSDK.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBCalsaria)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
