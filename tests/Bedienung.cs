using System;
using System.Windows.Forms;

namespace GalleLin.Tests
{
	/// <summary>
	/// Bildschirme bedienen wie das Hauptfenster sie zeigt: in einem Fenster anzeigen, Felder beim Namen finden.
	/// </summary>
	public static class Bedienung
	{
		/// <summary>Zeigt den Bildschirm in einem Fenster; der Aufrufer schließt es (Dispose).</summary>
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
	}
}
