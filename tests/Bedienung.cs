using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Common.Reports;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// Bildschirme bedienen wie ein Benutzer: zeigen, Eingaben mit Return, Auswahl, Menüpunkte der Kontextmenüs;
	/// modale Fenster (Meldungen, Druckvorschau, Dateiauswahl), die sich dabei öffnen, merkt sich ein Timer und schließt sie.
	/// </summary>
	public class Bedienung : IDisposable
	{
		private Form _Fenster = null;
		// Titel der modalen Fenster ("Typ: Text"), die Reports der Druckvorschauen
		public readonly ArrayList Dialoge = new ArrayList();
		public readonly ArrayList Vorschauen = new ArrayList();
		// Datei, die eine Dateiauswahl wählt (sonst bricht der Timer sie ab)
		public string Datei = null;

		public void Zeigen(Control Bildschirm)
		{
			Schließen();
			_Fenster = new Form();
			_Fenster.Size = new System.Drawing.Size(1024, 768);
			Bildschirm.Dock = DockStyle.Fill;
			_Fenster.Controls.Add(Bildschirm);
			_Fenster.Show();
			Application.DoEvents();
		}

		public void Schließen()
		{
			if(_Fenster != null)
				_Fenster.Dispose();
			_Fenster = null;
		}

		public void Dispose()
		{
			Schließen();
		}

		public static Control Feld(Control Bildschirm, string Name)
		{
			return Bildschirm.Controls.Find(Name, true)[0];
		}

		// Text eingeben und Return drücken
		public static void Eingeben(Control Bildschirm, string Name, string Text)
		{
			Control c = Feld(Bildschirm, Name);
			c.Focus();
			c.Text = Text;
			c.GetType().GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { Keys.Return });
			Application.DoEvents();
		}

		// Eintrag einer Auswahlliste wählen
		public static void Wählen(Control Bildschirm, string Name, string Eintrag)
		{
			ComboBox c = (ComboBox)Feld(Bildschirm, Name);
			c.Focus();
			c.SelectedIndex = c.FindStringExact(Eintrag);
			Application.DoEvents();
		}

		// Menüpunkt des Kontextmenüs mit der Taste wählen
		public static void Menü(Control Bildschirm, Shortcut Taste)
		{
			foreach(MenuItem mi in Bildschirm.ContextMenu.MenuItems)
				if(mi.Shortcut == Taste)
				{
					mi.PerformClick();
					Application.DoEvents();
					return;
				}
			throw new Exception("Kein Menüpunkt " + Taste + " in " + Bildschirm.Name);
		}

		private void DialogeSchließen(object sender, EventArgs e)
		{
			foreach(Form f in Application.OpenForms)
				if(f != _Fenster && f.Visible && f.Modal)
				{
					Dialoge.Add(f.GetType().Name + ": " + f.Text);
					if(f is MLReportPreview)
						Vorschauen.Add((MLReport)((MLReportPreview)f).ppv.Document);
					FieldInfo Besitzer = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
					if(Datei != null && Besitzer != null && Besitzer.GetValue(f) is FileDialog)
					{
						// Mono's Dateiauswahl: den Namen eintragen und Speichern/Öffnen drücken
						FileDialog fd = (FileDialog)Besitzer.GetValue(f);
						((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fd)).Text = Datei;
						((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fd)).PerformClick();
						return;
					}
					f.Close();
					return;
				}
		}

		// Während ein Timer die modalen Fenster schließt: den Menüpunkt wählen (Taste) oder die Schaltfläche drücken
		public void MitDialogen(Control Bildschirm, Shortcut Taste)
		{
			MitDialogen(Bildschirm, Taste, null);
		}

		public void MitDialogen(Control Bildschirm, string Schaltfläche)
		{
			MitDialogen(Bildschirm, Shortcut.None, Schaltfläche);
		}

		private void MitDialogen(Control Bildschirm, Shortcut Taste, string Schaltfläche)
		{
			Timer t = new Timer();
			t.Interval = 200;
			t.Tick += new EventHandler(DialogeSchließen);
			t.Start();
			try
			{
				if(Schaltfläche != null)
				{
					((Button)Feld(Bildschirm, Schaltfläche)).PerformClick();
					Application.DoEvents();
				}
				else
					Menü(Bildschirm, Taste);
			}
			finally
			{
				t.Stop();
				t.Dispose();
			}
		}

		// Die eine Druckvorschau, die sich geöffnet hat
		public MLReport Vorschau()
		{
			Assert.StartsWith("MLReportPreview", (string)Assert.Single(Dialoge));
			return (MLReport)Assert.Single(Vorschauen);
		}
	}
}
