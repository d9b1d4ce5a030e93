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
	/// Bildschirme bedienen wie ein Benutzer: zeigen wie das Hauptfenster sie zeigt, Eingaben in die Felder
	/// mit Return, Einträge wählen, Menüpunkte der Kontextmenüs und Knöpfe, während ein Timer die modalen
	/// Fenster (Meldungen, Druckvorschau, Dateiauswahl) schließt und ihre Titel festhält.
	/// </summary>
	public static class Bedienung
	{
		// Den Bildschirm in einem Fenster zeigen; das Fenster gibt der Test frei
		public static Form Zeigen(Control Bildschirm)
		{
			// A fixed size gives the docked screen a defined layout; the caller must dispose the
			// returned form.
			Form Fenster = new Form();
			Fenster.Size = new System.Drawing.Size(1024, 768);
			Bildschirm.Dock = DockStyle.Fill;
			Fenster.Controls.Add(Bildschirm);
			Fenster.Show();
			// Lets pending messages such as Load and layout run before the test goes on.
			Application.DoEvents();
			return Fenster;
		}

		public static Control Feld(Control Bildschirm, string Name)
		{
			// Searches all nested controls; with no match [0] throws, and with duplicate names the
			// first match wins.
			return Bildschirm.Controls.Find(Name, true)[0];
		}

		// Text eingeben und Return drücken
		public static void Eingeben(Control Bildschirm, string Name, string Text)
		{
			Control c = Feld(Bildschirm, Name);
			c.Focus();
			EingebenMitReturn(c, Text);
		}

		// In das Feld mit dem Fokus tippen und Return drücken
		public static void Tippen(Control Bildschirm, string Text)
		{
			EingebenMitReturn(Fokus(Bildschirm), Text);
		}

		private static void EingebenMitReturn(Control c, string Text)
		{
			c.Text = Text;
			// Setting Text alone triggers nothing; the protected ProcessDialogKey is called by
			// reflection so the field handles Return as it would a key press.
			c.GetType().GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { Keys.Return });
			Application.DoEvents();
		}

		private static Control Fokus(Control c)
		{
			if(c.Focused)
				return c;
			// Follows the ContainsFocus chain down to the focused control; throws when no child
			// holds the focus.
			foreach(Control k in c.Controls)
				if(k.ContainsFocus)
					return Fokus(k);
			throw new Exception("Kein Feld mit dem Fokus in " + c.Name);
		}

		// Eintrag einer Auswahlliste wählen
		public static void Wählen(Control Bildschirm, string Name, string Eintrag)
		{
			ComboBox c = (ComboBox)Feld(Bildschirm, Name);
			c.Focus();
			// FindStringExact gives -1 for an unknown entry, which clears the selection instead of
			// failing.
			c.SelectedIndex = c.FindStringExact(Eintrag);
			Application.DoEvents();
		}

		// Menüpunkt des Kontextmenüs mit der Taste wählen
		public static void Menü(Control Bildschirm, Shortcut Taste)
		{
			Menüpunkt(Bildschirm, Taste).PerformClick();
			Application.DoEvents();
		}

		// Der Menüpunkt des Kontextmenüs mit der Taste
		public static MenuItem Menüpunkt(Control Bildschirm, Shortcut Taste)
		{
			// Only the top-level items of the context menu are searched; the screen must have one,
			// and the first item with the shortcut wins.
			foreach(MenuItem mi in Bildschirm.ContextMenu.MenuItems)
				if(mi.Shortcut == Taste)
					return mi;
			throw new Exception("Kein Menüpunkt " + Taste + " in " + Bildschirm.Name);
		}

		// Die Texte einer Zeile einer Liste, mit ';' getrennt
		public static string Zeile(Control Bildschirm, string Name, int Index)
		{
			ListView lv = (ListView)Feld(Bildschirm, Name);
			string Texte = "";
			// The first subitem is the item's own text; each text, including the last, is followed
			// by ';'.
			foreach(ListViewItem.ListViewSubItem t in lv.Items[Index].SubItems)
				Texte += t.Text + ";";
			return Texte;
		}

		// Menüpunkt wählen, während ein Timer die modalen Fenster schließt; gibt ihre Titel zurück
		public static ArrayList MenüMitDialogen(Control Bildschirm, Shortcut Taste)
		{
			return MenüMitDialogen(Bildschirm, Taste, new DialogSchließer(DialogResult.None, null, Keys.None));
		}

		// ... und in Meldungen mit diesem Knopf (z.B. Yes) antwortet
		public static ArrayList MenüMitDialogen(Control Bildschirm, Shortcut Taste, DialogResult Antwort)
		{
			return MenüMitDialogen(Bildschirm, Taste, new DialogSchließer(Antwort, null, Keys.None));
		}

		// ... und in einer Dateiauswahl diese Datei wählt
		public static ArrayList MenüMitDialogen(Control Bildschirm, Shortcut Taste, string Datei)
		{
			return MenüMitDialogen(Bildschirm, Taste, new DialogSchließer(DialogResult.None, Datei, Keys.None));
		}

		// ... und einen Auswahldialog mit der Taste verlässt (Return: den ersten Eintrag wählen)
		public static ArrayList MenüMitDialogen(Control Bildschirm, Shortcut Taste, Keys DialogTaste)
		{
			return MenüMitDialogen(Bildschirm, Taste, new DialogSchließer(DialogResult.None, null, DialogTaste));
		}

		private static ArrayList MenüMitDialogen(Control Bildschirm, Shortcut Taste, DialogSchließer d)
		{
			try
			{
				Menü(Bildschirm, Taste);
			}
			finally
			{
				d.Beenden();
			}
			return d.Dialoge;
		}

		// Knopf drücken, während ein Timer die modalen Fenster schließt; gibt ihre Titel zurück
		public static ArrayList KlickenMitDialogen(Control Bildschirm, string Name)
		{
			return KlickenMitDialogen(Bildschirm, Name, null);
		}

		public static ArrayList KlickenMitDialogen(Control Bildschirm, string Name, string Datei)
		{
			DialogSchließer d = new DialogSchließer(DialogResult.None, Datei, Keys.None);
			try
			{
				((Button)Feld(Bildschirm, Name)).PerformClick();
				Application.DoEvents();
			}
			finally
			{
				d.Beenden();
			}
			return d.Dialoge;
		}

		// Eine Aktion des Bildschirms ausführen (z.B. ControlPrint.PrintPreview), während ein Timer die modalen Fenster schließt
		public static ArrayList MitDialogen(EventHandler Aktion)
		{
			DialogSchließer d = new DialogSchließer(DialogResult.None, null, Keys.None);
			try
			{
				Aktion(null, EventArgs.Empty);
				Application.DoEvents();
			}
			finally
			{
				d.Beenden();
			}
			return d.Dialoge;
		}

		// Eintrag des Menübaums im Hauptfenster wählen, während ein Timer die modalen Fenster schließt; gibt ihre Titel zurück
		public static ArrayList EintragMitDialogen(TreeView Menü, TreeNode Eintrag)
		{
			DialogSchließer d = new DialogSchließer(DialogResult.None, null, Keys.None);
			try
			{
				Menü.SelectedNode = Eintrag;
				Application.DoEvents();
			}
			finally
			{
				d.Beenden();
			}
			return d.Dialoge;
		}

		// Die modalen Fenster der letzten Bedienung mit Dialogen
		private static ArrayList _Fenster = new ArrayList();

		// Das eine modale Fenster der Bedienung, die diese Titel zurückgab
		public static Form Dialog(ArrayList Dialoge)
		{
			// Exactly one title and one window are required; a second dialog fails the assertion.
			Assert.Single(Dialoge);
			return (Form)Assert.Single(_Fenster);
		}

		// Die eine Druckvorschau unter den Dialogen: ihr Report
		public static MLReport Vorschau(ArrayList Dialoge)
		{
			// The titles have the form "TypeName: Text", so the check is on the preview's type
			// name.
			Assert.StartsWith("MLReportPreview", (string)Assert.Single(Dialoge));
			return (MLReport)((MLReportPreview)Assert.Single(_Fenster)).ppv.Document;
		}

		private class DialogSchließer
		{
			public readonly ArrayList Dialoge = new ArrayList();
			private readonly DialogResult _Antwort;
			private readonly string _Datei;
			private readonly Keys _Taste;
			/// <summary>
			/// A Windows Forms timer ticks on the UI thread and keeps ticking inside a modal
			/// dialog's message loop; this is what lets it close the dialog.
			/// </summary>
			private readonly Timer _Timer = new Timer();

			public DialogSchließer(DialogResult Antwort, string Datei, Keys Taste)
			{
				_Antwort = Antwort;
				_Datei = Datei;
				_Taste = Taste;
				_Fenster = new ArrayList();
				_Timer.Interval = 200;
				_Timer.Tick += new EventHandler(Schließen);
				_Timer.Start();
			}

			public void Beenden()
			{
				_Timer.Stop();
				_Timer.Dispose();
			}

			private void Schließen(object sender, EventArgs e)
			{
				// Handles one modal form per tick and returns at once, so OpenForms is not
				// enumerated further after a form was closed.
				foreach(Form f in Application.OpenForms)
					if(f.Visible && f.Modal)
					{
						Dialoge.Add(f.GetType().Name + ": " + f.Text);
						_Fenster.Add(f);
						// Null when the form's type has no such field; only then is the file
						// dialog branch skipped.
						FieldInfo Besitzer = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
						if(_Datei != null && Besitzer != null && Besitzer.GetValue(f) is FileDialog)
						{
							// Mono's Dateiauswahl: den Namen eintragen und Speichern/Öffnen drücken
							FileDialog fd = (FileDialog)Besitzer.GetValue(f);
							((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fd)).Text = _Datei;
							((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fd)).PerformClick();
						}
						else if(_Taste != Keys.None && f is DALItemViewSelectDialog)
							f.GetType().GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { _Taste });
						else if(_Antwort != DialogResult.None)
							f.DialogResult = _Antwort;
						else
							f.Close();
						return;
					}
			}
		}
	}
}
