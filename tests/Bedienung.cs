using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace GalleLin.Tests
{
	/// <summary>
	/// Bildschirme bedienen wie ein Benutzer: zeigen wie das Hauptfenster sie zeigt, Eingaben in die Felder
	/// mit Return, Einträge wählen, Menüpunkte der Kontextmenüs und Knöpfe, während ein Timer die modalen
	/// Fenster (Meldungen, Druckvorschau) schließt und ihre Titel festhält.
	/// </summary>
	public static class Bedienung
	{
		// Den Bildschirm in einem Fenster zeigen; das Fenster gibt der Test frei
		public static Form Zeigen(Control Bildschirm)
		{
			Form Fenster = new Form();
			Fenster.Size = new System.Drawing.Size(1024, 768);
			Bildschirm.Dock = DockStyle.Fill;
			Fenster.Controls.Add(Bildschirm);
			Fenster.Show();
			Application.DoEvents();
			return Fenster;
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

		// Menüpunkt wählen, während ein Timer die modalen Fenster schließt; gibt ihre Titel zurück
		public static ArrayList MenüMitDialogen(Control Bildschirm, Shortcut Taste)
		{
			return MenüMitDialogen(Bildschirm, Taste, DialogResult.None);
		}

		// ... und in Meldungen mit diesem Knopf (z.B. Yes) antwortet
		public static ArrayList MenüMitDialogen(Control Bildschirm, Shortcut Taste, DialogResult Antwort)
		{
			DialogSchließer d = new DialogSchließer(Antwort);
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
			DialogSchließer d = new DialogSchließer(DialogResult.None);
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

		private class DialogSchließer
		{
			public readonly ArrayList Dialoge = new ArrayList();
			private readonly DialogResult _Antwort;
			private readonly Timer _Timer = new Timer();

			public DialogSchließer(DialogResult Antwort)
			{
				_Antwort = Antwort;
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
				foreach(Form f in Application.OpenForms)
					if(f.Visible && f.Modal)
					{
						Dialoge.Add(f.GetType().Name + ": " + f.Text);
						if(_Antwort != DialogResult.None)
							f.DialogResult = _Antwort;
						else
							f.Close();
						return;
					}
			}
		}
	}
}
