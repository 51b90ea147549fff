/*
 * Drives the TeldeVan hub form against the local stub site: each test builds a formTeldeVan, finds
 * controls by name, clicks them or invokes their handlers, and waits with Until for background
 * results. xUnit shares one SiteFixture across the class, and each test's constructor points the
 * settings at it again. Tests that change settings, environment variables, registry keys or temp
 * folders undo the change in finally, and Dispose closes any hub forms still open.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldeVan;
using Xunit;
using static Program.Tests.TeldeVan.SiteFixture;
using Settings = TeldeVan.Properties.Settings;

namespace Program.Tests.TeldeVan
{
	using Translations = global::TeldeVan.Translations;

	public class TeldeVanTests : IClassFixture<SiteFixture>, IDisposable
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		readonly SiteFixture _site;

		/// <summary>
		/// Runs for every test, since earlier tests may have saved or reset the settings.
		/// </summary>
		public TeldeVanTests(SiteFixture site) { _site = site; _site.PointSettings(); }

		public void Dispose()
		{
			// Copied to an array because Close removes forms from OpenForms.
			foreach (formTeldeVan form in Application.OpenForms.OfType<formTeldeVan>().ToArray()) Close(form);
		}

		[Fact]
		public void GroupButtonSelectsItsTabAndIsRememberedAcrossRestart()
		{
			var form = new formTeldeVan();
			Find<Button>(form, "btnGeometry").PerformClick();
			Assert.Equal("tabCalsariaSPEC", Find<TabControl>(form, "tabControl").SelectedTab.Name);
			Close(form);

			// Closing saved the group, so a fresh Settings reads 12, and the next form opens on
			// the same tab.
			Assert.Equal(12, new Settings().LastGroup);
			form = new formTeldeVan();
			Assert.Equal("tabCalsariaSPEC", Find<TabControl>(form, "tabControl").SelectedTab.Name);
		}

		[Fact]
		public void LatestVersionsAndSelfUpdateNoticeComeFromTheVersionPages()
		{
			var form = new formTeldeVan();
			var spec = Find<Button>(form, "btnCalsariaSPECDownload");
			// The version appears after a line break once the background fetch ends, so the test
			// waits for "\n".
			Until(() => spec.Text.Contains("\n"));
			Assert.EndsWith("\r\n3.2.1.0", spec.Text);
			Assert.EndsWith("\r\n2.4.0", Find<Button>(form, "btnCalsariaDYNAMDownload").Text);
			Assert.EndsWith("\r\n2.2.0.5", Find<Button>(form, "btnFirmwareInstallation").Text);
			Assert.EndsWith("\r\n2.30.1", Find<Button>(form, "btnZEROMATICInstallation").Text);

			var notice = Find<Label>(form, "lblNewVersion");
			// Both the new-version notice and the download label are shown.
			Assert.True(notice.Visible && Find<Label>(form, "lblDownloadTeldeVan").Visible);
			Assert.Equal("New version: 1.1.0 available!", notice.Text);
		}

		[Fact]
		public void DynamWildcardPathInAMissingFolderLeavesItsVersionEmptyAndTheOthersAreRead()
		{
			object link = Settings.Default["DynamII"];
			// A wildcard path in a random, nonexistent folder gives the DYNAM button no version,
			// while PLOT's is still read.
			Settings.Default["DynamII"] = Path.Combine(Path.GetTempPath(), "teldevan-none-" + Guid.NewGuid().ToString("N"), "DYNAM II - *.*.*.exe");
			try
			{
				var form = new formTeldeVan();
				var plot = Find<Button>(form, "btnCalsariaPLOTDownload");
				Until(() => plot.Text.Contains("\n"));
				Assert.EndsWith("\r\n1.5.2", plot.Text);
				Assert.EndsWith("\r\n", Find<Button>(form, "btnCalsariaDYNAMDownload").Text);
			}
			finally
			{
				Settings.Default["DynamII"] = link;
			}
		}

		[Fact]
		public void SplashScreenClosedAtOnceAfterShowingGoesAway()
		{
			// As at a fresh start of the hub: no splash screen yet.
			typeof(FSplashScreen).GetField("frmSplashScreen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			// The splash runs on its own thread trd; a Join that returns true within 10 s shows
			// that closing right after showing ends it.
			FSplashScreen.ShowSplashScreen();
			FSplashScreen.CloseForm();
			Assert.True(FSplashScreen.trd.Join(10000));
		}

		[Fact]
		public void ProductDownloadIsRefusedAfterTheCutOffButTheHubsOwnSetupIsUnzipped()
		{
			// Redirecting USERPROFILE makes downloads land under a fresh temp folder that is
			// deleted afterwards.
			string home = Path.Combine(Path.GetTempPath(), "teldevan-home-" + Guid.NewGuid().ToString("N"));
			string old = Environment.GetEnvironmentVariable("USERPROFILE");
			Environment.SetEnvironmentVariable("USERPROFILE", home);
			try
			{
				var form = new formTeldeVan();
				string folder = Path.Combine(home, "Downloads", "CALSARIA", "TeldeVan");
				// done is always true, so only boxes raised during the click are caught: one
				// "Attention" box and no folder.
				string[] shown = ClosingMessageBoxes(() => Find<Button>(form, "btnCalsariaSPECDownload").PerformClick(), () => true);
				Assert.Equal(new[] { "Attention" }, shown);
				Assert.False(Directory.Exists(folder));

				var label = Find<Label>(form, "lblDownloadTeldeVan");
				// Label has no PerformClick, so the protected OnClick is invoked by reflection;
				// the wait ends when the tab control is enabled again and the cancel button is
				// hidden.
				shown = ClosingMessageBoxes(() => typeof(Control).GetMethod("OnClick", Private).Invoke(label, new object[] { EventArgs.Empty }),
					() => Find<TabControl>(form, "tabControl").Enabled && !Find<Button>(form, "btnCancelDownload").Visible);
				Assert.Equal(new[] { "TeldeVan" }, shown);
				Assert.True(File.Exists(Path.Combine(folder, "Setup_TeldeVan.exe")));
			}
			finally
			{
				Environment.SetEnvironmentVariable("USERPROFILE", old);
				if (Directory.Exists(home)) Directory.Delete(home, true);
			}
		}

		[Fact]
		public void InstalledProductShowsItsVersionAndEndsWithoutValidLicence()
		{
			// The trailing "/" lets file names be appended by plain concatenation.
			string folder = Path.Combine(Path.GetTempPath(), "teldevan-insert-" + Guid.NewGuid().ToString("N")) + "/";
			// An installed product brings the dongle and CopyMinder runtimes (here their refusing stand-ins).
			string libraries = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libraries");
			Directory.CreateDirectory(folder + "License/x64");
			File.Copy(Path.Combine(libraries, "dpwin64.dll"), folder + "License/x64/dpwin64.dll");
			File.Copy(Path.Combine(libraries, "CopyMinderCalsariaInsert", "cm64.dll"), folder + "License/x64/cm.dll");
			// The assembly copied as the program gives the version shown as 1.0.0.0.
			File.Copy(typeof(formTeldeVan).Assembly.Location, folder + "calsariaINSERT.exe");
			const string key = @"Software\Microsoft\Windows\CurrentVersion\App Paths\calsariaINSERT.exe";
			// The App Paths "Path" value tells the hub where the product is installed.
			using (var k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue("Path", folder);
			try
			{
				var form = new formTeldeVan();
				Assert.EndsWith("\r\n1.0.0.0", Find<Button>(form, "btnCalsariaINSERTInstalled").Text);
				Find<Button>(form, "btnInterface").PerformClick();
				var licence = Find<Button>(form, "btnCalsariaINSERTLicense");
				var toolTip = (ToolTip)typeof(formTeldeVan).GetField("toolTip", Private).GetValue(form);
				// Waits until the licence check leaves its checking text.
				Until(() => licence.Text != Translations.sLicenseChecking);
				Assert.Equal(Translations.sLicenseNotValid, licence.Text);
				Assert.Equal(Translations.sNoValidLicense, toolTip.GetToolTip(licence));
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(key);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void InstalledProductStartsInItsFolderAndTheHubCloses()
		{
			string folder = Path.Combine(Path.GetTempPath(), "teldevan-start-" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(folder);
			// The installed program is a script that writes down the folder it runs in.
			File.WriteAllText(folder + "calsariaINSERT.exe", "#!/bin/sh\npwd > '" + folder + "cwd.txt'\n");
			Process.Start("chmod", "+x " + folder + "calsariaINSERT.exe").WaitForExit();
			const string key = @"Software\Microsoft\Windows\CurrentVersion\App Paths\calsariaINSERT.exe";
			using (var k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue("Path", folder);
			try
			{
				var form = new formTeldeVan();
				var start = Find<Button>(form, "btnCalsariaINSERTStart");
				string[] shown = ClosingMessageBoxes(() => typeof(Control).GetMethod("OnClick", Private).Invoke(start, new object[] { EventArgs.Empty }),
					() => File.Exists(folder + "cwd.txt"));
				Assert.Empty(shown);
				// pwd prints without a trailing slash, so the folder is compared trimmed.
				Assert.Equal(folder.TrimEnd('/'), File.ReadAllText(folder + "cwd.txt").Trim());
				// Starting the product disposes the hub form.
				Assert.True(form.IsDisposed);
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(key);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void LanguageButtonSavesTheCultureAndTheNextStartIsGerman()
		{
			// Switching language changes the thread cultures, so both are saved and restored.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
			try
			{
				var form = new formTeldeVan();
				// Application.Restart cannot restart a test host; the culture is saved before it.
				try { Find<Button>(form, "btnLanguage").PerformClick(); } catch (NotSupportedException) { }
				Close(form);
				Assert.Equal("de", new Settings().Culture);

				form = new formTeldeVan();
				// In German the button offers "En" to switch back.
				Assert.Equal("En", Find<Button>(form, "btnLanguage").Text);
				Assert.Equal("Fehler", Translations.sError);
				Assert.Equal("Bereits installierte Software", Find<Label>(form, "lblInstalledSoftware").Text);
			}
			finally
			{
				// An empty culture is saved so later tests start in the default language.
				Settings.Default.Culture = "";
				Settings.Default.Save();
				Thread.CurrentThread.CurrentCulture = culture;
				Thread.CurrentThread.CurrentUICulture = uiCulture;
			}
		}

		[Theory]
		[InlineData("versions/calsariaspec.html", "SW calsariaSPEC", "LATEST VERSION", "3.2.1.0")]
		[InlineData("versions/calsariadynam.html", "SW calsariaDYNAM", "LATEST VERSION", "2.4.0")]
		[InlineData("versions/teldevan.html", "Software teldeVan", "LATEST VERSION", null)]
		[InlineData("about.html", "SW calsariaSPEC", "LATEST VERSION", null)]
		[InlineData("versions/missing.html", "SW calsariaSPEC", "LATEST VERSION", null)]
		public void SearchVersionReadsTheNumberAfterBothWords(string page, string word1, string word2, string expected)
		{
			// An uninitialized form skips the constructor, so no UI is built and no fetch runs;
			// SearchVersion is given only the URL and the two words.
			object form = FormatterServices.GetUninitializedObject(typeof(formTeldeVan));
			object version = typeof(formTeldeVan).GetMethod("SearchVersion", Private).Invoke(form, new object[] { _site.Url + page, word1, word2 });
			// Expected is null when the page lacks the words or does not exist.
			Assert.Equal(expected, version);
		}
	}
}
