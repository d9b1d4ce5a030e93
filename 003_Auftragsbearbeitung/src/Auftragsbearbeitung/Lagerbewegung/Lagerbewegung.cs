/*
 * Saves one stock movement (Lagerbewegung) and keeps the article's average cost price up to date.
 * A caller calls New() or Refresh(), fills the attached LagerbewegungItem through the implicit
 * conversion, sets Artikel, and then calls Update(). Update() normalises the quantity sign and the
 * price and address fields for the record type, computes the price handed to the adapter, and
 * writes the row. For a goods receipt with a supplier, it also stores the purchase price in the
 * article. Update() ends with Clear(), so New() has to be called again before the next movement.
 */
using System;
using System.Data;
using DAL.Common;

using DAL.Common.DBAL;
using DAL.Stammdaten;
using DAL.Artikel;
using DAL.Konstante;
using DAL.Lagerbuchhaltung.DBAL;
using DAL.Kontakt;
using DBAL.SQL.Client;
using DAL.Konstante.BE;


namespace DAL.Lagerbuchhaltung
{
    public class Lagerbewegung:DALItem
    {
        /// <summary>
        /// Company master data; it supplies the record-type constants, the database connection, the
        /// table names and the project switches.
        /// </summary>
        private FirmenStammdaten FirmenStammdaten;
        /// <summary>
        /// Article set by the caller through the Artikel property; Update() reads its old stock and
        /// price from it and writes supplier purchase prices back to it.
        /// </summary>
        private Artikel.Artikel _Artikel=null;
        
