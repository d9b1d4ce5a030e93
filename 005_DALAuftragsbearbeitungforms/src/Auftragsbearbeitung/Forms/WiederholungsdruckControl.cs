/*
 * Reprints stored documents of one document type, either to the printer or as a preview, for a
 * chosen range of administration numbers and document numbers. Choosing the type in the combo box
 * reloads the lookup list behind each of the four range boxes, resets the ranges to 0 through
 * 99999999, and reads the company-logo default from that type's configuration. Print_Preview then
 * fetches the matching documents in document-number order. For each one it loads the header and
 * the data set, builds the report, and prints the header's number of copies or opens a preview.
 * TextBoxBeleg is the range box: F10 opens a selection dialog and writes the chosen item's number
 * back into the text.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

using DAL;
using DAL.Auftrag.Reports;
using DAL.Common.Reports;
using DAL.Common.Forms;

using DAL.Konstante;
using DAL.Konfiguration;


using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Stammdaten.Forms;
using DAL.Auftrag.Forms;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Per-document print settings: one copy and no copy marking by default. The long run of Z as
	/// REMatchCode compares after most alphabetic codes, so an unset code sorts last.
	/// </summary>
	internal class BelegInfo 
	{
		public System.Guid BelegID = System.Guid.Empty;
		public int Anzahl_Ausdrucke = 1;
		public bool Wort_Kopie_andrucken = false;
		public string REMatchCode = "ZZZZZZZZZZZZZZZZZZZZZZZZZZ";
		public int BelegNr = 0;
	}
	/// <summary>
	/// Orders items by REMatchCode using culture-aware string comparison. A null argument or a null
	/// REMatchCode throws NullReferenceException, and a non-BelegInfo argument throws
	/// InvalidCastException.
	/// </summary>
	internal class BelegInfoREMatchCodeComparer : IComparer 
	{
		public int Compare( Object x, Object y )  
		{
			BelegInfo i1 = (BelegInfo)x;
			BelegInfo i2 = (BelegInfo)y;

			return i1.REMatchCode.CompareTo( i2.REMatchCode );
		}
	}
	/// <summary>
	/// Orders numerically by BelegNr, so 9 comes before 10, unlike a text comparison.
	/// </summary>
	internal class BelegInfoBelegNrComparer : IComparer 
	{
		public int Compare( Object x, Object y )  
		{
			BelegInfo i1 = (BelegInfo)x;
			BelegInfo i2 = (BelegInfo)y;

			return i1.BelegNr.CompareTo( i2.BelegNr );
		}
	}
}

namespace DAL.Auftrag.Forms 
{
	/// <summary>
	/// Text box that shows one number of its selected BelegItemView and offers a search through its
	/// context menu.
	/// </summary>
	public class TextBoxBeleg : System.Windows.Forms.TextBox
	{
		public System.Windows.Forms.MenuItem MenuItemSearch = null;

		public event EventHandler BelegChanged;

		private BelegItemView _BelegView = null;
		BelegViewListSortColumns _SearchColumn = BelegViewListSortColumns.Belegnummer;
		public BelegViewList BelegViewList = null;

		/// <summary>
		/// Assigning BelegView = null runs GetTextValue, which clears Text to "". Designer code may
		/// set Text again afterwards.
		/// </summary>
		public TextBoxBeleg() : base()
		{
			MenuItemSearch = new MenuItem( "Suchen", new EventHandler( SearchBeleg_Click ), Shortcut.F10 );
			BelegView = null;
			SearchColumn = BelegViewListSortColumns.Belegnummer;
			this.TextAlign = HorizontalAlignment.Right;
		}
		public BelegViewListSortColumns SearchColumn
		{
			get { return _SearchColumn; }
			set { _SearchColumn = value; }
		}

		/// <summary>
		/// The context menu is rebuilt on every focus, from the parent control plus the search
		/// item, so the F10 shortcut follows whichever box has focus.
		/// </summary>
		protected override void OnGotFocus(System.EventArgs e)
		{
			DAL.Common.Forms.SortedContextMenu scm = new DAL.Common.Forms.SortedContextMenu( this.Parent );

			scm.AddMenuItem( MenuItemSearch );

			this.ContextMenu = scm.CreateContextMenu();

			base.OnGotFocus(e);
		}
		/// <summary>
		/// Swallows letters, punctuation (including '-') and separators (including space). Digits,
		/// control keys such as backspace, and symbols such as '+' still pass.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);
			if( Char.IsLetter( e.KeyChar ) || Char.IsPunctuation( e.KeyChar ) || Char.IsSeparator( e.KeyChar ) ) 
				e.Handled = true;
		    else
				e.Handled = false;
		}
		/// <summary>
		/// Picks the field named by SearchColumn. A null view, or any other column, yields an empty
		/// string.
		/// </summary>
		private string GetTextValue()
		{
			if( _BelegView == null  )
				return "";
		    
			switch( _SearchColumn )
			{
				case BelegViewListSortColumns.Verwaltungsnummer :
					return _BelegView.Verwaltungsnummer.ToString();
				
				case BelegViewListSortColumns.Belegnummer :
					return _BelegView.Belegnummer.ToString();
			}
			return "";
		}
		
		/// <summary>
		/// The setter refreshes Text at once, so assigning null blanks the box.
		/// </summary>
		public BelegItemView BelegView
		{
			get { return _BelegView; }
			set 
			{ 
				_BelegView = value; 
				this.Text = GetTextValue();
			}
		}

		/// <summary>
		/// Does nothing without a list. Text that is not a number parses as 0, which then becomes
		/// the value IndexOf searches for to preselect a row. After OK, BelegView is assigned even
		/// when it is null, but BelegChanged fires only for a non-null selection.
		/// </summary>
		private void SearchBeleg_Click( Object sender, EventArgs e )
		{
			if( BelegViewList == null )
				return;

			BelegViewList.SortColumn = _SearchColumn;
			BelegViewList.Clear();

			DAL.Auftrag.Forms.BelegSelectDialog dlg =
				new DAL.Auftrag.Forms.BelegSelectDialog();

			dlg.BelegViewList = BelegViewList;
			int iNummer;
			int.TryParse( Text, out iNummer );
			dlg.SelectedRow = BelegViewList.IndexOf( _SearchColumn, iNummer, false );

			if( dlg.ShowDialog() == DialogResult.OK )
			{
				BelegView = dlg.SelectedBelegView;
				if ((BelegChanged != null) && (dlg.SelectedBelegView != null))
					BelegChanged(this, null);				
			}    
		}
		/// <summary>
		/// Raises BelegChanged with null event data, and only when there are subscribers.
		/// </summary>
		private void FireBelegChanged()
		{
			if (BelegChanged != null)
				BelegChanged( this, null );
		}
	}
}

namespace DAL.Auftrag.Forms
{
	public class WiederholungsdruckControl : 
		DAL.Common.Forms.ControlBaseFirmenDaten,
		DAL.Common.Forms.ControlPrint
	{
		#region members

		private Teslab.AutoScalePanel.AutoScalePanel Panel;
		private System.Windows.Forms.Label LabelBisAuftragsnummer;
		private DAL.Auftrag.Forms.TextBoxBeleg TextBoxVonVerwaltungsnummer;
		private DAL.Auftrag.Forms.TextBoxBeleg TextBoxBisVerwaltungsnummer;
		private System.Windows.Forms.Label LabelVerwaltungsnummer;
		private System.Windows.Forms.Label LabelBelegnummer;
		private DAL.Auftrag.Forms.TextBoxBeleg TextBoxVonBelegnummer;
		private DAL.Auftrag.Forms.TextBoxBeleg TextBoxBisBelegnummer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label LabelBelegart;
		private System.Windows.Forms.Label LabelAktuelleBelegnummer1;
		private System.Windows.Forms.Label LabelAktuelleBelegnummer;
		private System.Windows.Forms.Label LabelBelegcount1;
		private System.Windows.Forms.Panel PanelDruck;
		private System.Windows.Forms.Label LabelBelegcount;
		private System.Windows.Forms.ProgressBar ProgressBarBelege;
		private System.Windows.Forms.Label Labelfirmenlogodrucken;
		private Teslab.YesNoControl.YesNoControl YesNoFirmenlogodrucken;
		private System.Windows.Forms.ComboBox ComboBoxBelegart;

		#endregion
		
		#region constructor

		/// <summary>
		/// Passes no company data and adds no types or menu items, so this form is only fit for the
		/// designer.
		/// </summary>
		public WiederholungsdruckControl() : base( null )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Selecting Sammelrechnung raises SelectedIndexChanged, which already reads lists and
		/// configuration through _FirmenDaten. The base constructor must therefore have stored fd
		/// by now.
		/// </summary>
		public WiederholungsdruckControl( DAL.Firmendaten.FirmenDaten fd) : base( fd )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			ComboBoxBelegart.Items.Add( Belegart.Angebot );
			ComboBoxBelegart.Items.Add( Belegart.Auftragsbestaetigung );
			ComboBoxBelegart.Items.Add( Belegart.Rechnung );
			ComboBoxBelegart.Items.Add( Belegart.Mahnung );
			ComboBoxBelegart.Items.Add( Belegart.Sammelrechnung );

			ComboBoxBelegart.SelectedItem = Belegart.Sammelrechnung;
			
			AddMenuItem("Drucken", new EventHandler( this.Print ), Shortcut.F8 );
			AddMenuItem("Vorschau", new EventHandler( this.PrintPreview ), Shortcut.F9 );
		}

		#endregion

		#region public methods
		
		/// <summary>
		/// Expects a WiederholungsdruckEventArg; any other EventArgs throws InvalidCastException. A
		/// changed selection triggers the reload handler.
		/// </summary>
		public override void HandleMenuItemClick(EventArgs e)
		{
			WiederholungsdruckEventArg dea = (WiederholungsdruckEventArg)(Object)e;
			ComboBoxBelegart.SelectedItem = dea._Belegart;
		}
		/// <summary>
		/// Lists are loaded by the combo handler instead, so this method does nothing.
		/// </summary>
		public override void InitViewLists()
		{
			if( DesignMode )
				return;
		}

		#endregion

		#region private methods

		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.PanelDruck = new System.Windows.Forms.Panel();
			this.LabelBelegcount1 = new System.Windows.Forms.Label();
			this.LabelAktuelleBelegnummer = new System.Windows.Forms.Label();
			this.LabelAktuelleBelegnummer1 = new System.Windows.Forms.Label();
			this.ProgressBarBelege = new System.Windows.Forms.ProgressBar();
			this.LabelBelegcount = new System.Windows.Forms.Label();
			this.ComboBoxBelegart = new System.Windows.Forms.ComboBox();
			this.LabelVerwaltungsnummer = new System.Windows.Forms.Label();
			this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
			this.TextBoxVonVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxBeleg();
			this.TextBoxBisVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxBeleg();
			this.LabelBelegnummer = new System.Windows.Forms.Label();
			this.TextBoxVonBelegnummer = new DAL.Auftrag.Forms.TextBoxBeleg();
			this.TextBoxBisBelegnummer = new DAL.Auftrag.Forms.TextBoxBeleg();
			this.label2 = new System.Windows.Forms.Label();
			this.LabelBelegart = new System.Windows.Forms.Label();
			this.YesNoFirmenlogodrucken = new Teslab.YesNoControl.YesNoControl();
			this.Labelfirmenlogodrucken = new System.Windows.Forms.Label();
			this.Panel.SuspendLayout();
			this.PanelDruck.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.Labelfirmenlogodrucken);
			this.Panel.Controls.Add(this.YesNoFirmenlogodrucken);
			this.Panel.Controls.Add(this.PanelDruck);
			this.Panel.Controls.Add(this.ComboBoxBelegart);
			this.Panel.Controls.Add(this.LabelVerwaltungsnummer);
			this.Panel.Controls.Add(this.LabelBisAuftragsnummer);
			this.Panel.Controls.Add(this.TextBoxVonVerwaltungsnummer);
			this.Panel.Controls.Add(this.TextBoxBisVerwaltungsnummer);
			this.Panel.Controls.Add(this.LabelBelegnummer);
			this.Panel.Controls.Add(this.TextBoxVonBelegnummer);
			this.Panel.Controls.Add(this.TextBoxBisBelegnummer);
			this.Panel.Controls.Add(this.label2);
			this.Panel.Controls.Add(this.LabelBelegart);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(520, 233);
			this.Panel.TabIndex = 0;
			// 
			// PanelDruck
			// 
			this.PanelDruck.Controls.Add(this.LabelBelegcount1);
			this.PanelDruck.Controls.Add(this.LabelAktuelleBelegnummer);
			this.PanelDruck.Controls.Add(this.LabelAktuelleBelegnummer1);
			this.PanelDruck.Controls.Add(this.ProgressBarBelege);
			this.PanelDruck.Controls.Add(this.LabelBelegcount);
			this.PanelDruck.Enabled = false;
			this.PanelDruck.Location = new System.Drawing.Point(0, 144);
			this.PanelDruck.Name = "PanelDruck";
			this.PanelDruck.Size = new System.Drawing.Size(520, 88);
			this.PanelDruck.TabIndex = 23;
			// 
			// LabelBelegcount1
			// 
			this.LabelBelegcount1.Location = new System.Drawing.Point(8, 32);
			this.LabelBelegcount1.Name = "LabelBelegcount1";
			this.LabelBelegcount1.Size = new System.Drawing.Size(120, 23);
			this.LabelBelegcount1.TabIndex = 0;
			this.LabelBelegcount1.Text = "Beleg";
			// 
			// LabelAktuelleBelegnummer
			// 
			this.LabelAktuelleBelegnummer.Location = new System.Drawing.Point(128, 56);
			this.LabelAktuelleBelegnummer.Name = "LabelAktuelleBelegnummer";
			this.LabelAktuelleBelegnummer.Size = new System.Drawing.Size(120, 23);
			this.LabelAktuelleBelegnummer.TabIndex = 0;
			this.LabelAktuelleBelegnummer.Text = "0";
			// 
			// LabelAktuelleBelegnummer1
			// 
			this.LabelAktuelleBelegnummer1.Location = new System.Drawing.Point(8, 56);
			this.LabelAktuelleBelegnummer1.Name = "LabelAktuelleBelegnummer1";
			this.LabelAktuelleBelegnummer1.Size = new System.Drawing.Size(120, 23);
			this.LabelAktuelleBelegnummer1.TabIndex = 0;
			this.LabelAktuelleBelegnummer1.Text = "Belegnummer";
			// 
			// ProgressBarBelege
			// 
			this.ProgressBarBelege.Location = new System.Drawing.Point(8, 8);
			this.ProgressBarBelege.Name = "ProgressBarBelege";
			this.ProgressBarBelege.Size = new System.Drawing.Size(504, 23);
			this.ProgressBarBelege.TabIndex = 22;
			this.ProgressBarBelege.Visible = false;
			// 
			// LabelBelegcount
			// 
			this.LabelBelegcount.Location = new System.Drawing.Point(128, 32);
			this.LabelBelegcount.Name = "LabelBelegcount";
			this.LabelBelegcount.Size = new System.Drawing.Size(120, 23);
			this.LabelBelegcount.TabIndex = 0;
			this.LabelBelegcount.Text = "0 von 0";
			// 
			// ComboBoxBelegart
			// 
			this.ComboBoxBelegart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxBelegart.Location = new System.Drawing.Point(208, 8);
			this.ComboBoxBelegart.Name = "ComboBoxBelegart";
			this.ComboBoxBelegart.Size = new System.Drawing.Size(208, 21);
			this.ComboBoxBelegart.TabIndex = 1;
			this.ComboBoxBelegart.SelectedIndexChanged += new System.EventHandler(this.ComboBoxBelegart_SelectedIndexChanged);
			// 
			// LabelVerwaltungsnummer
			// 
			this.LabelVerwaltungsnummer.Location = new System.Drawing.Point(8, 48);
			this.LabelVerwaltungsnummer.Name = "LabelVerwaltungsnummer";
			this.LabelVerwaltungsnummer.Size = new System.Drawing.Size(200, 23);
			this.LabelVerwaltungsnummer.TabIndex = 0;
			this.LabelVerwaltungsnummer.Text = "Von Verwaltungsnummer";
			// 
			// LabelBisAuftragsnummer
			// 
			this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(360, 48);
			this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
			this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
			this.LabelBisAuftragsnummer.TabIndex = 0;
			this.LabelBisAuftragsnummer.Text = "bis";
			// 
			// TextBoxVonVerwaltungsnummer
			// 
			this.TextBoxVonVerwaltungsnummer.BelegView = null;
			this.TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(208, 48);
			this.TextBoxVonVerwaltungsnummer.MaxLength = 8;
			this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
			this.TextBoxVonVerwaltungsnummer.SearchColumn = DAL.Auftrag.BelegViewListSortColumns.Verwaltungsnummer;
			this.TextBoxVonVerwaltungsnummer.Size = new System.Drawing.Size(128, 20);
			this.TextBoxVonVerwaltungsnummer.TabIndex = 2;
			this.TextBoxVonVerwaltungsnummer.Text = "0";
			this.TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxBisVerwaltungsnummer
			// 
			this.TextBoxBisVerwaltungsnummer.BelegView = null;
			this.TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(416, 48);
			this.TextBoxBisVerwaltungsnummer.MaxLength = 8;
			this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
			this.TextBoxBisVerwaltungsnummer.SearchColumn = DAL.Auftrag.BelegViewListSortColumns.Verwaltungsnummer;
			this.TextBoxBisVerwaltungsnummer.Size = new System.Drawing.Size(96, 20);
			this.TextBoxBisVerwaltungsnummer.TabIndex = 3;
			this.TextBoxBisVerwaltungsnummer.Text = "99999999";
			this.TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelBelegnummer
			// 
			this.LabelBelegnummer.Location = new System.Drawing.Point(8, 80);
			this.LabelBelegnummer.Name = "LabelBelegnummer";
			this.LabelBelegnummer.Size = new System.Drawing.Size(200, 23);
			this.LabelBelegnummer.TabIndex = 0;
			this.LabelBelegnummer.Text = "Von Belegnummer";
			// 
			// TextBoxVonBelegnummer
			// 
			this.TextBoxVonBelegnummer.BelegView = null;
			this.TextBoxVonBelegnummer.Location = new System.Drawing.Point(208, 80);
			this.TextBoxVonBelegnummer.MaxLength = 8;
			this.TextBoxVonBelegnummer.Name = "TextBoxVonBelegnummer";
			this.TextBoxVonBelegnummer.SearchColumn = DAL.Auftrag.BelegViewListSortColumns.Belegnummer;
			this.TextBoxVonBelegnummer.Size = new System.Drawing.Size(128, 20);
			this.TextBoxVonBelegnummer.TabIndex = 4;
			this.TextBoxVonBelegnummer.Text = "0";
			this.TextBoxVonBelegnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxBisBelegnummer
			// 
			this.TextBoxBisBelegnummer.BelegView = null;
			this.TextBoxBisBelegnummer.Location = new System.Drawing.Point(416, 80);
			this.TextBoxBisBelegnummer.MaxLength = 8;
			this.TextBoxBisBelegnummer.Name = "TextBoxBisBelegnummer";
			this.TextBoxBisBelegnummer.SearchColumn = DAL.Auftrag.BelegViewListSortColumns.Belegnummer;
			this.TextBoxBisBelegnummer.Size = new System.Drawing.Size(96, 20);
			this.TextBoxBisBelegnummer.TabIndex = 5;
			this.TextBoxBisBelegnummer.Text = "99999999";
			this.TextBoxBisBelegnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(360, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 23);
			this.label2.TabIndex = 0;
			this.label2.Text = "bis";
			// 
			// LabelBelegart
			// 
			this.LabelBelegart.Location = new System.Drawing.Point(8, 8);
			this.LabelBelegart.Name = "LabelBelegart";
			this.LabelBelegart.Size = new System.Drawing.Size(200, 23);
			this.LabelBelegart.TabIndex = 0;
			this.LabelBelegart.Text = "Belegart";
			// 
			// YesNoFirmenlogodrucken
			// 
			this.YesNoFirmenlogodrucken.Auswahl1 = "&Ja";
			this.YesNoFirmenlogodrucken.Auswahl2 = "&Nein";
			this.YesNoFirmenlogodrucken.Location = new System.Drawing.Point(208, 112);
			this.YesNoFirmenlogodrucken.Name = "YesNoFirmenlogodrucken";
			this.YesNoFirmenlogodrucken.Size = new System.Drawing.Size(127, 22);
			this.YesNoFirmenlogodrucken.TabIndex = 24;
			this.YesNoFirmenlogodrucken.Value = true;
			// 
			// Labelfirmenlogodrucken
			// 
			this.Labelfirmenlogodrucken.Location = new System.Drawing.Point(8, 112);
			this.Labelfirmenlogodrucken.Name = "Labelfirmenlogodrucken";
			this.Labelfirmenlogodrucken.Size = new System.Drawing.Size(200, 23);
			this.Labelfirmenlogodrucken.TabIndex = 25;
			this.Labelfirmenlogodrucken.Text = "Firmenlogo drucken";
			// 
			// WiederholungsdruckControl
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Wiederholungsdruck";
			this.Name = "WiederholungsdruckControl";
			this.Size = new System.Drawing.Size(520, 233);
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.PanelDruck.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// int.Parse throws FormatException on empty or non-numeric range text. The catch below
		/// turns that, like any other error, into a message box.
		/// </summary>
		public void Print_Preview( bool bPrint )
		{
			DAL.Konfiguration.Belegart Belegart = (DAL.Konfiguration.Belegart)ComboBoxBelegart.SelectedItem;
			PanelDruck.Visible = true;             
			PanelDruck.Enabled = true;
			try
			{
				int iVonVerwaltungsnummer = int.Parse( TextBoxVonVerwaltungsnummer.Text );
				int iBisVerwaltungsnummer = int.Parse( TextBoxBisVerwaltungsnummer.Text );
				int iVonBelegnummer = int.Parse( TextBoxVonBelegnummer.Text );
				int iBisBelegnummer = int.Parse( TextBoxBisBelegnummer.Text );

				BelegViewList belegviewlist = _FirmenDaten.BelegViewList( 
					Belegart, 
					iVonVerwaltungsnummer, 
					iBisVerwaltungsnummer,
					iVonBelegnummer,
					iBisBelegnummer );

				// Sorting by document number makes the documents come out in ascending order.
				belegviewlist.SortColumn = DAL.Auftrag.BelegViewListSortColumns.Belegnummer;

				// Maximum equals the document count, and Value rises by one per document. With 3
				// documents the label goes from "0 von 3" to "3 von 3".
				ProgressBarBelege.Minimum = 0;
				ProgressBarBelege.Value = 0;
				ProgressBarBelege.Maximum = belegviewlist.Count;
				LabelAktuelleBelegnummer.Text = "0";
				LabelBelegcount.Text = ProgressBarBelege.Value.ToString() + " von " + ProgressBarBelege.Maximum.ToString();

				// Maps each type to its output printer. Sammelrechnung shares the invoice printer,
				// Mahnung uses the standard one, and any other value stays Undefiniert.
				Drucker AblageDrucker = Drucker.Undefiniert;
				switch( Belegart )
				{
					case Belegart.Angebot :
						AblageDrucker = Drucker.Angebotdrucker;
						break;
					case Belegart.Auftragsbestaetigung :
						AblageDrucker = Drucker.Auftragsbestätigungdrucker;
						break;
					case Belegart.Rechnung :
						AblageDrucker = Drucker.Rechnungdrucker;
						break;
					case Belegart.Mahnung :
						AblageDrucker = Drucker.Standard;
						break;
					case Belegart.Sammelrechnung :
						AblageDrucker = Drucker.Rechnungdrucker;
						break;
				}

				// Both header loaders are created once and refreshed per document. The one built
				// with false is tried first; if it finds no header item, the one built with true
				// is used.
				AuftragKopfzeile kopfzeile_auftrag = new AuftragKopfzeile( _FirmenDaten, false );
				AuftragKopfzeile kopfzeile_sammelrechnung = new AuftragKopfzeile( _FirmenDaten, true );

				foreach( BelegItemView bv in belegviewlist )
				{
					KopfzeileItem kopfzeile = null;

					kopfzeile_auftrag.Refresh( 
						bv.Verwaltungsnummer, 
						_FirmenDaten.Konstanten );

					if( kopfzeile_auftrag.KopfzeileItem == null )
					{
						kopfzeile_sammelrechnung.Refresh( 
							bv.Verwaltungsnummer, 
							_FirmenDaten.Konstanten );
						kopfzeile = kopfzeile_sammelrechnung;
					}
					else
					{
						kopfzeile = kopfzeile_auftrag;
					}

					// Rechnungsart number 1 together with type Sammelrechnung selects the
					// SammelBeleg data set below.
					int iRechnungsart_Sammelrechnung = kopfzeile.Rechnungsart.Nummer;

					int iDruckAnzahl = 1;
					if( kopfzeile != null )
					{
						iDruckAnzahl = kopfzeile.Anzahl_Rechnungen;
					}

					// Progress is updated before the report is built, so the labels name the
					// document being worked on.
					ProgressBarBelege.Value += 1;
					LabelAktuelleBelegnummer.Text = bv.Belegnummer.ToString();
					LabelBelegcount.Text = ProgressBarBelege.Value.ToString() + " von " + ProgressBarBelege.Maximum.ToString();

					DataSet ds = new DataSet ();
					if( iRechnungsart_Sammelrechnung == 1 
						&& Belegart == Belegart.Sammelrechnung )
					// wenn die Sammelrechnung mehrmals gedruckt werden soll
					// dann wird das Belegsammel benötigt
						ds = Kopfzeile.SammelBeleg( 
							(System.Data.IDbConnection)_FirmenDaten.Database.ServerConnection, 
							_FirmenDaten.Tabellennamen, 
							bv.ID,
							Belegart );
					else
						ds = Kopfzeile.Beleg( 
							(System.Data.IDbConnection)_FirmenDaten.Database.ServerConnection, 
							_FirmenDaten.Tabellennamen, 
							bv.ID,
							Belegart );

					MLReport rep =   DAL.Auftrag.Reports.IXDANIA.Create ( _FirmenDaten,ds,Belegart,AblageDrucker,
						_FirmenDaten.Projektschalter(ProjektschalterID.BeachteMwStNummer),YesNoFirmenlogodrucken.Value); 
                
					// Printing passes the header's copy count. A preview ignores it and opens one
					// preview per document.
					if ( bPrint )	rep.PrintToPrinter(iDruckAnzahl);                    
					else			MLReportPreview.Show (rep);
				}				
			}
			catch( Exception ex)
			{
				// Any exception ends the loop. Documents already printed stay printed, and the
				// rest are skipped.
				MessageBox.Show("Es ist ein Fehler aufgetreten: \n" + ex.Message ) ;
			}
			// Runs after success or a caught error alike, so the panel is always disabled again.
			PanelDruck.Enabled = false;
		}
		/// <summary>
		/// Registered as the F8 menu item.
		/// </summary>
		public void Print( Object sender, System.EventArgs e ) 
		{
			Print_Preview( true );
		}
		/// <summary>
		/// Registered as the F9 menu item.
		/// </summary>
		public void PrintPreview( Object sender, System.EventArgs e  ) 
		{
			Print_Preview( false );
		}
		#endregion

		#region private members

		/// <summary>
		/// Each of the four boxes gets the lookup list for the new type, and the ranges reset to
		/// the full span that the 8-character limit allows.
		/// </summary>
		private void ComboBoxBelegart_SelectedIndexChanged( Object sender, EventArgs e )
		{
			DAL.Konfiguration.Belegart Belegart = (DAL.Konfiguration.Belegart)ComboBoxBelegart.SelectedItem;
			
			TextBoxVonVerwaltungsnummer.BelegViewList = _FirmenDaten.BelegViewList( Belegart );
			TextBoxVonBelegnummer.BelegViewList = _FirmenDaten.BelegViewList( Belegart );
			TextBoxBisVerwaltungsnummer.BelegViewList = _FirmenDaten.BelegViewList( Belegart );
			TextBoxBisBelegnummer.BelegViewList = _FirmenDaten.BelegViewList( Belegart );

			TextBoxVonVerwaltungsnummer.Text = "0";
			TextBoxBisVerwaltungsnummer.Text = "99999999";
			TextBoxVonBelegnummer.Text = "0";
			TextBoxBisBelegnummer.Text = "99999999";
			if( ComboBoxBelegart.SelectedIndex != -1 )
			{
					DAL.Konfiguration.Konfiguration konf = new DAL.Konfiguration.Konfiguration(
						_FirmenDaten.Database.ServerConnection,_FirmenDaten.Tabellennamen);
					// Sammelrechnung, Mahnung and Rechnung use their own configuration. Angebot
					// and Auftragsbestaetigung fall back to the Rechnung configuration.
					if( Belegart == Belegart.Sammelrechnung)
                        konf.Refresh( KonfigurationKennung.Sammelrechnung, 0);
					else if ( Belegart == Belegart.Mahnung)
						konf.Refresh( KonfigurationKennung.Mahnung, 0);
					else if ( Belegart == Belegart.Rechnung)
						konf.Refresh( KonfigurationKennung.Rechnung, 0);
					else
						konf.Refresh( KonfigurationKennung.Rechnung, 0);
				
				// If the logo setting cannot be read, logo printing defaults to yes.
				try
				{
					BelegKonfigurationItem bkf = new BelegKonfigurationItem(konf);

					this.YesNoFirmenlogodrucken.Value = bkf[BelegKonfigId.FirmenlogoDrucken];
					
				}
				catch
				{
					this.YesNoFirmenlogodrucken.Value = true;
				}
					
			}
		}
		#endregion
	}
}
