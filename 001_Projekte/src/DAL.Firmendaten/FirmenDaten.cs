/*
 * Extends the company master data with factory methods that build filtered view lists over the
 * company's server connection. The constructor registers one shared data adapter per table name in
 * _DataAdapters and hands each registered adapter the same CheckTableVersion delegate.
 * Parameterless list accessors wrap those shared adapters through GetDataAdapter. Filtered
 * accessors build a fresh adapter from their arguments on every call and attach a readable German
 * Description assembled from the filter values. A small serializable Helpers object carries fixed
 * default bounds for article-number ranges.
 */
using System;
using System.Collections;

using UINT16 = System.UInt16;
using INT16 = System.Int16;
using UINT32 = System.UInt32;
using INT32 = System.Int32;
using BYTE = System.Byte;

using DAL.Masterdaten;
using DAL.Common;

namespace DAL.Firmendaten
{
    /// <summary>
    /// Serializable applies to the field graph, so the Helpers type held in the helpers field is
    /// marked Serializable as well.
    /// </summary>
    [Serializable()]
    public class FirmenDaten : Stammdaten.FirmenStammdaten
    {
        /// <summary>
        /// Created once in the constructor and only handed out through the Helpers property, so
        /// every caller shares the same instance.
        /// </summary>
        Helpers helpers;

        /// <summary>
        /// The base constructor runs first. The body then builds helpers, registers the shared
        /// adapters keyed by table name, and finally attaches the version-check delegate, which
        /// therefore also reaches entries the base constructor put into _DataAdapters.
        /// </summary>
        public FirmenDaten(DBAL.Database Database, FirmaItemView fiv, Tabellennamen Tabellennamen, MasterDaten Masterdaten, string Benutzername)
            : base(Database, fiv, Tabellennamen, Masterdaten, Benutzername)
        {
            helpers = new Helpers();
            // Each entry is stored under the same Tabellennamen key that the parameterless list
            // accessors below pass to GetDataAdapter; a mismatched key would break the cast in
            // that accessor.
            _DataAdapters[Tabellennamen.Adressen] =         new Kontakt.DBAL.KontaktViewDataAdapter(Database.ServerConnection, Tabellennamen);
            _DataAdapters[Tabellennamen.Artikel] = new Artikel.DBAL.ArtikelViewDataAdapter(Database.ServerConnection, Tabellennamen);
            _DataAdapters[Tabellennamen.Rechnungsanschriften] = new Rechnungsanschrift.DBAL.RechnungsanschriftViewDataAdapter(Database.ServerConnection, Tabellennamen);
            _DataAdapters[Tabellennamen.Rechnungsjournal] = new Rechnungsjournal.DBAL.RechnungsjournalViewDataAdapter(Database.ServerConnection, Tabellennamen);
            _DataAdapters[Tabellennamen.Kundenkonten] = new Rechnungsjournal.DBAL.KundenKontoViewDataAdapter(Database.ServerConnection, Tabellennamen);
            _DataAdapters[Tabellennamen.OffenePosten] = new Rechnungsjournal.DBAL.OffenePostenViewDataAdapter(Database.ServerConnection, Tabellennamen);
            _DataAdapters[Tabellennamen.Provisionen] = new Rechnungsjournal.DBAL.ProvisionViewDataAdapter(Database.ServerConnection, Tabellennamen);
            _DataAdapters[Tabellennamen.Lagerbewegungen] = new Lagerbuchhaltung.DBAL.LagerbewegungViewDataAdapter(Database.ServerConnection, Tabellennamen);
            // The shared Stücklängen adapter gets Guid.Empty and false, where the filtered
            // StücklängenViewList overload passes an article ID and its UnusedOnly flag.
            _DataAdapters[Tabellennamen.Stücklängen] = new Lagerbuchhaltung.DBAL.StücklängenViewDataAdapter(Database.ServerConnection, Tabellennamen, Guid.Empty, false);

            // One delegate instance is assigned to every adapter in _DataAdapters.Values. Adapters
            // constructed later inside the ViewList methods are not in that collection and get no
            // handler from this loop.
            DAL.Common.DBAL.CheckTableVersionHandler cth = new DAL.Common.DBAL.CheckTableVersionHandler(CheckTableVersion);
            foreach (DAL.Common.DBAL.DALItemViewDataAdapter dalitem in _DataAdapters.Values)
                dalitem.CheckTableVersion = cth;
        }

        #region ViewLists

