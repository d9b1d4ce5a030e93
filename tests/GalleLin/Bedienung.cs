using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Common.Reports;

namespace GalleLin.Tests.Hauptprogramm
{
	/// <summary>
	/// Bedient einen Bildschirm, wie das Hauptfenster von GalleLin ihn zeigt, wie ein Benutzer:
	/// Eingaben in die Felder (Text und Return), Auswahllisten, die Menüpunkte seines Kontextmenüs;
	/// modale Fenster (Meldungen, Druckvorschau), die sich dabei öffnen, merkt sie sich und schließt sie.
	/// </summary>
	public class Bedienung : IDisposable
	{
		private Form _Fenster = null;

		/// <summary>Typ und Titel der modalen Fenster, die sich während MenüMitDialogen öffneten</summary>
		public readonly ArrayList Dialoge = new ArrayList();

		/// <summary>Die Reports, die die Druckvorschau (MLReportPreview) dabei zeigte</summary>
		public readonly ArrayList Berichte = new ArrayList();

		/// <summary>Die modalen Fenster selbst (nach Close noch zu lesen)</summary>
		public readonly ArrayList Fenster = new ArrayList();

		/// <summary>Die Taste, mit der ein Auswahldialog verlassen wird (Return: den ersten Eintrag wählen); sonst Close</summary>
		public Keys DialogTaste = Keys.None;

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

		// Die Texte einer Zeile einer Liste, mit ';' getrennt
		public static string Zeile(Control Bildschirm, string Name, int Index)
		{
			ListView lv = (ListView)Feld(Bildschirm, Name);
			string Texte = "";
			foreach(ListViewItem.ListViewSubItem t in lv.Items[Index].SubItems)
				Texte += t.Text + ";";
			return Texte;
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

		// Die modalen Fenster, die sich während einer Bedienung öffnen: der Timer merkt sich ihre Titel
		// (und den Report einer Druckvorschau) und schließt sie
		private void DialogeSchließen(object sender, EventArgs e)
		{
			foreach(Form f in Application.OpenForms)
				if(f != _Fenster && f.Visible && f.Modal)
				{
					Dialoge.Add(f.GetType().Name + ": " + f.Text);
					if(f is MLReportPreview)
						Berichte.Add((MLReport)((MLReportPreview)f).ppv.Document);
					Fenster.Add(f);
					if(DialogTaste != Keys.None && f is DALItemViewSelectDialog)
						f.GetType().GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { DialogTaste });
					else
						f.Close();
					return;
				}
		}

		// Menüpunkt wählen, während ein Timer die modalen Fenster schließt
		public void MenüMitDialogen(Control Bildschirm, Shortcut Taste)
		{
			Timer t = new Timer();
			t.Interval = 200;
			t.Tick += new EventHandler(DialogeSchließen);
			t.Start();
			try
			{
				Menü(Bildschirm, Taste);
			}
			finally
			{
				t.Stop();
				t.Dispose();
			}
		}

		// Eine Aktion des Bildschirms ausführen (z.B. ControlPrint.PrintPreview), während ein Timer die modalen Fenster schließt
		public void MitDialogen(EventHandler Aktion)
		{
			Timer t = new Timer();
			t.Interval = 200;
			t.Tick += new EventHandler(DialogeSchließen);
			t.Start();
			try
			{
				Aktion(null, EventArgs.Empty);
				Application.DoEvents();
			}
			finally
			{
				t.Stop();
				t.Dispose();
			}
		}
	}
}
