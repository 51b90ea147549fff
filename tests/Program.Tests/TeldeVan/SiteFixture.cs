/*
 * Serves the stubs/site folder through a Python http.server child process on a free loopback port,
 * and rewrites TeldeVan URL settings that start with the fixed local address so they point at that
 * server. The constructor walks up from the current directory to find the folder, has the OS pick
 * a port, starts the server and waits until a TCP connect succeeds. The static helpers drive
 * WinForms from tests: Until pumps messages while polling, and Find, Close and ClosingMessageBoxes
 * locate, close and dismiss forms. Dispose ends the server.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using TeldeVan;
using Settings = TeldeVan.Properties.Settings;

namespace Program.Tests.TeldeVan
{
	/// <summary>Serves stubs/site on a free local port and points TeldeVan's URL settings at it.</summary>
	public sealed class SiteFixture : IDisposable
	{
		readonly Process _server;
		public readonly string Url;

		public SiteFixture()
		{
			string root = Environment.CurrentDirectory;
			while (!Directory.Exists(Path.Combine(root, "stubs", "site"))) root = Path.GetDirectoryName(root);
			// Port 0 lets the OS choose a free port; the listener is stopped so python can bind
			// that number.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			_server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory \"{Path.Combine(root, "stubs", "site")}\"")
				{ UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
			// Draining stderr asynchronously keeps the server from stalling on a full pipe.
			_server.ErrorDataReceived += (s, e) => { };
			_server.BeginErrorReadLine();
			Url = $"http://127.0.0.1:{port}/";
			// Waits up to the default 30 s for the server to accept a connection.
			Until(() => { try { using (var c = new TcpClient("127.0.0.1", port)) return true; } catch { return false; } });
		}

		/// <summary>Points the URL settings at this server (again after a reload of the settings).</summary>
		public void PointSettings()
		{
			// Only string settings starting with the fixed address change, and the path is kept:
			// ".../versions/x.html" becomes Url + "versions/x.html".
			foreach (SettingsProperty p in Settings.Default.Properties)
				if (Settings.Default[p.Name] is string s && s.StartsWith("http://127.0.0.1:8731/"))
					Settings.Default[p.Name] = Url + s.Substring("http://127.0.0.1:8731/".Length);
		}

		public void Dispose()
		{
			// Killing a process that has already exited would throw, so it is checked first.
			if (!_server.HasExited) _server.Kill();
		}

		public static void Until(Func<bool> done, int ms = 30000)
		{
			var sw = Stopwatch.StartNew();
			// DoEvents keeps UI handlers and WinForms timers running during the wait; after ms
			// elapses it returns quietly even if done never became true.
			while (!done() && sw.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Searches all nested controls, and Single throws unless exactly one control has that
		/// name.
		/// </summary>
		public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

		public static void Close(formTeldeVan form)
		{
			form.Close();
			form.Dispose();
			// Handles messages still pending from the close before the next step.
			Application.DoEvents();
		}

		/// <summary>Closes every message box that opens while <paramref name="act"/> and its wait run; returns their captions.</summary>
		public static string[] ClosingMessageBoxes(Action act, Func<bool> done)
		{
			var captions = new System.Collections.Generic.List<string>();
			using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				// A WinForms timer ticks only while messages are pumped, either by a message box's
				// own loop inside act or by Until. Forms are copied first because closing them
				// changes OpenForms.
				timer.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
						if (!(f is formTeldeVan) && !(f is FSplashScreen)) { captions.Add(f.Text); f.Close(); }
				};
				timer.Start();
				act();
				Until(done);
			}
			return captions.ToArray();
		}
	}
}