        /// <summary>
        /// Turns the four contact bounds and two status bounds into adapter filter values, then
        /// describes the active filters line by line. The contact arguments are dereferenced
        /// without a null check; the status arguments may be null.
        /// </summary>
        public Aktivität.AktivitätViewList AktivitätViewList(DateTime DatumVon, DateTime DatumBis, Kontakt.KontaktItemView VerantwortlicherVon, Kontakt.KontaktItemView VerantwortlicherBis, Kontakt.KontaktItemView AdresseVon, Kontakt.KontaktItemView AdresseBis, Konstante.KonstanteItemView StatusVon, Konstante.KonstanteItemView StatusBis)
        {
            // A contact whose ID is Guid.Empty gives a null bound. Otherwise the bound is Zuname,
            // a space and Vorname, so Zuname "X" and Vorname "Y" give "X Y".
            string Verantwortlicher_von = VerantwortlicherVon.ID != Guid.Empty ? VerantwortlicherVon.Zuname + ' ' + VerantwortlicherVon.Vorname : null;
            string Verantwortlicher_bis = VerantwortlicherBis.ID != Guid.Empty ? VerantwortlicherBis.Zuname + ' ' + VerantwortlicherBis.Vorname : null;
            // Despite their names, Verantwortlicher_Von and Verantwortlicher_Bis (capital V/B)
            // hold the address bounds; they differ from the responsible-person bounds above only
            // by letter case.
            string Verantwortlicher_Von = AdresseVon.ID != Guid.Empty ? AdresseVon.Zuname + ' ' + AdresseVon.Vorname : null;
            string Verantwortlicher_Bis = AdresseBis.ID != Guid.Empty ? AdresseBis.Zuname + ' ' + AdresseBis.Vorname : null;
            // A null status widens that side to 0 or Int32.MaxValue, so passing two nulls leaves
            // the step number unfiltered.
            INT32 Programmschritt_von = StatusVon != null ? StatusVon.Nummer : 0;
            INT32 Programmschritt_bis = StatusBis != null ? StatusBis.Nummer : INT32.MaxValue;

            // Besides the arguments, the adapter receives Benutzerfilter.ID, the user filter held
            // by the inherited state.
            Aktivität.DBAL.AktivitätViewDataAdapter dataadapter_von = new Aktivität.DBAL.AktivitätViewDataAdapter(
                Database.ServerConnection,
                Tabellennamen,
                Benutzerfilter.ID,
                DatumVon, DatumBis,
                Verantwortlicher_von, Verantwortlicher_bis,
                Verantwortlicher_Von, Verantwortlicher_Bis,
                Programmschritt_von, Programmschritt_bis
                );

            Aktivität.AktivitätViewList result = new Aktivität.AktivitätViewList(dataadapter_von);
            // Each further filter adds a line after "\n". With only VerantwortlicherBis set, the
            // text becomes "Datum vom … bis …\nVerantwortlicher bis X Y".
            result.Description = "Datum vom " + DatumVon.ToShortDateString() + " bis " + DatumBis.ToShortDateString();
            if (Verantwortlicher_von != null || Verantwortlicher_bis != null)
                result.Description += "\nVerantwortlicher";
            if (Verantwortlicher_von != null) result.Description += " von " + Verantwortlicher_von;
            if (Verantwortlicher_bis != null) result.Description += " bis " + Verantwortlicher_bis;

            if (Verantwortlicher_Von != null || Verantwortlicher_Bis != null)
                result.Description += "\nAdresse";
            if (Verantwortlicher_Von != null) result.Description += " von " + Verantwortlicher_Von;
            if (Verantwortlicher_Bis != null) result.Description += " bis " + Verantwortlicher_Bis;

            // The status line appears only when both bounds are given; a single status bound still
            // filters but is not mentioned in the description.
            if (StatusVon != null && StatusBis != null)
                result.Description += "\nStatus von '" + StatusVon.Bezeichnung + "' bis '" + StatusBis.Bezeichnung + "'";
            return result;
        }

        public Rechnungsanschrift.RechnungsanschriftViewList RechnungsanschriftViewList(Kontakt.KontaktItemView Kunde)
        {
            // Uses the shared registered adapter and passes the customer to the list rather than
            // to the adapter.
            return new Rechnungsanschrift.RechnungsanschriftViewList((Rechnungsanschrift.DBAL.RechnungsanschriftViewDataAdapter)GetDataAdapter(Tabellennamen.Rechnungsanschriften), Kunde);
        }

