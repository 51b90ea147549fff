// Stand-in for the maker's about box (calsariaABOUTWpf), which can't be had: the calling
// program's product, version and company, and a trace checkbox.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace calsariaABOUTWpf
{
    public partial class UCalsariaABOUT : UserControl
    {
        /// <summary>Raised when the trace checkbox changes.</summary>
        public event EventHandler TraceEnabledChanged;

        public UCalsariaABOUT()
        {
            InitializeComponent();
            Assembly program = Assembly.GetEntryAssembly();
            if (program != null)
            {
                FileVersionInfo fv = FileVersionInfo.GetVersionInfo(program.Location);
                lblProduct.Content = fv.ProductName;
                lblVersion.Content = "Version " + fv.FileVersion;
                lblCompany.Content = fv.CompanyName;
            }
        }

        public bool TraceEnabled
        {
            get { return chkTrace.IsChecked == true; }
            set { chkTrace.IsChecked = value; }
        }

        private void ChkTrace_Changed(object sender, RoutedEventArgs e)
        {
            TraceEnabledChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
