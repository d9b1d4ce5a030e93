/*
 * Books an order's stock-carrying article lines into the stock ledger. Any ledger rows already
 * stored under the order's VerwaltungsID are always deleted first. Then, depending on the flags,
 * each qualifying line gets a movement plus an equal and opposite counter-movement (deletion),
 * and/or a single fresh movement (new booking). A single Lagerbewegung object is reused: New()
 * attaches a blank row, the fields are copied from the order header, the line and the article, and
 * Update() saves and clears it.
 */
using System;
using DAL.Common;
using DAL.Konstante.BE;
using DAL.Stammdaten;

namespace DAL.Lagerbuchhaltung
{
    public class LagerbewegungVerbuchen
    {
        private FirmenStammdaten FirmenStammdaten;


        public LagerbewegungVerbuchen(FirmenStammdaten FirmenStammdaten)
        {
            this.FirmenStammdaten=FirmenStammdaten;
        }

        /// <summary>Auftrag löschen</summary>
        /// <param name="auftrag">zu löschender Auftrag</param>
        public void AuftragLoeschen(DAL.Auftrag.AuftragKopfzeile auftrag)
        {
            // Deletion writes no new booking; passing false means the invoice date is used for the
            // paired movements.
            AuftragVerbuchen(auftrag, false, false, true);
        }

        /// <summary>Auftragsverbuchung im Lagerbuch auscheckend / einscheckend</summary>
        /// <param name="auftrag">zu verbuchender auftrag</param>
        /// <param name="BelegDatumIstLieferdatum">Falls true, Wird im Lagerbuch als Belegdatum das Lieferdatum des Auftrags gespeichert. Bei false das Rechnungsdatum</param>
        public void AuftragVerbuchen(Auftrag.AuftragKopfzeile auftrag, bool BelegDatumIstLieferdatum)
        {
            // A plain booking runs the old-row delete and then writes fresh movements, so booking
            // an order again replaces its earlier rows instead of adding to them.
            AuftragVerbuchen(auftrag, BelegDatumIstLieferdatum, true, false);
        }