        /// <summary>
        /// A new adapter is built per call for the supplier number and fetch direction; no
        /// Description is set.
        /// </summary>
        public Einkaufskondition.EinkaufskonditionViewList EinkaufskonditionViewList(int Lieferantennummer, DAL.Common.DBAL.FetchDirection FetchDir)
        {
            Einkaufskondition.DBAL.EinkaufskonditionViewDataAdapter dataadapter = new Einkaufskondition.DBAL.EinkaufskonditionViewDataAdapter(Database.ServerConnection, Tabellennamen, Lieferantennummer, FetchDir);
            Einkaufskondition.EinkaufskonditionViewList einkvl = new Einkaufskondition.EinkaufskonditionViewList(dataadapter);
            return einkvl;
        }

        /// <summary>
        /// Same pattern as the supplier conditions, keyed by customer number.
        /// </summary>
        public Verkaufskondition.VerkaufskonditionViewList VerkaufskonditionViewList(int Kundennummer, DAL.Common.DBAL.FetchDirection FetchDir)
        {
            Verkaufskondition.DBAL.VerkaufskonditionViewDataAdapter dataadapter = new Verkaufskondition.DBAL.VerkaufskonditionViewDataAdapter(Database.ServerConnection, Tabellennamen, Kundennummer, FetchDir);
            Verkaufskondition.VerkaufskonditionViewList verkvl = new Verkaufskondition.VerkaufskonditionViewList(dataadapter);
            return verkvl;
        }

        /// <summary>
        /// Same pattern again, keyed by representative number.
        /// </summary>
        public Vertreterprovision.VertreterprovisionViewList VertreterprovisionViewList(int Vertreternummer, DAL.Common.DBAL.FetchDirection FetchDir)
        {
            Vertreterprovision.DBAL.VertreterprovisionViewDataAdapter dataadapter = new Vertreterprovision.DBAL.VertreterprovisionViewDataAdapter(Database.ServerConnection, Tabellennamen, Vertreternummer, FetchDir);
            Vertreterprovision.VertreterprovisionViewList verkvl = new Vertreterprovision.VertreterprovisionViewList(dataadapter);
            return verkvl;
        }

        public Rechnungsjournal.RechnungsjournalViewList RechnungsjournalViewList()
        {
            // Unfiltered journal over the shared adapter registered in the constructor.
            return new Rechnungsjournal.RechnungsjournalViewList((Rechnungsjournal.DBAL.RechnungsjournalViewDataAdapter)GetDataAdapter(Tabellennamen.Rechnungsjournal));
        }

        /// <summary>
        /// The filtered journal gets its own adapter. For 100, 200 and Taeglich the description is
        /// "Täglich\nVon Rechnungsnummer 100 bis 200"; any other variant is labelled "Alle".
        /// </summary>
        public Rechnungsjournal.RechnungsjournalViewList RechnungsjournalViewList(int VonRechnungsnummer, int BisRechnungsnummer, Rechnungsjournal.RechnungsjournalVariante Variante)
        {
            Rechnungsjournal.DBAL.RechnungsjournalViewDataAdapter dataadapter = new Rechnungsjournal.DBAL.RechnungsjournalViewDataAdapter(Database.ServerConnection, Tabellennamen, VonRechnungsnummer, BisRechnungsnummer, Variante);
            Rechnungsjournal.RechnungsjournalViewList rjvl = new Rechnungsjournal.RechnungsjournalViewList(dataadapter);
            rjvl.Description = Variante == Rechnungsjournal.RechnungsjournalVariante.Taeglich ? "Täglich" : "Alle";
            rjvl.Description += "\nVon Rechnungsnummer " + VonRechnungsnummer.ToString() + " bis " + BisRechnungsnummer.ToString();
            return rjvl;
        }

        /// <summary>
        /// Every get returns a new list object wrapping the same shared adapter.
        /// </summary>
        public Rechnungsjournal.KundenKontoItemViewList KundenKontoViewList
        {
            get { return new Rechnungsjournal.KundenKontoItemViewList((Rechnungsjournal.DBAL.KundenKontoViewDataAdapter)GetDataAdapter(Tabellennamen.Kundenkonten)); }
        }