        /// <summary>
        /// The data adapter is built from the company's server connection and table-name mapping,
        /// so every read and write goes to that company's tables.
        /// </summary>
        public Lagerbewegung(FirmenStammdaten FirmenStammdaten)
            : base(new LagerbewegungDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
        {
            this.FirmenStammdaten=FirmenStammdaten;
        }

        public override void Update()
        {
            if(Empty)return;
            LagerbewegungItem lbi=this;
            // The absolute value lets the record type alone decide the sign below: an entry of -5
            // or 5 both become 5 before a sign is applied.
            double Menge=Math.Abs(lbi.Menge);

            /// Wenn die Lagerbewegung nicht aus der Auftragsbearbeitung kommt, das Vorzeichen entsprechende der Satzart anpassen
            if (lbi.VerwaltungsID == Guid.Empty)
            {

                // Warenzugang is stored as positive and the three outgoing kinds as negative;
                // Inventurdifferenz keeps the sign that was entered.
                if (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenzugang) lbi.Menge = Menge;
                if (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenabgang) lbi.Menge = -Menge;
                if (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Wareneinsatz) lbi.Menge = -Menge;
                if (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Fremdarbeiten) lbi.Menge = -Menge;

                
                // For these kinds the sale price and discounts are cleared, and the purchase
                // fields are kept.
                if ((lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenabgang)||(lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenzugang) || (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Inventurdifferenz)
                    || (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Wareneinsatz))
                {
                    lbi.VK_Preis = 0;
                    lbi.Konditionenrabatt = 0;
                    lbi.Sonderrabatt = 0;

                    if (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Inventurdifferenz ||
                        lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Wareneinsatz)
                    {
                        lbi.LieferantView=KontaktItemView.KeineAdresse;
                        lbi.Auftragsnummer=0;
                    }
                }
                else
                {
                    // Every other kind, Fremdarbeiten included, loses its supplier, order number
                    // and purchase fields.
                    lbi.LieferantView = KontaktItemView.KeineAdresse;
                    lbi.Auftragsnummer = 0;
                    lbi.Einkaufspreis = 0;
                    lbi.Einkaufsfaktor = 0;
                    lbi.Nachschlag = 0;
                    lbi.Zuschlag = 0;

                }
                // Inventurdifferenz is valued at its Einkaufspreis, which the branch above leaves
                // untouched; every other kind uses Einstandpreis.
                if (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Inventurdifferenz)
                    lbi.ES_Preis=lbi.Einkaufspreis;
                else 
                    lbi.ES_Preis=lbi.Einstandpreis;

            }
            else
            {
                // Movements created from an order carry no purchase calculation, so these fields
                // are zeroed whatever their record type.
                lbi.Einkaufspreis = 0;
                lbi.Einkaufsfaktor = 0;
                lbi.Nachschlag = 0;
                lbi.Zuschlag = 0;
            }
            // The customer order reference is kept only for Fremdarbeiten.
            if (lbi.Satzart!=FirmenStammdaten.Programmsteuerkonstanten.Fremdarbeiten)
                lbi.Kundenauftrag=0;



            // A freshly loaded copy of the article gives the default price: its stored
            // Einstandspreis is used unless the weighted average below replaces it.
            Artikel.Artikel _ArtikelNeu = new Artikel.Artikel(FirmenStammdaten);
            _ArtikelNeu.Refresh(lbi.Artikel);

            double _neuerDurchschnittspreis=((Artikel.ArtikelItem)_ArtikelNeu).Einstandspreis;

            /// Wenn die Lagerbewegung nicht aus der Auftragsbearbeitung kommt, die Einstandspreise neu berechnen (außer im Fliesenprogramm)
            if (FirmenStammdaten.Projektschalter((DAL.Konstante.ProjektschalterID)99).IndexOf("FLIESEN")==-1)
            {
                // Only manually entered receipts and issues change the average; movements from
                // orders keep the stored price.
                if (lbi.VerwaltungsID == Guid.Empty && (lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenzugang || lbi.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenabgang))
                {
                    try
                    {
                        // If reading the old stock or price throws, the empty catch leaves the
                        // fresh article's stored price in place.
                        double _AlterBestand = _Artikel.Bestand;
                        double _AlterEinstandspreis = ((Artikel.ArtikelItem)_Artikel).Einstandspreis;
                        double _Verpackungsmenge = ((Artikel.ArtikelItem)_Artikel).Verpackungsmenge;

                        _neuerDurchschnittspreis = lbi.Einstandpreis;
                        // The stock change is the signed quantity times the billing quantity, so
                        // an issue lowers the total.
                        double _dblZugangBestand = lbi.Menge*lbi.Verrechnungsmenge;

                        double _dblGesamtbestand = _AlterBestand + _dblZugangBestand;
                        /// Durchschnittseinstandspreis=(AlterBestand*AlterEinstandspreis+ZugangBestand*NeuerEinstandspreis)/Gesamtbestand 
                        if (_dblGesamtbestand > 0)
                        {
                            double gesamtwert = _AlterBestand * _AlterEinstandspreis + _dblZugangBestand * _neuerDurchschnittspreis;

                            // Example: an old stock of 10 at 5.00 plus a receipt of 4 at 6.00
                            // gives (50 + 24) / 14 ≈ 5.29. If the total is 0 or less, the
                            // movement's own Einstandpreis stays.
                            _neuerDurchschnittspreis = gesamtwert / _dblGesamtbestand; 
                        }

                    }
                    catch (Exception)
                    {
                    }
                }
            }
            DAL.Lagerbuchhaltung.DBAL.LagerbewegungDataAdapter _da = (DAL.Lagerbuchhaltung.DBAL.LagerbewegungDataAdapter)da;

                // The price has to be handed to the adapter before base.Update() writes the row,
                // so the insert carries it.
                _da.SetupInsert(_neuerDurchschnittspreis);
            base.Update();
            if(lbi.VerwaltungsID==Guid.Empty)
            {
                // Wenn bei einem Wareneingang ein Lieferant angegeben ist, Einkaufspreis in den Artikel schreiben
                if(lbi.Satzart==FirmenStammdaten.Programmsteuerkonstanten.Warenzugang)
                {
                    // Supplier number 0 means no supplier, so nothing is written back to the
                    // article.
                    if(lbi.LieferantView.Nummer!=0)
                    {
                        EinkaufspreisItem _Einkaufspreis=_Artikel.Einkaufspreis(lbi.LieferantView);
                        _Einkaufspreis.Einkaufspreis=lbi.Einkaufspreis;
                        _Einkaufspreis.Währung=lbi.StandardWährung;
                        _Einkaufspreis.VerrechnungsmengeEinheit=lbi.VerrechnungsmengeEinheit;
                        _Einkaufspreis.Verrechnungsmenge=lbi.Verrechnungsmenge;
                        _Einkaufspreis.Einkaufsfaktor=lbi.Einkaufsfaktor;
                        _Einkaufspreis.Datum=DateTime.Now;

                        // The purchase price entry is added to the article's list and saved
                        // through the article's own Update().
                        _Artikel.Einkaufspreise.Add(_Einkaufspreis);
                        ((DALItem)_Artikel).Update();
                    }
                }
            }

            // Clearing detaches the saved row, so this object cannot be updated twice by mistake.
            this.Clear();
        }

        public void New()
        {
            // FillSchema gives DefaultTable its columns, so NewRow() yields a row with the full
            // layout.
            Clear();
            FillSchema();
            Attach(new LagerbewegungItem(((DataTable)DefaultTable).NewRow(), FirmenStammdaten));
        }
        public static implicit operator LagerbewegungItem(Lagerbewegung obj)
        {
            // All field access in this class goes through this conversion; changes to the returned
            // item act on the attached row.
            return (LagerbewegungItem)obj._DALItem;
        }
        public Artikel.Artikel Artikel
        {
            get { return _Artikel; }
            set 
            { 
                _Artikel=value;
                // The article is passed on to the item only when a row is attached, so set it
                // after New() or Refresh().
                if (!Empty)
                {


                    LagerbewegungItem lbi = this;
                    lbi.SetArtikel(_Artikel);
                }

            }
        }
        public void SetLieferant(Kontakt.Kontakt Lieferant)
        {
            // With no row attached the call does nothing; the current Artikel is handed along with
            // the supplier.
            if (!Empty)
            {
                LagerbewegungItem lbi = this;
                lbi.SetLieferant(Lieferant,this.Artikel);
            }
        }
        public void Refresh(LagerbewegungItemView Lagerbewegung)
        {
            Clear();
            DAL.Lagerbuchhaltung.DBAL.LagerbewegungDataAdapter _da = (DAL.Lagerbuchhaltung.DBAL.LagerbewegungDataAdapter)da;
            // The fetch is prepared by ID; if Fill() finds nothing, the object stays cleared and
            // Empty.
            _da.SetupFetch(Lagerbewegung.ID);
            if (Fill())
            {
                LagerbewegungItem _Lagerbewegung = new LagerbewegungItem(DefaultTable.Rows[0], FirmenStammdaten);
                Attach(_Lagerbewegung);
            }
        }

    }
}
