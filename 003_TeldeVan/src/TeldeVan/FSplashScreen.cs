using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Drawing2D;
using Timer = System.Windows.Forms.Timer;
namespace TeldeVan
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    public class FSplashScreen : Form
    {
        private delegate void CloseDelegate();

        private static FSplashScreen frmSplashScreen;
        public static Thread trd;

        private System.ComponentModel.IContainer components;
        private PictureBox picCalsariaSpec;
        private Label lblProductNameVersion;

        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        public static FSplashScreen SplashScreen
        {
            get { return frmSplashScreen; }
        }

        public FSplashScreen()
        {
            InitializeComponent(); 
        }

        public static void ShowSplashScreen()
        {
            if (frmSplashScreen != null)
                return;

            trd = new Thread(new ThreadStart(ShowForm));
            trd.IsBackground = true;
            trd.SetApartmentState(ApartmentState.STA);
            trd.Start();

            // Waits for the window handle too, so that CloseForm can always reach the window.
            while (frmSplashScreen == null || !frmSplashScreen.IsHandleCreated)
                Application.DoEvents();
        }

        static void ShowForm()
        {
            frmSplashScreen = new FSplashScreen();
            Application.Run(frmSplashScreen);
        }

        public static void CloseForm()
        {
            if (!frmSplashScreen.IsHandleCreated)
                return;
            frmSplashScreen.Invoke(new CloseDelegate(CloseFormInternal));
        }

        private static void CloseFormInternal()
        {
            frmSplashScreen.Close();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (LinearGradientBrush linear = new LinearGradientBrush(e.ClipRectangle, Color.DarkGray, Color.White, LinearGradientMode.Vertical))
            using (Pen pen = new Pen(Brushes.Gray, 3f))
            {
                linear.SetSigmaBellShape(0.3f, 0.7f);
                e.Graphics.FillRectangle(linear, 0, 0, this.Width, this.Height);
                e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            }
        }

        private void FSplashScreen_Load(object sender, EventArgs e)
        {
            lblProductNameVersion.Text = Application.ProductName + " V" + Application.ProductVersion.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picCalsariaSpec = new PictureBox();
            this.lblProductNameVersion = new Label();
            ((System.ComponentModel.ISupportInitialize)this.picCalsariaSpec).BeginInit();
            this.SuspendLayout();
            // 
            // picCalsariaSpec
            // 
            this.picCalsariaSpec.BackColor = Color.Transparent;
            this.picCalsariaSpec.BackgroundImage = TeldeVan.Properties.Resources.teldeVan;
            this.picCalsariaSpec.BackgroundImageLayout = ImageLayout.Zoom;
            this.picCalsariaSpec.Location = new Point(25, 25);
            this.picCalsariaSpec.Name = "picCalsariaSpec";
            this.picCalsariaSpec.Size = new Size(487, 365);
            this.picCalsariaSpec.TabIndex = 0;
            this.picCalsariaSpec.TabStop = false;
            // 
            // lblProductNameVersion
            // 
            this.lblProductNameVersion.BackColor = Color.Transparent;
            this.lblProductNameVersion.BorderStyle = BorderStyle.FixedSingle;
            this.lblProductNameVersion.Font = new Font("Arial Black", 20.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblProductNameVersion.ForeColor = Color.Black;
            this.lblProductNameVersion.Location = new Point(25, 399);
            this.lblProductNameVersion.Name = "lblProductNameVersion";
            this.lblProductNameVersion.Size = new Size(487, 42);
            this.lblProductNameVersion.TabIndex = 1;
            this.lblProductNameVersion.Text = "CalsariaSPEC V1.0.0.0";
            this.lblProductNameVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // FSplashScreen
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(540, 451);
            this.Controls.Add(this.lblProductNameVersion);
            this.Controls.Add(this.picCalsariaSpec);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FSplashScreen";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FSplashScreen";
            this.TopMost = true;
            this.Load += new EventHandler(this.FSplashScreen_Load);
            ((System.ComponentModel.ISupportInitialize)this.picCalsariaSpec).EndInit();
            this.ResumeLayout(false);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("TeldeVan.FSplashScreen", typeof(FSplashScreen).Assembly);
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

    }
}
