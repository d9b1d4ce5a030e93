/*
 * Shows one editable order line as a row of input controls (number, article, text, quantity, unit,
 * price) and moves values between them and a PositionszeileItem. The Firmendaten setter fills the
 * article and unit lists and reads a project switch, so it has to run before keys or article
 * changes are processed. Each child records itself as the last entered field, and ProcessDialogKey
 * uses that field to steer the Enter, Tab, Escape, B and T keys. The line type decides which
 * controls are visible and what the Artikel and TextbausteinView getters return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DAL.Artikel.Forms;
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Stammdaten.Forms;
using DAL.Konstante;
using DAL.Textbaustein;
using DAL.Textbaustein.Forms;
using Galtaza.DoubleTextBox;

namespace DAL.Auftrag.Forms
{
    public class PanelPositionsZeile : Panel
    {
        String Projektschalter;

        public PanelPositionsZeile()
        {
            tbText.Multiline = true;

            // The order of these Add calls fixes the column order that ColumnsWidths uses, so
            // value[0] sizes the number box and value[5] sizes the price box.
            Controls.Add(tbPositionsnummer);
            Controls.Add(tbArtikel);
            Controls.Add(tbText);
            Controls.Add(tbMenge);
            Controls.Add(cbMenge);
            Controls.Add(tbPreis);

            tbPositionsnummer.Enter += On_ChildControlEnter;
            tbArtikel.Enter += On_ChildControlEnter;
            tbText.Enter += On_ChildControlEnter;
            tbMenge.Enter += On_ChildControlEnter;
            cbMenge.Enter += On_ChildControlEnter;
            tbPreis.Enter += On_ChildControlEnter;

            // The number box takes whole numbers, the quantity box takes three decimal places and
            // allows negatives, and the price box takes two decimal places.
            tbPositionsnummer.Decimal = 0;
            tbMenge.Decimal = 3;
            tbMenge.AllowNegativeNumbers = true;
            tbPreis.Decimal = 2;

			tbArtikel.ArtikelChanged += tbArtikel_ArtikelChanged;
        }

        /// <summary>
        /// The array needs at least one entry per child control. For example, {40,100,300,60,50,70}
        /// places the controls at left 0, 40, 140, 440, 500 and 550.
        /// </summary>
        public int[] ColumnsWidths      
        {
            set
            {
                int left = 0;
                for (int c = 0; c < Controls.Count; c++)
                {
                    Controls[c].Left  = left;
                    Controls[c].Top   = 0;
                    Controls[c].Width = value[c];
                    left += value[c];
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Only the multiline text box follows the row height. The other controls keep their
            // own height and stay at the top.
            tbText.Height = Height;
            base.OnResize(e);
        }

        public Firmendaten.FirmenDaten Firmendaten
		{
			set 
            { 
                this._Firmendaten    = value;
				tbArtikel.ArtikelViewList              = _Firmendaten.ArtikelViewList();
				tbArtikel.FilteredArtikelViewList      = _Firmendaten.ArtikelViewList(false,true);

                cbMenge.DALItemViewList              = _Firmendaten.Konstanten.Mengeneinheit;

                // Projektschalter is searched when Enter is pressed in the article box.
                Projektschalter = _Firmendaten.Projektschalter(Konstante.ProjektschalterID.RM_TEXTE);
			}
		}

        #region Daten

        FirmenDaten       _Firmendaten;
        PositionszeileItem _Positionszeile;

        DoubleTextBox     tbPositionsnummer = new DoubleTextBox();
        TextBoxArtikel   tbArtikel            = new TextBoxArtikel();
        TextBox     tbText                = new TextBox();
        DoubleTextBox     tbMenge      = new DoubleTextBox();
        ComboBoxDALItemView cbMenge = new ComboBoxDALItemView();
        DoubleTextBox     tbPreis           = new DoubleTextBox();

		TextbausteinItemView _Textbaustein = null;
        PositionszeilenTyp _PositionsTyp = PositionszeilenTyp.Artikelzeile;

        #endregion

        #region Public_Properties

        public PositionszeileItem Positionszeile
        {
			get { return _Positionszeile; }
			set 
			{ 
				_Positionszeile = value;

				// A null item resets every field to an empty article line.
				if (_Positionszeile != null)
				{
					tbPositionsnummer.Value = value.Positionsnummer;
					tbArtikel.ArtikelItemView = value.Artikel;
					_Textbaustein         = value.Textbaustein;
					tbText.Text           = value.Text;
					tbMenge.Value         = value.Bestellmenge;
					cbMenge.SelectedItem  = value.VerrechnungsmengeEinheit;
                    tbPreis.Value         = value.Preis;

					// The type is set last so that control visibility matches the loaded line.
					PositionsTyp          = value.Typ;
				}
				else
				{
                    tbPositionsnummer.Value = 0;
                    tbArtikel.ArtikelItemView = DAL.Artikel.ArtikelItemView.KeinArtikel;
                    tbText.Text = "";
                    tbMenge.Value = 0;
                    cbMenge.SelectedIndex = 0;
                    tbPreis.Value = 0;

                    PositionsTyp = PositionszeilenTyp.Artikelzeile;
				}
			} 
		}

		public Int32 Positionsnummer
		{
			// The box allows no decimals, so the cast only drops a zero fraction.
			get {return (int)tbPositionsnummer.Value;}
			set {tbPositionsnummer.Value = value;}
		}

		public Artikel.ArtikelItemView Artikel 
		{
			get 
			{ 
                // Only article lines report an article. All other types report KeinArtikel.
                if (_PositionsTyp != PositionszeilenTyp.Artikelzeile)
					return DAL.Artikel.ArtikelItemView.KeinArtikel;

				return tbArtikel.ArtikelItemView;
			}
		}

		public TextbausteinItemView TextbausteinView
		{
			get 
			{ 
				if (_PositionsTyp != PositionszeilenTyp.Textbaustein)
					return null; 

				return _Textbaustein;
			}
		}
		
		public String Bezeichnung
		{
			get { return tbText.Text; }
		}

		public Double Menge
		{
			get 
			{
                return tbMenge.Value;
			}
		}

		public Double Preis
		{
			get 
			{
                return tbPreis.Value;
			}
		}

		public KonstanteItemView Mengeneinheit
		{
			get { return cbMenge.SelectedItem as KonstanteItemView; }
		}

        public PositionszeilenTyp PositionsTyp
        {
            get { return _PositionsTyp; }
            set
            {
                _PositionsTyp = value;

                // A text line hides quantity, unit and price. The article box shows only for
                // article lines, so a text-block line keeps quantity and price but hides the
                // article.
                tbPreis.Visible  = _PositionsTyp != PositionszeilenTyp.Textzeile;
                tbMenge.Visible  = _PositionsTyp != PositionszeilenTyp.Textzeile;
                cbMenge.Visible  = _PositionsTyp != PositionszeilenTyp.Textzeile;
                tbArtikel.Visible = _PositionsTyp == PositionszeilenTyp.Artikelzeile;
            }
        }
        #endregion


        protected override void OnEnter(EventArgs e)
        {
            // Mono meldet Enter auch beim Wechsel von einem Feld der Zeile in ein anderes, Windows nur beim Betreten der Zeile
            Control Ziel = GetContainerControl().ActiveControl;
            // The nested if/else is the body of this condition. When it holds, focus moves to the
            // text box for a text line and to the article box otherwise.
            if (!ContainsFocus || Ziel.Parent != this || Ziel.Focused)
            if (PositionsTyp == PositionszeilenTyp.Textzeile)
                tbText.Select();
            else
                tbArtikel.Select();

            base.OnEnter(e);
        }

		/// <summary>
		/// This holds the child that last raised Enter. ProcessDialogKey decides what each key does
		/// from it.
		/// </summary>
		Control selectedChildControl;

		void On_ChildControlEnter(Object sender, EventArgs e)
		{ selectedChildControl = sender as Control; } 


		protected override bool ProcessDialogKey(Keys keyData)                 
		{ 


			if (keyData == Keys.Escape)
			{
				if (Parent == null)
					return base.ProcessDialogKey(keyData); 

				// Escape removes the whole row from its container and consumes the key.
				Parent.Controls.Remove(this);

				return true;
			}
			else
			{
				if (keyData == Keys.Tab)
					if (selectedChildControl == tbPreis)
					{
						tbText.Select();
						return true;
					}

				if (keyData == Keys.Enter)
				{
					// From the article, Enter goes to the text box if the project switch contains
					// the marker, and to the quantity otherwise.
					if (selectedChildControl == tbArtikel)
                        if (Projektschalter.IndexOf("MIBEDOR") != -1)
                            tbText.Select();
                        else
                            tbMenge.Select();
					else if (selectedChildControl == tbMenge)
					{

                        // Zeile abspeichern:
						PositionszeilenOverviewEx parent = (PositionszeilenOverviewEx)Parent;
						// Enter in the quantity saves the line, so the parent must be a
						// PositionszeilenOverviewEx or the cast throws.
						parent.Save_Click(this,EventArgs.Empty);

						return true;

					}
					else if (selectedChildControl == tbPreis)
						tbText.Select();
					else if (selectedChildControl == tbText)
					{
						// Returning false leaves Enter in the text box unhandled here.
						return false;
					}
					else 
						cbMenge.Select();

					// The number box, the unit box and any other field move on to the unit box.
					return true;
				}
				else if ((keyData == Keys.B || keyData == (Keys.B | Keys.Shift))&& selectedChildControl == tbArtikel)
				{
					TextbausteinSelectDialog d = new TextbausteinSelectDialog();
					d.TextbausteinViewList = _Firmendaten.Textbausteine;

					// If the dialog is cancelled, the key is still consumed and the row is left
					// unchanged.
					if (d.ShowDialog() != DialogResult.OK)
						return true;
	
					_Textbaustein = d.SelectedTextbausteinView;

					Textbaustein.Textbaustein tx = new DAL.Textbaustein.Textbaustein(_Firmendaten);
					// The chosen block is loaded again by ID to get its full text and unit.
					tx.Refresh(_Textbaustein.ID);

					DAL.Textbaustein.TextbausteinItem tbausteinItem = tx;

						tbText.Text                = tbausteinItem.Text;
						cbMenge.SelectedItem       = tbausteinItem.Mengeneinheit;

						// A text block starts with zero price and quantity, and both boxes are set
						// to two decimal places.
						tbPreis.Value              = 0;
						tbPreis.Decimal            = 2;

						tbMenge.Value              = 0;
						tbMenge.Decimal            = 2;

						 PositionsTyp = PositionszeilenTyp.Textbaustein;
						tbText.Select();

					return true;
				}
                else if ((keyData == Keys.T || keyData == (Keys.T| Keys.Shift)) && selectedChildControl == tbArtikel)
                {
                    // This switches to a plain text line but does not return true, so the base
                    // class still processes the T key.
                    PositionsTyp = PositionszeilenTyp.Textzeile;
                    tbText.Select();
                }
    
				return base.ProcessDialogKey(keyData); 
			}
		}

        private void tbArtikel_ArtikelChanged(object sender, EventArgs e)
        {
            DAL.Artikel.Artikel artikel = new DAL.Artikel.Artikel(_Firmendaten);
            artikel.Refresh(tbArtikel.ArtikelItemView);

            // An empty article leaves the fields unchanged.
            if (artikel.Empty) return;

            DAL.Artikel.ArtikelItem artikelItem = artikel;

            // The article fills text, unit, price and the quantity's decimal places, and the
            // quantity value itself is kept.
            tbText.Text           = artikelItem.Bezeichnung;
            cbMenge.SelectedItem  = artikelItem.VerrechnungsmengeEinheit;
            tbPreis.Value         = artikelItem.Verkaufspreis;
            tbMenge.Decimal       = artikelItem.Nachkommastellen;
            PositionsTyp          = PositionszeilenTyp.Artikelzeile;            
        }
    }
}
