// Stands in for the vendor's setup programs, which can't be had: it installs nothing and only
// tells the user which download it came from.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

static class Setup
{
	[STAThread]
	static void Main()
	{
		string name = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
		MessageBox.Show(name + ": stand-in for the vendor's setup program. Nothing was installed.", name);
	}
}