        /// <summary>Auftragsverbuchung im Lagerbuch auscheckend / einscheckend</summary>
        /// <remarks>
        /// Diese Methode kann auftragen, die schon im Lagerbuch verbucht sind wieder zu löschen, falls Auftragloeschen auf True gesetzt ist.
        /// Falls NeuSpeichern auf true gesetzt ist, wird der übergebene Auftrag neu im Lagerbuch verbucht.
        /// Beide Parameter können gleichzeitig true sein, wenn der Auftrag gelöscht und neu gespeichert werden soll.
        /// </remarks>
        /// <param name="auftrag">zu verbuchender auftrag</param>
        /// <param name="BelegDatumIstLieferdatum">Falls true, Wird im Lagerbuch als Belegdatum das Lieferdatum des Auftrags gespeichert. Bei false das Rechnungsdatum</param>
        /// <param name="NeuSpeichern">True, falls der Auftrag neu im Lagerbuch gespeichert werdne soll.</param>
        /// <param name="Auftragloeschen">True, falls der Auftrag aus dem Lagerbuch gelöscht werden soll.</param>
        public void AuftragVerbuchen(Auftrag.AuftragKopfzeile auftrag, bool BelegDatumIstLieferdatum, bool NeuSpeichern, bool Auftragloeschen)
        {
            Auftrag.KopfzeileItem _ako = auftrag;
            Lagerbewegung _Lagerbewegung = new Lagerbewegung(FirmenStammdaten);
            Artikel.Artikel _Artikel = new Artikel.Artikel(FirmenStammdaten);
            // Order types numbered 10 or more book positive quantities; lower numbers book
            // negative ones. For example, a type of 12 with a delivered quantity of 3 gives +3.
            bool _boolZugang = _ako.Auftragsart.Nummer >= 10 ? true : false;

            // Every movement written here uses the Warenabgang record type; the direction comes
            // only from the sign of the quantity.
            Konstante.KonstanteItemView _Konstante = FirmenStammdaten.Programmsteuerkonstanten.Warenabgang;

            DBAL.LagerbewegungDeleteAuftrag _Lagerbewegungdelete;
            // An empty order ID skips the delete. VerwaltungsID is copied onto each movement
            // below, and Lagerbewegung.Update() keeps the computed sign only when that ID is
            // non-empty.
            if (_ako.VerwaltungsID != Guid.Empty)
            {
                _Lagerbewegungdelete = new DBAL.LagerbewegungDeleteAuftrag(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen, _ako.VerwaltungsID);
                _Lagerbewegungdelete.ExecuteNonQuery();
            }
            if (Auftragloeschen)
            {
                // A line is skipped if it is not an article line, if its article cannot be loaded,
                // or if it is not marked as a stock article.
                foreach (Auftrag.PositionszeileItem pos in auftrag.PositionszeileList)
                {
                    if (pos.Typ != Auftrag.PositionszeilenTyp.Artikelposition) continue;
                    _Artikel.Refresh(pos.Artikel);
                    if (((DALItem)_Artikel).Empty) continue;
                    Artikel.ArtikelItem _ai = _Artikel;
                    if (pos.Lagerartikel == false) continue;


                    // The first movement of the pair has the same sign as a normal booking.
                    _Lagerbewegung.New();
                    LagerbewegungItem _lbi = _Lagerbewegung;
                    _lbi.Satzart = _Konstante;
                    _lbi.Lager = pos.Lager;
                    _lbi.ProduktionsID = pos.ProduktionsID;
                    _lbi.Lagerplatz = pos.Lagerplatz;
                    _lbi.ZusatzID = "";
                    _lbi.Auftragsart = _ako.Auftragsart;
                    _lbi.Auftragsnummer = _ako.Verwaltungsnummer;
                    _lbi.VerwaltungsID = _ako.VerwaltungsID;
                    _lbi.LieferantView = _ako.Kunde;
                    if (BelegDatumIstLieferdatum)
                    {
                        _lbi.Datum = _ako.Lieferdatum.Date;
                        _lbi.Belegnummer = _ako.Lieferscheinnummer;
                    }
                    else 
                    {
                        _lbi.Datum = _ako.Rechnungsdatum.Date;
                        _lbi.Belegnummer = _ako.Rechnungsnummer;

                    }
                    // If the chosen document number is 0, the invoice number is used, and if that
                    // is also 0, the order number. Example: delivery note 0 and invoice 100 give
                    // 100.
                    if (_lbi.Belegnummer == 0)
                        if (_ako.Rechnungsnummer == 0)
                            _lbi.Belegnummer = _ako.Verwaltungsnummer;
                        else
                            _lbi.Belegnummer = _ako.Rechnungsnummer;

                    _lbi.Warengruppe = _ai.Warengruppe;
                    _lbi.Artikel = new Artikel.ArtikelItemView(_ai);
                    _lbi.ArtikelBezeichnung = _ai.Bezeichnung;
                    _lbi.Teilenummer = _ai.Teilenummer;
                    _lbi.Menge = _boolZugang ? pos.Liefermenge : -pos.Liefermenge;
                    _lbi.Einkaufspreis = _ai.Einkaufspreis;
                    // The exchange rate is taken from the order's currency, not from the article.
                    _lbi.Währungskurs = _ako.Währung.Wert;
                    _lbi.VerrechnungsmengeEinheit = _ai.VerrechnungsmengeEinheit;
                    _lbi.Verrechnungsmenge = _ai.Verrechnungsmenge;
                    _lbi.Einkaufsfaktor = _ai.EK_Faktor;
                    _lbi.Nachschlag = 0;
                    _lbi.ZusatzID = "";
                    _lbi.VK_Preis = pos.Preis;
                    _lbi.Konditionenrabatt = pos.Konditionenrabatt;
                    _lbi.Sonderrabatt = pos.Sonderrabatt;
                    _lbi.Wareneinkaufskonto = 0;
                    _lbi.Kundenauftrag = 0;
                    // Update() clears the object, so New() must attach a fresh row before the next
                    // movement.
                    _Lagerbewegung.Update();


                    /// Gegenbewegung

                    _Lagerbewegung.New();
                    // The item has to be fetched again because the previous one belonged to the
                    // row that was just saved and detached.
                    _lbi = _Lagerbewegung;
                    _lbi.Satzart = _Konstante;
                    _lbi.Lager = pos.Lager;
                    _lbi.ProduktionsID = pos.ProduktionsID;
                    _lbi.Lagerplatz = pos.Lagerplatz;
                    _lbi.ZusatzID = "";
                    _lbi.Auftragsart = _ako.Auftragsart;
                    _lbi.Auftragsnummer = _ako.Verwaltungsnummer;
                    _lbi.VerwaltungsID = _ako.VerwaltungsID;
                    _lbi.LieferantView = _ako.Kunde;
                    if (BelegDatumIstLieferdatum)
                    {
                        _lbi.Datum = _ako.Lieferdatum.Date;
                        _lbi.Belegnummer = _ako.Lieferscheinnummer;
                    }
                    else
                    {
                        _lbi.Datum = _ako.Rechnungsdatum.Date;
                        _lbi.Belegnummer = _ako.Rechnungsnummer;
                    }
                    if (_lbi.Belegnummer == 0)
                        if (_ako.Rechnungsnummer == 0)
                            _lbi.Belegnummer = _ako.Verwaltungsnummer;
                        else
                            _lbi.Belegnummer = _ako.Rechnungsnummer;

                    _lbi.Warengruppe = _ai.Warengruppe;
                    _lbi.Artikel = new Artikel.ArtikelItemView(_ai);
                    _lbi.ArtikelBezeichnung = _ai.Bezeichnung;
                    _lbi.Teilenummer = _ai.Teilenummer;
                    // The counter-movement reverses the sign, so the pair nets to zero: delivering
                    // 5 on an incoming order gives +5 and then -5.
                    _lbi.Menge = _boolZugang ? -pos.Liefermenge : pos.Liefermenge;
                    _lbi.Einkaufspreis = _ai.Einkaufspreis;
                    _lbi.Währungskurs = _ako.Währung.Wert;
                    _lbi.VerrechnungsmengeEinheit = _ai.VerrechnungsmengeEinheit;
                    _lbi.Verrechnungsmenge = _ai.Verrechnungsmenge;
                    _lbi.Einkaufsfaktor = _ai.EK_Faktor;
                    _lbi.Nachschlag = 0;
                    _lbi.ZusatzID = "";
                    _lbi.VK_Preis = pos.Preis;
                    _lbi.Konditionenrabatt = pos.Konditionenrabatt;
                    _lbi.Sonderrabatt = pos.Sonderrabatt;
                    _lbi.Wareneinkaufskonto = 0;
                    _lbi.Kundenauftrag = 0;
                    _Lagerbewegung.Update();
                }
            }
            // When both flags are true, the new booking is written after the paired movements,
            // with the same filters and field mapping.
            if (NeuSpeichern)
            {
                foreach (Auftrag.PositionszeileItem pos in auftrag.PositionszeileList)
                {
                    if (pos.Typ != Auftrag.PositionszeilenTyp.Artikelposition) continue;
                    _Artikel.Refresh(pos.Artikel);
                    if (((DALItem)_Artikel).Empty) continue;
                    Artikel.ArtikelItem _ai = _Artikel;
                    if (pos.Lagerartikel == false) continue;


                    _Lagerbewegung.New();
                    LagerbewegungItem _lbi = _Lagerbewegung;
                    _lbi.Satzart = _Konstante;
                    _lbi.Lager = pos.Lager;
                    _lbi.ProduktionsID = pos.ProduktionsID;
                    _lbi.Lagerplatz = pos.Lagerplatz;
                    _lbi.ZusatzID = "";
                    _lbi.Auftragsart = _ako.Auftragsart;
                    _lbi.Auftragsnummer = _ako.Verwaltungsnummer;
                    _lbi.VerwaltungsID = _ako.VerwaltungsID;
                    _lbi.LieferantView = _ako.Kunde;
                    if (BelegDatumIstLieferdatum)
                    {
                        _lbi.Datum = _ako.Lieferdatum.Date;
                        _lbi.Belegnummer = _ako.Lieferscheinnummer;
                    }
                    else
                    {
                        _lbi.Datum = _ako.Rechnungsdatum.Date;
                        _lbi.Belegnummer = _ako.Rechnungsnummer;
                    }
                    if (_lbi.Belegnummer == 0)
                        if (_ako.Rechnungsnummer == 0)
                            _lbi.Belegnummer = _ako.Verwaltungsnummer;
                        else
                            _lbi.Belegnummer = _ako.Rechnungsnummer;

                    _lbi.Warengruppe = _ai.Warengruppe;
                    _lbi.Artikel = new Artikel.ArtikelItemView(_ai);
                    _lbi.ArtikelBezeichnung = _ai.Bezeichnung;
                    _lbi.Teilenummer = _ai.Teilenummer;
                    // This is the same sign rule as for the first movement of a deletion pair.
                    _lbi.Menge = _boolZugang ? pos.Liefermenge : -pos.Liefermenge;
                    _lbi.Einkaufspreis = _ai.Einkaufspreis;
                    _lbi.Währungskurs = _ako.Währung.Wert;
                    _lbi.VerrechnungsmengeEinheit = _ai.VerrechnungsmengeEinheit;
                    _lbi.Verrechnungsmenge = _ai.Verrechnungsmenge;
                    _lbi.Einkaufsfaktor = _ai.EK_Faktor;
                    _lbi.Nachschlag = 0;
                    _lbi.ZusatzID = "";
                    _lbi.VK_Preis = pos.Preis;
                    _lbi.Konditionenrabatt = pos.Konditionenrabatt;
                    _lbi.Sonderrabatt = pos.Sonderrabatt;
                    _lbi.Wareneinkaufskonto = 0;
                    _lbi.Kundenauftrag = 0;
                    _Lagerbewegung.Update();
                }
            }
        }
    }
}
