using System;
using System.Drawing;
using System.Windows.Forms;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// Eine Zeile der Import/Export-Maske: ob die Daten eines ImportExportItemTyp mitlaufen,
	/// in welcher Datei sie stehen, und der Fortschritt mit der Zahl der erfolgreichen und
	/// der fehlerhaften Zeilen.
	/// </summary>
	public class ImportExportInfo : UserControl
	{
		#region Felder

		private System.Windows.Forms.CheckBox CheckBoxItemTyp;
		private System.Windows.Forms.TextBox TextBoxFile;
		private System.Windows.Forms.ProgressBar ProgressBar;
		private System.Windows.Forms.Label LabelErfolgreich;
		private System.Windows.Forms.Label LabelFehler;

		private ImportExportItemTyp _ItemTyp;
		private int _Erfolgreich = 0;
		private int _Fehler = 0;

		#endregion

		#region Konstruktor

		public ImportExportInfo()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.CheckBoxItemTyp = new System.Windows.Forms.CheckBox();
			this.TextBoxFile = new System.Windows.Forms.TextBox();
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.LabelErfolgreich = new System.Windows.Forms.Label();
			this.LabelFehler = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// CheckBoxItemTyp
			//
			this.CheckBoxItemTyp.Location = new System.Drawing.Point(0, 0);
			this.CheckBoxItemTyp.Name = "CheckBoxItemTyp";
			this.CheckBoxItemTyp.Size = new System.Drawing.Size(168, 21);
			this.CheckBoxItemTyp.TabIndex = 0;
			//
			// TextBoxFile
			//
			this.TextBoxFile.Location = new System.Drawing.Point(176, 0);
			this.TextBoxFile.Name = "TextBoxFile";
			this.TextBoxFile.Size = new System.Drawing.Size(320, 20);
			this.TextBoxFile.TabIndex = 1;
			//
			// ProgressBar
			//
			this.ProgressBar.Location = new System.Drawing.Point(504, 0);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(152, 20);
			this.ProgressBar.TabIndex = 2;
			//
			// LabelErfolgreich
			//
			this.LabelErfolgreich.Location = new System.Drawing.Point(664, 0);
			this.LabelErfolgreich.Name = "LabelErfolgreich";
			this.LabelErfolgreich.Size = new System.Drawing.Size(64, 21);
			this.LabelErfolgreich.TabIndex = 3;
			this.LabelErfolgreich.Text = "0";
			this.LabelErfolgreich.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// LabelFehler
			//
			this.LabelFehler.Location = new System.Drawing.Point(736, 0);
			this.LabelFehler.Name = "LabelFehler";
			this.LabelFehler.Size = new System.Drawing.Size(64, 21);
			this.LabelFehler.TabIndex = 4;
			this.LabelFehler.Text = "0";
			this.LabelFehler.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// ImportExportInfo
			//
			this.Controls.Add(this.CheckBoxItemTyp);
			this.Controls.Add(this.TextBoxFile);
			this.Controls.Add(this.ProgressBar);
			this.Controls.Add(this.LabelErfolgreich);
			this.Controls.Add(this.LabelFehler);
			this.Name = "ImportExportInfo";
			this.Size = new System.Drawing.Size(800, 24);
			this.ResumeLayout(false);
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Ob die Daten dieser Zeile im- bzw. exportiert werden.
		/// </summary>
		public bool Checked
		{
			get { return CheckBoxItemTyp.Checked; }
			set { CheckBoxItemTyp.Checked = value; }
		}

		/// <summary>
		/// Die Datei, aus der importiert bzw. in die exportiert wird.
		/// </summary>
		public string File
		{
			get { return TextBoxFile.Text; }
			set { TextBoxFile.Text = value; }
		}

		public ImportExportItemTyp ItemTyp
		{
			get { return _ItemTyp; }
			set
			{
				_ItemTyp = value;
				// der erste Name des Wertes (ImportExportItemTyp kennt manche Werte unter zwei Namen)
				foreach(System.Reflection.FieldInfo fi in typeof(ImportExportItemTyp).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
					if((ImportExportItemTyp)fi.GetValue(null) == value)
					{
						CheckBoxItemTyp.Text = fi.Name;
						break;
					}
			}
		}

		#endregion

		#region Fortschritt

		/// <summary>
		/// Beginnt den Fortschritt für ItemCount Zeilen.
		/// </summary>
		public void Reset(int ItemCount)
		{
			// A count of 0 or less becomes 1, so the bar has a valid range and stays empty. The
			// counters keep their values; ResetSuccessNumber clears them.
			ProgressBar.Maximum = ItemCount > 0 ? ItemCount : 1;
			ProgressBar.Value = 0;
			ZeigeAnzahl();
		}

		/// <summary>
		/// Setzt die Zahl der erfolgreichen und der fehlerhaften Zeilen auf 0.
		/// </summary>
		public void ResetSuccessNumber()
		{
			_Erfolgreich = 0;
			_Fehler = 0;
			ZeigeAnzahl();
		}

		/// <summary>
		/// Eine Zeile ist verarbeitet, mit oder ohne Erfolg.
		/// </summary>
		public void Update(bool Success)
		{
			if(Success)
				_Erfolgreich++;
			else
				_Fehler++;
			// Setting Value above Maximum throws, so lines beyond the announced count are counted
			// but do not move the bar.
			if(ProgressBar.Value < ProgressBar.Maximum)
				ProgressBar.Value++;
			ZeigeAnzahl();
		}

		private void ZeigeAnzahl()
		{
			LabelErfolgreich.Text = _Erfolgreich.ToString();
			LabelFehler.Text = _Fehler.ToString();
		}

		#endregion
	}
}