        public Rechnungsjournal.OffenePostenViewList OffenePostenViewList(bool AlleRechnungen, Kontakt.KontaktItemView AdressFilter)
        {
            // Only the address's Nummer reaches the adapter, so AdressFilter must be a non-null
            // contact.
            Rechnungsjournal.DBAL.OffenePostenViewDataAdapter dataadapter = new DAL.Rechnungsjournal.DBAL.OffenePostenViewDataAdapter(Database.ServerConnection, Tabellennamen, AlleRechnungen, AdressFilter.Nummer);
            return new Rechnungsjournal.OffenePostenViewList(dataadapter);
        }

        public Rechnungsjournal.ProvisionViewList ProvisionViewList
        {
            get { return new Rechnungsjournal.ProvisionViewList((Rechnungsjournal.DBAL.ProvisionViewDataAdapter)GetDataAdapter(Tabellennamen.Provisionen)); }
        }

        public Kontakt.KundeninfoViewList Kundeninformationen(Kontakt.KontaktItemView Kunde)
        {
            Kontakt.DBAL.KundeninfoViewDataAdapter dataadapter = new DAL.Kontakt.DBAL.KundeninfoViewDataAdapter(Database.ServerConnection, Tabellennamen, Kunde.ID);
            Kontakt.KundeninfoViewList ninfovl = new Kontakt.KundeninfoViewList(dataadapter);
            // The list comes back already sorted by Art.
            ninfovl.SortColumn = Kontakt.KundeninfoViewListSortColumns.Art;
            return ninfovl;
        }

        /* Auftrag */
        public Auftrag.KopfzeileViewList BestellViewList(Kontakt.KontaktItemView Kunde)
        {
            // Orders are always queried with Guid.Empty as the invoice type.
            Auftrag.DBAL.KopfzeileViewDataAdapter dataadapter = new DAL.Auftrag.DBAL.KopfzeileViewDataAdapter(Database.ServerConnection, Tabellennamen, Kopfzeilenart.Bestellung, Kunde.ID, Guid.Empty);
            Auftrag.KopfzeileViewList kzvl = new Auftrag.KopfzeileViewList(dataadapter);
            kzvl.Description = "Bestellungen";
            // The supplier name is appended unless the argument is the KeineAdresse instance.
            if (Kunde != DAL.Kontakt.KontaktItemView.KeineAdresse) kzvl.Description += " bei " + Kunde.Name;
            return kzvl;
        }

        public Auftrag.KopfzeileViewList AngebotViewList(Kontakt.KontaktItemView Kunde, bool VomArchiv)
        {
            // Forwards with Guid.Empty as the invoice type. Note the argument order here is
            // (Kunde, VomArchiv, Rechnungsart), while AuftragViewList takes (Kunde, Rechnungsart,
            // VomArchiv).
            return AngebotViewList(Kunde, VomArchiv, Guid.Empty);
        }

        public Auftrag.KopfzeileViewList AngebotViewList(Kontakt.KontaktItemView Kunde, bool VomArchiv, Guid Rechnungsart)
        {
            // VomArchiv selects between the archived and the current offer kind for the adapter.
            Auftrag.DBAL.KopfzeileViewDataAdapter dataadapter = new DAL.Auftrag.DBAL.KopfzeileViewDataAdapter(Database.ServerConnection, Tabellennamen, VomArchiv ? Kopfzeilenart.ArchiviertesAngebot : Kopfzeilenart.Angebot, Kunde.ID, Rechnungsart);
            Auftrag.KopfzeileViewList kzvl = new Auftrag.KopfzeileViewList(dataadapter);
            kzvl.Description = VomArchiv ? "Archivierte Angebote" : "Angebote";
            if (Kunde != DAL.Kontakt.KontaktItemView.KeineAdresse) kzvl.Description += " von " + Kunde.Name;
            return kzvl;
        }

        /// <summary>
        /// Material lists are queried with Guid.Empty as the invoice type, the same way as orders.
        /// </summary>
        public Auftrag.KopfzeileViewList MaterialViewList(Kontakt.KontaktItemView Kunde)
        {
            Auftrag.DBAL.KopfzeileViewDataAdapter dataadapter = new DAL.Auftrag.DBAL.KopfzeileViewDataAdapter(Database.ServerConnection, Tabellennamen, Kopfzeilenart.Material, Kunde.ID, Guid.Empty);
            Auftrag.KopfzeileViewList kzvl = new Auftrag.KopfzeileViewList(dataadapter);
            kzvl.Description = "Materiallisten ";
            if (Kunde != DAL.Kontakt.KontaktItemView.KeineAdresse) kzvl.Description += " von " + Kunde.Name;
            return kzvl;
        }

