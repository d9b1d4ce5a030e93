/*
 * Represents one row of an offer's position list as a Panel holding six inputs side by side:
 * position number, article, text, quantity, unit and price. Setting Firmendaten fills the article
 * and unit lists and reads a project switch. Setting Positionszeile copies an item into the
 * inputs, and the read-only properties read the edited values back out. The row type decides which
 * inputs are visible and whether Artikel or TextbausteinView return a value. ProcessDialogKey
 * drives keyboard flow between the fields, and both it and the article-change handler need
 * Firmendaten set first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Galtaza.DoubleTextBox;

using DAL.Basic;
using DAL.Basic.Forms;

using DAL.Stammdaten;
using DAL.Artikel;
using DAL.Artikel.Forms;
using DAL.Projekt.Forms;
using DAL.Common.Forms;
using DAL.Textbaustein;
using DAL.Textbaustein.Forms;
using DAL.Firmendaten;
using DAL.Kontakt.Forms;
using DAL.Konstante;

namespace DAL.Auftrag.Forms
{
	public partial class PanelPositionsZeileAngebot : Panel
	{
		/// <summary>
		/// Read from the company data when Firmendaten is set. On Return in the article field it
		/// decides whether focus goes to the text or to the quantity.
		/// </summary>
		string Projektschalter;
		
		FirmenDaten _Firmendaten								= null;
		/// <summary>
		/// The getter returns this item exactly as it was assigned. Edits made in the inputs are
		/// read through the separate properties and are not written back here.
		/// </summary>
		PositionszeileItem _Positionszeile						= null;
		/// <summary>
		/// Comes either from the assigned item or from the B-key dialog. It is returned only while
		/// the row type is Textbaustein.
		/// </summary>
		DAL.Textbaustein.TextbausteinItemView _Textbaustein		= null;
		
		PositionszeilenTyp _PositionsTyp				= PositionszeilenTyp.Artikel;

		public PanelPositionsZeileAngebot()
		{
			//Text der Positionszeile über mehere Zeilen verteilen.
			tbText.Multiline = true;
			
			// The order of adding fixes each child's index in Controls, which ColumnsWidths relies
			// on: value[0] sizes the position number and value[5] sizes the price.
			this.Controls.Add(tbPositionsnummer);
			this.Controls.Add(tbArtikel);
			this.Controls.Add(tbText);
			this.Controls.Add(tbMenge);
			this.Controls.Add(cbMenge);
			this.Controls.Add(tbPreis);
			
			// Every child reports when it gains focus, so ProcessDialogKey knows which field a key
			// was pressed in.
			tbPositionsnummer.Enter					+= On_ChildControlEnter;
			tbArtikel.Enter							+= On_ChildControlEnter;
			tbText.Enter							+= On_ChildControlEnter;
			tbMenge.Enter							+= On_ChildControlEnter;
			cbMenge.Enter							+= On_ChildControlEnter;
			tbPreis.Enter							+= On_ChildControlEnter;
			
			// The position number shows whole numbers. Quantity and price show two decimals, and
			// quantity may also be negative.
			tbPositionsnummer.Decimal				= 0;
			tbMenge.Decimal							= 2;
			tbMenge.AllowNegativeNumbers			= true;
			tbPreis.Decimal							= 2;
			
			tbArtikel.ArtikelChanged				+= tbArtikel_ArtikelChanged;
		} //public PanelPositionsZeileAngebot()
		
		/// <summary>
		/// Lays the children out left to right from x = 0, each as wide as its entry. For example,
		/// widths {30, 80, 200, …} put the article field at x = 30 and the text at x = 110. The
		/// array needs at least as many entries as there are child controls.
		/// </summary>
		public int[] ColumnsWidths
		{
			set
			{
				int loc = 0;
				for(int i = 0; i < this.Controls.Count; i++)
				{
					this.Controls[i].Left					= loc;
					this.Controls[i].Top					= 0;
					this.Controls[i].Width					= value[i];
					loc										+= value[i];
				}
			} //set
		} //public int[] ColumnsWidths
		
		/// <summary>
		/// Keeps the multiline text box as tall as the row.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			tbText.Height = this.Height;
			base.OnResize(e);
		} //protected override void OnResize(EventArgs e)
		
		public FirmenDaten Firmendaten
		{
			set
			{
				_Firmendaten					= value;
				tbArtikel.ArtikelViewList		= _Firmendaten.ArtikelViewList();
				cbMenge.DALItemViewList			= _Firmendaten.Konstanten.Mengeneinheit;
				
				Projektschalter					= _Firmendaten.Projektschalter(ProjektschalterID.AUFTRAG_BENUTZERDEFINIERT);
			}
		} //public FirmenDaten Firmendaten
		
		public PositionszeileItem Positionszeile
		{
			get
			{
				return _Positionszeile;
			}
			set
			{
				_Positionszeile = value;
				
				// With null, the row resets to an empty article row with the first unit selected.
				if(value != null)
				{
					tbPositionsnummer.Value				= value.Positionsnummer;
					
					tbArtikel.ArtikelItemView			= value.Artikel;
					
					_Textbaustein						= value.Textbaustein;
					
					tbText.Text							= value.Text;
					
					tbMenge.Value						= value.Bestellmenge;
					
					cbMenge.SelectedItem				= value.VerrechnungsmengeEinheit;
					
					tbPreis.Value						= value.Preis;
					
					// This is set last so the visibility of the inputs matches the item's type.
					PositionsTyp						= value.Typ;

				}
				else
				{
					tbPositionsnummer.Value				= 0;
					
					tbArtikel.ArtikelItemView			= ArtikelItemView.KeinArtikel;
	
					tbText.Text							= "";
				
					tbMenge.Value						= 0;
					
					cbMenge.SelectedIndex				= 0;

					tbPreis.Value						= 0;
					
					PositionsTyp						= PositionszeilenTyp.Artikel;
				} //if(value != null)
			} //set
		} //public PositionszeileItem Positionszeile

		public int Positionsnummer
		{
			get
			{
				return (int)tbPositionsnummer.Value;
			}
			set
			{
				tbPositionsnummer.Value					= value;
			}
		} //public int Positionsnummer

		public ArtikelItemView Artikel
		{
			get
			{
				// A text-block or title row yields KeinArtikel, even if tbArtikel still holds an
				// earlier article.
				if(_PositionsTyp == PositionszeilenTyp.Artikel)
					return tbArtikel.ArtikelItemView;
				else
					return ArtikelItemView.KeinArtikel;
			} //get
		} //public ArtikelItemView Artikel
		
		public TextbausteinItemView TextbausteinView
		{
			get
			{
				if(_PositionsTyp == PositionszeilenTyp.Textbaustein)
					return _Textbaustein;
				else
					return null;
			} //get
		} //public TextbausteinItemView TextbausteinView

		public string Bezeichnung
		{
			get
			{
				return tbText.Text;
			} //get
		} //public string Bezeichnung

		public double Menge
		{
			get
			{
				return tbMenge.Value;
			} //get
		} //public double Menge

		public double Preis
		{
			get
			{
				return tbPreis.Value;
			} //get
		} //public double Preis

		public KonstanteItemView Mengeneinheit
		{
			get
			{
				return cbMenge.SelectedItem as KonstanteItemView;
			} //get
		} //public KonstanteItemView Mengeneinheit

		public PositionszeilenTyp PositionsTyp
		{
			get
			{
				return _PositionsTyp;
			} //get
			set
			{
				_PositionsTyp							= value;
				
				// A Titel row hides price, quantity and unit. The article field is shown only for
				// Artikel rows, so a Textbaustein row shows quantity, unit and price but no
				// article field.
				tbPreis.Visible							= (_PositionsTyp != PositionszeilenTyp.Titel);
				tbMenge.Visible							= (_PositionsTyp != PositionszeilenTyp.Titel);
				cbMenge.Visible							= (_PositionsTyp != PositionszeilenTyp.Titel);
				tbArtikel.Visible						= (_PositionsTyp == PositionszeilenTyp.Artikel);
			} //set
		} //public PositionszeilenTyp PositionsTyp
		
		protected override void OnEnter(EventArgs e)
		{
			// Mono meldet Enter auch beim Wechsel von einem Feld der Zeile in ein anderes, Windows nur beim Betreten der Zeile
			Control Ziel = GetContainerControl().ActiveControl;
			// The nested if below is the body of this condition. The start field is chosen only
			// when the row has no focus yet, the active control is not a direct child, or that
			// control already has focus. A Titel row starts in the text field, and other rows
			// start in the article field.
			if(!ContainsFocus || Ziel.Parent != this || Ziel.Focused)
			if(PositionsTyp == PositionszeilenTyp.Titel)
				tbText.Select();
			else
				tbArtikel.Select();

			base.OnEnter(e);
		} //protected override void OnEnter(EventArgs e)

		Control selectedChildControl;
		private void On_ChildControlEnter(Object sender, EventArgs e)
		{
			selectedChildControl						= sender as Control;
		} //void On_ChildControlEnter(Object sender, EventArgs e)

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if(keyData == Keys.Escape)
			{
				// Without a parent, Escape gets default handling. With a parent, the row removes
				// itself and the key is consumed.
				if(this.Parent == null)
					return base.ProcessDialogKey(keyData);
				
				//Positionszeile nicht eingegeben -> gruppierung aufheben
				this.Parent.Controls.Remove(this);
				
				return true;
			}
			else if(keyData == Keys.Tab)
			{
				// Tab from the price wraps back to this row's text field instead of leaving the
				// row.
				if(selectedChildControl == tbPreis)
				{
					//Ende einer Zeile
					tbText.Select();
					return true;
				}
				else
					return base.ProcessDialogKey(keyData);
			}
			else if(keyData == (Keys.Return))
			{
				if(selectedChildControl == tbArtikel)
				{
					// If the project switch contains this marker, the quantity step is skipped and
					// the text comes next.
					if(Projektschalter.Contains("MIBEDOR"))
						tbText.Select();
					else
						tbMenge.Select();
					
					return true;
				}
				
				if(selectedChildControl == tbMenge)
				{
					// The parent must be a PositionszeilenOverviewEx_Angebot. Return in the
					// quantity field commits the row through that overview's save.
					PositionszeilenOverviewEx_Angebot POverviewEx = (PositionszeilenOverviewEx_Angebot)this.Parent;
					POverviewEx.Save_Click(this, EventArgs.Empty);
					return true;
				}
				
				if(selectedChildControl == tbPreis)
				{
					tbText.Select();
					return true;
				}
				
				if(selectedChildControl == tbText)
				{
					// Returning false leaves the key unconsumed, so it goes on to the text box's
					// normal handling.
					return false;
				}
				
				//Wenn weder Artikel noch Preis noch Text: Mengeneinheit auswählen
				cbMenge.Select();
				return true;
			}
			else if(keyData == Keys.B || keyData == (Keys.Shift | Keys.B))
			{
				// B and T act as shortcuts only while the article field has focus. In any other
				// field they are ordinary keystrokes.
				if(selectedChildControl != tbArtikel)
					return base.ProcessDialogKey(keyData);
				
				TextbausteinSelectDialog Dialog	= new TextbausteinSelectDialog();
				Dialog.TextbausteinViewList		= _Firmendaten.Textbausteine;

				// Cancelling the dialog consumes the key and leaves the row unchanged.
				if (Dialog.ShowDialog() != DialogResult.OK)
					return true;
				
				_Textbaustein					= Dialog.SelectedTextbausteinView;
				// Loads the full text block by the ID of the chosen view. Converting it to
				// TextbausteinItem then gives its text and unit.
				Textbaustein.Textbaustein Textbaustein		= new Textbaustein.Textbaustein(_Firmendaten);
				Textbaustein.Refresh(_Textbaustein.ID);
				
				TextbausteinItem TextbausteinItem	= Textbaustein;
				tbText.Text							= TextbausteinItem.Text;
				cbMenge.SelectedItem				= TextbausteinItem.Mengeneinheit;
				
				// Price and quantity are cleared and set back to two decimals, because an earlier
				// article may have changed the quantity's decimal places.
				tbPreis.Value						= 0;
				tbPreis.Decimal						= 2;
				
				tbMenge.Value						= 0;
				tbMenge.Decimal						= 2;
				
				PositionsTyp						= PositionszeilenTyp.Textbaustein;
				tbText.Select();
				
				return true;
			}
			else if(keyData == Keys.T || keyData == (Keys.Shift | Keys.T))
			{
				if(selectedChildControl != tbArtikel)
					return base.ProcessDialogKey(keyData);
				
				PositionsTyp						= PositionszeilenTyp.Titel;
				tbText.Select();
				
				// Unlike B, this still passes the key on to base handling after switching the row
				// to Titel.
				return base.ProcessDialogKey(keyData);
			}
			else
				return base.ProcessDialogKey(keyData);
		} //protected override bool ProcessDialogKey(Keys keyData)

		/// <summary>
		/// Loads the full article for the chosen view. If it is empty, the fields stay as they are.
		/// Otherwise text, unit, price and the quantity's decimal places come from the article, and
		/// the row becomes an Artikel row.
		/// </summary>
		private void tbArtikel_ArtikelChanged(Object sender, EventArgs e)
		{
			Artikel.Artikel Artikel					= new Artikel.Artikel(_Firmendaten);
			Artikel.Refresh(tbArtikel.ArtikelItemView);
			
			if (Artikel.Empty)
				return;
			
			ArtikelItem ArtikelItem					= Artikel;
			
			tbText.Text								= ArtikelItem.Bezeichnung;
			cbMenge.SelectedItem					= ArtikelItem.VerrechnungsmengeEinheit;
			tbPreis.Value							= ArtikelItem.Verkaufspreis;
			tbMenge.Decimal							= ArtikelItem.Nachkommastellen;
			
			PositionsTyp							= PositionszeilenTyp.Artikel;
		} //private void tbArtikel_ArtikelChanged(Object sender, EventArgs e)
	} //public partial class PanelPositionsZeileAngebot : Panel
} //namespace DAL.Auftrag.Forms