        public Auftrag.KopfzeileViewList AuftragViewList(Kontakt.KontaktItemView Kunde, bool VomArchiv)
        {
            // Forwards with Guid.Empty as the invoice type.
            return AuftragViewList(Kunde, Guid.Empty, VomArchiv);
        }

        /// <summary>
        /// Unlike the offer and order lists, this accepts a null Kunde: the adapter then gets
        /// Guid.Empty as the customer ID and the description gets no name.
        /// </summary>
        public Auftrag.KopfzeileViewList AuftragViewList(Kontakt.KontaktItemView Kunde, Guid Rechnungsart, bool VomArchiv)
        {
            Auftrag.DBAL.KopfzeileViewDataAdapter dataadapter;
            if (Kunde != null)
                dataadapter = new DAL.Auftrag.DBAL.KopfzeileViewDataAdapter(Database.ServerConnection, Tabellennamen, VomArchiv ? Kopfzeilenart.ArchiviertesAuftrag : Kopfzeilenart.Auftrag, Kunde.ID, Rechnungsart);
            else
                dataadapter = new DAL.Auftrag.DBAL.KopfzeileViewDataAdapter(Database.ServerConnection, Tabellennamen, VomArchiv ? Kopfzeilenart.ArchiviertesAuftrag : Kopfzeilenart.Auftrag, Guid.Empty, Rechnungsart);
            Auftrag.KopfzeileViewList kzvl = new Auftrag.KopfzeileViewList(dataadapter);
            kzvl.Description = VomArchiv ? "Archivierte Aufträge" : "Aufträge";
            if (Kunde != null && Kunde != DAL.Kontakt.KontaktItemView.KeineAdresse) kzvl.Description += " von " + Kunde.Name;
            return kzvl;
        }

        /// <summary>
        /// Same as the overload above, with a status range VonStatus..BisStatus passed on to the
        /// adapter.
        /// </summary>
        public Auftrag.KopfzeileViewList AuftragViewList(Kontakt.KontaktItemView Kunde, Guid Rechnungsart, bool VomArchiv, Int32 VonStatus, Int32 BisStatus)
        {
            Auftrag.DBAL.KopfzeileViewDataAdapter dataadapter;
            if (Kunde != null)
                dataadapter = new DAL.Auftrag.DBAL.KopfzeileViewDataAdapter(Database.ServerConnection, Tabellennamen, VomArchiv ? Kopfzeilenart.ArchiviertesAuftrag : Kopfzeilenart.Auftrag, Kunde.ID, Rechnungsart, VonStatus, BisStatus);
            else
                dataadapter = new DAL.Auftrag.DBAL.KopfzeileViewDataAdapter(Database.ServerConnection, Tabellennamen, VomArchiv ? Kopfzeilenart.ArchiviertesAuftrag : Kopfzeilenart.Auftrag, Guid.Empty, Rechnungsart, VonStatus, BisStatus);
            Auftrag.KopfzeileViewList kzvl = new Auftrag.KopfzeileViewList(dataadapter);
            kzvl.Description = VomArchiv ? "Archivierte Aufträge" : "Aufträge";
            if (Kunde != null && Kunde != DAL.Kontakt.KontaktItemView.KeineAdresse) kzvl.Description += " von " + Kunde.Name;
            return kzvl;
        }

        public Auftrag.KopfzeileViewList AuftragViewList(bool VomArchiv)
        {
            // Uses the AlleAdressen contact for the customer; its Name is appended to the
            // description, since it is not KeineAdresse.
            return AuftragViewList(Kontakt.KontaktItemView.AlleAdressen, VomArchiv);
        }

        public Auftrag.KopfzeileViewList KopfzeileViewList(Kopfzeilenart _Kopfzeilenart)
        {
            // Int32.MinValue..Int32.MaxValue makes the row filter below admit every
            // Verwaltungsnummer.
            return KopfzeileViewList(_Kopfzeilenart, Int32.MinValue, Int32.MaxValue);
        }

        /// <summary>
        /// Builds the unfiltered list for the kind via the KeineAdresse overloads, then narrows it
        /// client-side with a RowFilter.
        /// </summary>
        public Auftrag.KopfzeileViewList KopfzeileViewList(Kopfzeilenart _Kopfzeilenart, Int32 VerwaltungsnummerVon, Int32 VerwaltungsnummerBis)
        {
            Auftrag.KopfzeileViewList kzvl;
            switch (_Kopfzeilenart)
            {
                case Kopfzeilenart.Angebot:
                    kzvl = AngebotViewList(Kontakt.KontaktItemView.KeineAdresse, false); break;
                case Kopfzeilenart.ArchiviertesAngebot:
                    kzvl = AngebotViewList(Kontakt.KontaktItemView.KeineAdresse, true); break;
                case Kopfzeilenart.ArchiviertesAuftrag:
                    kzvl = AuftragViewList(Kontakt.KontaktItemView.KeineAdresse, true); break;
                case Kopfzeilenart.Auftrag:
                    kzvl = AuftragViewList(Kontakt.KontaktItemView.KeineAdresse, false); break;
                case Kopfzeilenart.Bestellung:
                    kzvl = BestellViewList(Kontakt.KontaktItemView.KeineAdresse); break;
                default:
                    // Kinds without a case, such as Material, return null before any RowFilter is
                    // set, so callers must handle null.
                    return null;
            }
            // For 10 and 20 the filter reads "Verwaltungsnummer >= 10 AND Verwaltungsnummer <=
            // 20"; negative bounds are written with their minus sign.
            kzvl.RowFilter = "Verwaltungsnummer >= " + VerwaltungsnummerVon + " AND Verwaltungsnummer <= " + VerwaltungsnummerBis;
            return kzvl;
        }

        public Auftrag.KopfzeileViewList KopfzeileViewList(Kopfzeilenart _Kopfzeilenart, Guid Rechnungsart)
        {
            return KopfzeileViewList(_Kopfzeilenart, Rechnungsart, Int32.MinValue, Int32.MaxValue);
        }

        public Auftrag.KopfzeileViewList KopfzeileViewList(Kopfzeilenart _Kopfzeilenart, Guid Rechnungsart, Int32 VerwaltungsnummerVon, Int32 VerwaltungsnummerBis)
        {
            // Rechnungsart reaches only the two order kinds; offers and supplier orders are built
            // without it, and unmapped kinds give null.
            switch (_Kopfzeilenart)
            {
                case Kopfzeilenart.Angebot:
                    return AngebotViewList(Kontakt.KontaktItemView.KeineAdresse, false);
                case Kopfzeilenart.ArchiviertesAngebot:
                    return AngebotViewList(Kontakt.KontaktItemView.KeineAdresse, true);
                case Kopfzeilenart.ArchiviertesAuftrag:
                    return AuftragViewList(Kontakt.KontaktItemView.KeineAdresse, Rechnungsart, true);
                case Kopfzeilenart.Auftrag:
                    return AuftragViewList(Kontakt.KontaktItemView.KeineAdresse, Rechnungsart, false);
                case Kopfzeilenart.Bestellung:
                    return BestellViewList(Kontakt.KontaktItemView.KeineAdresse);
                default:
                    return null;
            }
        }

        public Auftrag.KopfzeileViewList KopfzeileViewList(Kopfzeilenart _Kopfzeilenart, Guid Rechnungsart, Int32 Status)
        {
            // Passing Status as both bounds selects that single status.
            return KopfzeileViewList(_Kopfzeilenart, Rechnungsart, Int32.MinValue, Int32.MaxValue, Status, Status);
        }

        public Auftrag.KopfzeileViewList KopfzeileViewList(Kopfzeilenart _Kopfzeilenart, Guid Rechnungsart, Int32 VerwaltungsnummerVon, Int32 VerwaltungsnummerBis, Int32 VonStatus, Int32 BisStatus)
        {
            // The status range is forwarded only for the two order kinds; the other kinds ignore
            // it, and unmapped kinds give null.
            switch (_Kopfzeilenart)
            {
                case Kopfzeilenart.Angebot:
                    return AngebotViewList(Kontakt.KontaktItemView.KeineAdresse, false);
                case Kopfzeilenart.ArchiviertesAngebot:
                    return AngebotViewList(Kontakt.KontaktItemView.KeineAdresse, true);
                case Kopfzeilenart.ArchiviertesAuftrag:
                    return AuftragViewList(Kontakt.KontaktItemView.KeineAdresse, Rechnungsart, true, VonStatus, BisStatus);
                case Kopfzeilenart.Auftrag:
                    return AuftragViewList(Kontakt.KontaktItemView.KeineAdresse, Rechnungsart, false, VonStatus, BisStatus);
                case Kopfzeilenart.Bestellung:
                    return BestellViewList(Kontakt.KontaktItemView.KeineAdresse);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Walks the current, non-archived orders of AlleAdressen. For each whose status text
        /// matches the journal-created status, it builds an AuftragKopfzeile, refreshes it from
        /// that row and Konstanten, and collects the row view. It returns the matched rows,
        /// possibly none.
        /// </summary>
        public ArrayList ErledigteAufträgeArchivieren()
        {
            Auftrag.KopfzeileViewList kzvl = AuftragViewList(Kontakt.KontaktItemView.AlleAdressen, false);
            ArrayList arr = new ArrayList();
            foreach (Auftrag.KopfzeileItemView _kziv in kzvl)
            {
                // The match compares display texts: Status must equal the Bezeichnung of
                // RechnungsJournalsatz_erstellt exactly, case included.
                if (_kziv.Status != Programmsteuerkonstanten.RechnungsJournalsatz_erstellt.Bezeichnung) continue;
                Auftrag.Kopfzeile kz = new DAL.Auftrag.AuftragKopfzeile(this, false);
                kz.Refresh(_kziv, Konstanten);
                arr.Add(_kziv);
            }
            return arr;
        }

        /// <summary>
        /// The description is appended to whatever the new list already holds. Belegart values
        /// without a case leave it unchanged.
        /// </summary>
        public Auftrag.BelegViewList BelegViewList(Konfiguration.Belegart _Belegart, Int32 VerwaltungsnummerVon, Int32 VerwaltungsnummerBis, Int32 BelegnummerVon, Int32 BelegnummerBis)
        {
            Auftrag.DBAL.BelegViewDataAdapter dataadapter = new DAL.Auftrag.DBAL.BelegViewDataAdapter(Database.ServerConnection, Tabellennamen, _Belegart, VerwaltungsnummerVon, VerwaltungsnummerBis, BelegnummerVon, BelegnummerBis);
            Auftrag.BelegViewList blvl = new Auftrag.BelegViewList(dataadapter);
            switch (_Belegart)
            {
                case Konfiguration.Belegart.Lieferanteninformation:
                    blvl.Description += "Bestellungen";
                    break;
                case Konfiguration.Belegart.Kundeninformation:
                    blvl.Description += "Angebote";
                    break;
                case Konfiguration.Belegart.Auftragsbestätigung:
                    blvl.Description += "Auftragsbestätigungen";
                    break;
                case Konfiguration.Belegart.Lieferschein:
                    blvl.Description += "Lieferscheine";
                    break;
                case Konfiguration.Belegart.Rechnung:
                    blvl.Description += "Rechnungen";
                    break;
            }
            return blvl;
        }

        public Auftrag.BelegViewList BelegViewList(Konfiguration.Belegart _Belegart)
        {
            Auftrag.DBAL.BelegViewDataAdapter dataadapter = new DAL.Auftrag.DBAL.BelegViewDataAdapter(Database.ServerConnection, Tabellennamen, _Belegart);
            Auftrag.BelegViewList blvl = new Auftrag.BelegViewList(dataadapter);
            // Seeds the description with the inherited Bezeichnung; the kind text is concatenated
            // with no separator, so "Firma" and Rechnung give "FirmaRechnungen".
            blvl.Description = Bezeichnung;
            switch (_Belegart)
            {
                case Konfiguration.Belegart.Lieferanteninformation:
                    blvl.Description += "Bestellungen";
                    break;
                case Konfiguration.Belegart.Kundeninformation:
                    blvl.Description += "Angebote";
                    break;
                case Konfiguration.Belegart.Auftragsbestätigung:
                    blvl.Description += "Auftragsbestätigungen";
                    break;
                case Konfiguration.Belegart.Lieferschein:
                    blvl.Description += "Lieferscheine";
                    break;
                case Konfiguration.Belegart.Rechnung:
                    blvl.Description += "Rechnungen";
                    break;
            }
            return blvl;
        }

        /* Lagerbewegungen */

        public Lagerbuchhaltung.LagerbewegungViewList LagerbewegungViewList
        {
            // Every get wraps the shared registered adapter in a new list.
            get { return new Lagerbuchhaltung.LagerbewegungViewList((Lagerbuchhaltung.DBAL.LagerbewegungViewDataAdapter)GetDataAdapter(Tabellennamen.Lagerbewegungen)); }
        }

        public Lagerbuchhaltung.StücklängenViewList StücklängenViewList()
        {
            // Uses the shared adapter registered with Guid.Empty and false, not one tied to an
            // article.
            return new Lagerbuchhaltung.StücklängenViewList((Lagerbuchhaltung.DBAL.StücklängenViewDataAdapter)GetDataAdapter(Tabellennamen.Stücklängen));
        }

        public Lagerbuchhaltung.StücklängenViewList StücklängenViewList(Artikel.ArtikelItemView Artikel, bool UnusedOnly)
        {
            // A new adapter is built per call, limited to this article's ID and optionally to
            // unused entries.
            Lagerbuchhaltung.DBAL.StücklängenViewDataAdapter dataadapter = new Lagerbuchhaltung.DBAL.StücklängenViewDataAdapter(Database.ServerConnection, Tabellennamen, Artikel.ID, UnusedOnly);
            Lagerbuchhaltung.StücklängenViewList stucklvl = new Lagerbuchhaltung.StücklängenViewList(dataadapter);
            stucklvl.Description = "Stücklisteneinträge für Artikel " + Artikel.ArtikelnummerView;
            // With UnusedOnly the prefix yields "Unbenutzte Stücklisteneinträge für Artikel …".
            if (UnusedOnly) stucklvl.Description = "Unbenutzte " + stucklvl.Description;
            return stucklvl;
        }

        /* Inventur */

        public Inventur.InventurViewList InventurViewList()
        {
            // Uses DateTime.MinValue as the key date, and that date also appears in the
            // description.
            return InventurViewList(DateTime.MinValue);
        }

        public Inventur.InventurViewList InventurViewList(DateTime Inventurstichtag)
        {
            // Fixed bounds take the positions the other overload fills from its arguments: Lager
            // 0..999999, Warengruppe 0..999999, then the Lagerplatz and Artikelnummer string
            // ranges.
            Inventur.DBAL.InventurViewDataAdapter dataadapter = new Inventur.DBAL.InventurViewDataAdapter(Database.ServerConnection, Tabellennamen, 0, 999999, 0, 999999, "", "zzzzzz", "", "zzzzzzzzzzzzzzzzzzzz", Inventurstichtag);
            Inventur.InventurViewList inventurvl = new Inventur.InventurViewList(dataadapter);
            inventurvl.Description = "Inventurliste vom " + Inventurstichtag.ToLongDateString();
            return inventurvl;
        }

        public Inventur.InventurViewList InventurViewList(Konstante.KonstanteItemView LagerVon, Konstante.KonstanteItemView LagerBis, Konstante.KonstanteItemView WarengruppVon, Konstante.KonstanteItemView WarengruppeBis, string LagerplatzVon, string LagerplatzBis, string ArtikelnummerVon, string ArtikelnummerBis, DateTime Inventurstichtag)
        {
            // Each Konstante bound contributes only its Nummer, so all four must be non-null.
            Inventur.DBAL.InventurViewDataAdapter dataadapter = new Inventur.DBAL.InventurViewDataAdapter(Database.ServerConnection, Tabellennamen, LagerVon.Nummer, LagerBis.Nummer, WarengruppVon.Nummer, WarengruppeBis.Nummer, LagerplatzVon, LagerplatzBis, ArtikelnummerVon, ArtikelnummerBis, Inventurstichtag);
            Inventur.InventurViewList inventurvl = new Inventur.InventurViewList(dataadapter);
            inventurvl.Description = "Inventurliste vom " + Inventurstichtag.ToLongDateString();
            return inventurvl;
        }

        #endregion

        /// <summary>
        /// Read-only access to the instance created in the constructor.
        /// </summary>
        public Helpers Helpers
        {
            get
            {
                return helpers;
            }
        }
    }

    /// <summary>
    /// Holds default string bounds for an article-number range, fixed in the constructor and
    /// exposed read-only.
    /// </summary>
    [Serializable()]
    public class Helpers
    {
        string Artikelnummervon;
        string Artikelnummerbis;

        public Helpers()
        {
            // Both bounds are strings: "0" and a twenty-digit run of nines.
            Artikelnummervon = "0";
            Artikelnummerbis = "99999999999999999999";
        }

        public string InitArtikelVon
        {
            get
            {
                return Artikelnummervon;
            }
        }
        public string InitArtikelBis
        {
            get
            {
                return Artikelnummerbis;
            }
        }
    } 
}
