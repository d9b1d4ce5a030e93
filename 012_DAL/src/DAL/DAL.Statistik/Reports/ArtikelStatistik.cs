/*
 * Builds and prints a sales statistic per article or per goods group over a period of up to one
 * year, with the current month, the current period and the same period one year earlier side by
 * side. The constructor does all the data work. It reads position rows from the database and folds
 * consecutive rows into ArtikelStatistikreportData entries in the list data. It also collects each
 * invoice's order discount into auftragsRabatt objects and splices those discounts into data as
 * extra rows. Print then walks data page by page using the base class's iIndex cursor, adding each
 * row into three levels of running sums. It emits a footer whenever the customer or the chosen
 * sort group changes. InitSpalten fixes the column layout, and its order and count must match the
 * item arrays built in Print and in the footer methods.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Auftrag;
using DAL.Stammdaten;
using DAL.Statistik.DBAL;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// Report built on StatistikReport; all row data is prepared once in the constructor, and Print
	/// only renders and sums it, keeping its position and totals in fields between page calls.
	/// </summary>
	public class ArtikelStatistik : StatistikReport
	{
        /// <summary>
        /// Grand totals over every printed row, drawn by DrawReportFooter and cleared at the end of
        /// Print.
        /// </summary>
        private double GesamtMonatMenge;
        private double GesamtMonatWert;
        private double GesamtJahrMenge;
        private double GesamtJahrWert;
        private double GesamtJahrrohaufschlag;
        private double GesamtVorjahrVergleichMenge;
        private double GesamtVorjahrVergleichWert;
        /// <summary>
        /// Totals of the current customer block, drawn by DrawGroupFooter and cleared at each
        /// customer change and at the end of Print.
        /// </summary>
        private double GruppeMonatMenge;
        private double GruppeMonatWert;
        private double GruppeJahrMenge;
        private double GruppeJahrWert;
        private double GruppeJahrRohaufschlag;
        private double GruppeVorjahrVergleichMenge;
        private double GruppeVorjahrVergleichWert;
        /// <summary>
        /// Totals of the outer break group (representative, branch, customer group, sales area or
        /// postcode, depending on Kriterien.Sortierkriterium), drawn by DrawGroup1Footer and
        /// cleared after each such footer.
        /// </summary>
        private double Gruppe1MonatMenge;
        private double Gruppe1MonatWert;
        private double Gruppe1JahrMenge;
        private double Gruppe1JahrWert;
        private double Gruppe1JahrRohaufschlag;
        private double Gruppe1VorjahrVergleichMenge;
        private double Gruppe1VorjahrVergleichWert;
        /// <summary>
        /// Selection criteria; the constructor may shorten DatumBis, and every later method reads
        /// the adjusted value.
        /// </summary>
        private ArtikelReportRestrictions Kriterien;
        /// <summary>
        /// ArtikelStatistikreportData entries in print order, including the inserted order-discount
        /// rows.
        /// </summary>
        private ArrayList data;
        /// <summary>
        /// Suffix for the sort line of the list description; the constructor sets it from the
        /// compression flags.
        /// </summary>
        private string ÜberschriftSortierkriterium = "";
        /// <summary>
        /// Customer number and name of the row printed last; DrawGroupFooter labels its sums with
        /// these, so they must still describe the finished block when it is called.
        /// </summary>
        private int prevKunden = 0;
        private string prevKundenname = "";
        /// <summary>
        /// Key and label of the outer break group of the row printed last; stays 0 when no branch
        /// of the sort criterion sets it, and DrawGroup1Footer draws nothing in that case.
        /// </summary>
        private int prevbreakGroup1 = 0;
        private string prevbreakGroup1Bez = "";
        /// <summary>
        /// Number of printed columns: 10 with the markup columns R-Wert and R-%, 8 without; every
        /// items array and InitSpalten use it.
        /// </summary>
        private int Spaltenzahl = 10;

		/// <summary>
		/// Loads all rows at construction, so the report holds a snapshot of the database at that
		/// moment. The local prevKunden below is separate from the field of the same name, which
		/// only Print uses.
		/// </summary>
		public ArtikelStatistik(FirmenDaten fd, ArtikelReportRestrictions Kriterien)
			: base(fd)
        {
			this.Kriterien = Kriterien;
			data = new ArrayList();
						
			// AktMonat and AktJahr are assigned here and in the cap below, but nothing else in the
			// constructor reads them.
			int MonatBis = Kriterien.DatumBis.Month;
			int JahrBis = Kriterien.DatumBis.Year;
			int AktMonat = MonatBis;
			int AktJahr = JahrBis -1;
			int DatumVon = 0;
			int DatumBis = 0;
			int DatumVongesamt = 0;
			int DatumBisgesamt = 0;
			int Datum = 0;
            string prevArtikelnummer = "";
            string prevPLZ = "";
            int prevWarengruppenummer = 0;
            int prevKunden = 0;

            // Allearechnungen holds one discount record per invoice number, so an invoice's order
            // discount counts once no matter how many positions it has. Rabatteinanderegruppiert
            // merges those records per sort key (postcode, customer, or 0 for article sort).
            SortedList<int, auftragsRabatt> Allearechnungen = new SortedList<int, auftragsRabatt>();
            SortedList<int, auftragsRabatt> Rabatteinanderegruppiert = new SortedList<int, auftragsRabatt>();

            // Column count is decided before anything else because InitSpalten at the end and
            // every items array in printing depend on it.
            if (Kriterien.Rohaufschlag)
            {
                Spaltenzahl = 10;
            }
            else
            {
                Spaltenzahl = 8;
            }

            // Caps the period at one year: DatumBis becomes the last day of the month before
            // DatumVon's month one year later, at 23:59:59. E.g. DatumVon on the 15th of March of
            // year Y: AddYears(1) gives the 15th of March Y+1, and subtracting 15 days gives the
            // last day of February Y+1. Kriterien is written back so that headers and the cover
            // sheet show the capped date.
            if (Kriterien.DatumBis.Date > Kriterien.DatumVon.AddYears(1).Date)
            {
                Kriterien.DatumBis = Kriterien.DatumVon.AddYears(1);
                Kriterien.DatumBis = Kriterien.DatumBis.AddDays(-Kriterien.DatumBis.Day);
                Kriterien.DatumBis = new DateTime(Kriterien.DatumBis.Year, Kriterien.DatumBis.Month, Kriterien.DatumBis.Day, 23, 59, 59);
                this.Kriterien = Kriterien;
                MonatBis = this.Kriterien.DatumBis.Month;
                JahrBis = this.Kriterien.DatumBis.Year;
                AktMonat = MonatBis;
                AktJahr = JahrBis - 1;
            }
            // Period limits as year*100+month. Subtracting 100 moves back exactly one year in the
            // same month, e.g. March of Y is Y*100+3 and March of Y−1 is Y*100+3−100. These give
            // the prior-year window DatumVon..DatumBis.
            DatumVongesamt = (Kriterien.DatumVon.Year * 100) + Kriterien.DatumVon.Month;
            DatumBisgesamt = (Kriterien.DatumBis.Year * 100) + Kriterien.DatumBis.Month;
            DatumVon = DatumVongesamt - 100;
            DatumBis = DatumBisgesamt - 100;

            ArtikelStatistikreportData gruppe;

            // Rows are loaded only when compressing on article number or on goods group; with
            // neither flag data stays empty and the report prints only empty totals.
            if (Kriterien.ArtikelnummerVerdichten || Kriterien.WarengruppeVerdichten)
            {
                ArtikelStatistikSQLCommand cmd = new ArtikelStatistikSQLCommand(((FirmenStammdaten)fd).Database.ServerConnection, ((FirmenStammdaten)fd).Tabellennamen, Kriterien);
                IDataReader r = cmd.ExecuteReader();

                // Placeholder so that gruppe is assigned before the first row; it is replaced by a
                // real entry on the first row, because the previous-value trackers start empty.
                gruppe = new ArtikelStatistikreportData();
                while (r.Read())
                {
                    #region rabatte

                    // Each invoice's order discount is recorded on the first position row seen for
                    // that invoice and ignored for its other positions.
                    if (!Allearechnungen.ContainsKey(Convert.ToInt32(r["Rechnungsnummer"])))
                    {
                        auftragsRabatt neuerAufrag = new auftragsRabatt();
                        neuerAufrag.Rechnungsnummer = (Convert.ToInt32(r["Rechnungsnummer"]));
                        // The sort number becomes the merge key for discounts: always 0 for
                        // article sort, the postcode parsed as int for postcode sort (the PLZ
                        // value must be numeric or int.Parse throws), otherwise the customer
                        // number.
                        if (Kriterien.Sortierkriterium == "Artikelnummer")
                        {
                            neuerAufrag.SortNummer = 0;
                        }
                        else if (Kriterien.Sortierkriterium == "Postleitzahl")
                        {
                            neuerAufrag.SortNummer = int.Parse(Convert.ToString(r["PLZ"]));
                        }
                        else
                        {
                            neuerAufrag.SortNummer = (Convert.ToInt32(r["Kundennummer"]));
                        }
                        // A negative Auftragsrabatt is a percentage of the order value, e.g. −5 on
                        // an Auftragswert of 200 gives 200 * −5 / 100 = −10. A positive value is
                        // an absolute amount, so 10 also becomes −10. In both cases the discount
                        // enters the sums as a negative value.
                        double kondition = Convert.ToDouble(r["Auftragsrabatt"]);
                        if (kondition < 0)
                        {
                            kondition = Convert.ToDouble(r["Auftragswert"]) * kondition / 100;
                        }
                        else
                        {
                            kondition = -kondition;
                        }
                        // Order types above 10 flip the sign, the same rule applied to the
                        // position values below.
                        if (Convert.ToInt32(r["Auftragsart"]) > 10)
                        {
                            kondition = -kondition;
                        }
                        // The discount is assigned to a period by the invoice date as yyyyMM. The
                        // prior-year window is tested first. The current period needs the full
                        // timestamp at or after DatumVon and the month not after DatumBis, and the
                        // final month also counts into Monat. Invoices outside both windows keep
                        // all three amounts at zero.
                        Datum = Convert.ToInt32(Convert.ToDateTime(r["Rechnungsdatum"]).ToString("yyyyMM"));

                        if (Datum >= DatumVon && Datum <= DatumBis)
                        {
                            neuerAufrag.VorJahr = kondition;
                        }
                        else if (Convert.ToDateTime(r["Rechnungsdatum"]) >= Kriterien.DatumVon && Datum <= DatumBisgesamt)
                        {
                            neuerAufrag.Jahr = kondition;
                            if (Datum == DatumBisgesamt)
                            {
                                neuerAufrag.Monat = kondition;
                            }
                        }

                        Allearechnungen.Add(neuerAufrag.Rechnungsnummer, neuerAufrag);
                    }

                    #endregion
                    // Starts a new entry when the article number changes, or, unless sorting by
                    // article, when the postcode changes, or, unless sorting by article or
                    // postcode, when the customer changes. Consecutive reader rows with the same
                    // key are summed into one entry, so the row order delivered by the query
                    // decides the grouping.
                    if (Kriterien.ArtikelnummerVerdichten)
                    {
                        if (prevArtikelnummer != Convert.ToString(r["ArtikelNummer"])
                                    || (Kriterien.Sortierkriterium != "Artikelnummer"
                                                && (prevPLZ != Convert.ToString(r["PLZ"])
                                                        || (Kriterien.Sortierkriterium != "Postleitzahl" && prevKunden != Convert.ToInt32(r["Kundennummer"])))))
                        {
                            // Before a new entry starts, the previous one is dropped if all six
                            // month, period and prior-year figures round to 0.00. The markup field
                            // is not part of this test.
                            if (data.Count > 0)
                            {
                                gruppe = (ArtikelStatistikreportData)data[data.Count - 1];
                                if (Math.Round(gruppe.laufenderMonatMenge, 2) == 0
                                    && Math.Round(gruppe.laufenderMonatWert, 2) == 0
                                    && Math.Round(gruppe.laufendesJahrMenge, 2) == 0
                                    && Math.Round(gruppe.laufendesJahrWert, 2) == 0
                                    && Math.Round(gruppe.VorjahresvergleichMenge, 2) == 0
                                    && Math.Round(gruppe.VorjahresvergleichWert, 2) == 0)
                                {
                                    data.RemoveAt(data.Count - 1);
                                }
                            }
                            gruppe = new ArtikelStatistikreportData();

                            gruppe.Kundennummer = Convert.ToInt32(r["Kundennummer"]);
                            gruppe.Name = Convert.ToString(r["Vorname"]) + " " + Convert.ToString(r["Zuname"]);
                            gruppe.Vertreternummer = Convert.ToInt32(r["Vertreter1"]);
                            gruppe.Vertretername = Convert.ToString(r["Vertreter1Vorname"]) + " " + Convert.ToString(r["Vertreter1Zuname"]);
                            gruppe.Warengruppenummer = Convert.ToInt32(r["Warengruppenummer"]);
                            gruppe.Warengruppebezeichnung = Convert.ToString(r["Warengruppebezeichnung"]);
                            gruppe.Branchenummer = Convert.ToInt32(r["Branchennummer"]);
                            gruppe.Branchebezeichnung = Convert.ToString(r["Branchenbezeichnung"]);
                            gruppe.Kundengruppenummer = Convert.ToInt32(r["Kundengruppenummer"]);
                            gruppe.Kundengruppebezeichnung = Convert.ToString(r["Kundengruppebezeichnung"]);
                            gruppe.Verkaufsgebietnummer = Convert.ToInt32(r["Verkaufsgebietnummer"]);
                            gruppe.Verkaufsgebietbezeichnung = Convert.ToString(r["Verkaufsgebietbezeichnung"]);
                            gruppe.Artikelnummer = Convert.ToString(r["Artikelnummer"]);
                            gruppe.Artikelbezeichnung = Convert.ToString(r["Artikelbezeichnung"]);
                            gruppe.PLZBezeichnung = Convert.ToString(r["PLZ"]);

                            data.Add(gruppe);
                        }
                    }
                    // Same break and drop logic as above, keyed on the goods group number instead
                    // of the article number.
                    if (Kriterien.WarengruppeVerdichten)
                    {
                        if (prevWarengruppenummer != Convert.ToInt32(r["Warengruppenummer"])
                                    || (Kriterien.Sortierkriterium != "Artikelnummer"
                                                && (prevPLZ != Convert.ToString(r["PLZ"])
                                                        || (Kriterien.Sortierkriterium != "Postleitzahl" && prevKunden != Convert.ToInt32(r["Kundennummer"])))))
                        {
                            if (data.Count > 0)
                            {
                                gruppe = (ArtikelStatistikreportData)data[data.Count - 1];
                                if (Math.Round(gruppe.laufenderMonatMenge, 2) == 0
                                    && Math.Round(gruppe.laufenderMonatWert, 2) == 0
                                    && Math.Round(gruppe.laufendesJahrMenge, 2) == 0
                                    && Math.Round(gruppe.laufendesJahrWert, 2) == 0
                                    && Math.Round(gruppe.VorjahresvergleichMenge, 2) == 0
                                    && Math.Round(gruppe.VorjahresvergleichWert, 2) == 0)
                                {
                                    data.RemoveAt(data.Count - 1);
                                }
                            }
                            gruppe = new ArtikelStatistikreportData();

                            gruppe.Kundennummer = Convert.ToInt32(r["Kundennummer"]);
                            gruppe.Name = Convert.ToString(r["Vorname"]) + " " + Convert.ToString(r["Zuname"]);
                            gruppe.Vertreternummer = Convert.ToInt32(r["Vertreter1"]);
                            gruppe.Vertretername = Convert.ToString(r["Vertreter1Vorname"]) + " " + Convert.ToString(r["Vertreter1Zuname"]);
                            gruppe.Warengruppenummer = Convert.ToInt32(r["Warengruppenummer"]);
                            gruppe.Warengruppebezeichnung = Convert.ToString(r["Warengruppebezeichnung"]);
                            gruppe.Branchenummer = Convert.ToInt32(r["Branchennummer"]);
                            gruppe.Branchebezeichnung = Convert.ToString(r["Branchenbezeichnung"]);
                            gruppe.Kundengruppenummer = Convert.ToInt32(r["Kundengruppenummer"]);
                            gruppe.Kundengruppebezeichnung = Convert.ToString(r["Kundengruppebezeichnung"]);
                            gruppe.Verkaufsgebietnummer = Convert.ToInt32(r["Verkaufsgebietnummer"]);
                            gruppe.Verkaufsgebietbezeichnung = Convert.ToString(r["Verkaufsgebietbezeichnung"]);
                            gruppe.Artikelnummer = Convert.ToString(r["Artikelnummer"]);
                            gruppe.Artikelbezeichnung = Convert.ToString(r["Artikelbezeichnung"]);
                            gruppe.PLZBezeichnung = Convert.ToString(r["PLZ"]);

                            data.Add(gruppe);
                        }
                    }

                    // A Verrechnungsmenge of 0 is treated as 1 so the value and cost calculations
                    // never divide by zero.
                    double lmenge = Convert.ToDouble(r["Liefermenge"]);
                    double vmenge = Convert.ToDouble(r["Verrechnungsmenge"]);
                    if (vmenge == 0)
                        vmenge = 1;
                    // The sales value comes from Auftrag.Position.Positionswert using price,
                    // quantities, discounts and beer tax. The cost value is quantity times
                    // purchase price per billing unit, and a NaN result counts as zero cost.
                    double lwert = Auftrag.Position.Positionswert(Convert.ToDouble(r["Preis"]), lmenge,
                        vmenge, Convert.ToDouble(r["Konditionenrabatt"]), Convert.ToDouble(r["Sonderrabatt"]), Convert.ToDouble(r["Biersteuer"]));
                    double ewert = lmenge * Convert.ToDouble(r["Einstandspreis"]) / vmenge;
                    if (Double.IsNaN(ewert))
                        ewert = 0;

                    // For order types above 10 the quantity is made negative only if it is
                    // positive, so it ends up negative either way. Value and cost are always
                    // negated, so these rows reduce every total.
                    if (Convert.ToInt32(r["Auftragsart"]) > 10)
                    {
                        if (lmenge > 0)
                        {
                            lmenge *= -1;
                        }
                        lwert *= -1;
                        ewert *= -1;
                    }

                    // Unlike the discount section, the period here comes from the row's Jahr and
                    // Monat columns. The windows are the same: the prior-year window is checked
                    // first, the current period also requires Rechnungsdatum at or after DatumVon,
                    // and the final month adds into the month columns too.
                    Datum = Convert.ToInt32(r["Jahr"]) * 100 + Convert.ToInt32(r["Monat"]);

                    if (Datum >= DatumVon && Datum <= DatumBis)
                    {
                        gruppe.VorjahresvergleichMenge += lmenge;
                        gruppe.VorjahresvergleichWert += lwert;
                    }
                    else if (Convert.ToDateTime(r["Rechnungsdatum"]) >= Kriterien.DatumVon && Datum <= DatumBisgesamt)
                    {
                        gruppe.laufendesJahrMenge += lmenge;
                        gruppe.laufendesJahrWert += lwert;
                        // Markup is value minus cost, summed only for the current period; the
                        // prior year has no markup figure.
                        gruppe.laufendesJahrRohaufschlag += lwert - ewert;
                        if (Datum == DatumBisgesamt)
                        {
                            gruppe.laufenderMonatMenge += lmenge;
                            gruppe.laufenderMonatWert += lwert;
                        }
                    }

                    // Remember the keys of this row so the next row can tell whether it continues
                    // the same entry.
                    prevArtikelnummer = Convert.ToString(r["ArtikelNummer"]);
                    prevWarengruppenummer = Convert.ToInt32(r["Warengruppenummer"]);
                    prevPLZ = Convert.ToString(r["PLZ"]);
                    prevKunden = Convert.ToInt32(r["Kundennummer"]);
                }
                r.Close();
            }
            // The last entry is never followed by a break, so the drop test for an all-zero entry
            // is repeated once after the loop.
            if (data.Count > 0)
            {
                gruppe = (ArtikelStatistikreportData)data[data.Count - 1];
                if (Math.Round(gruppe.laufenderMonatMenge, 2) == 0
                   && Math.Round(gruppe.laufenderMonatWert, 2) == 0
                   && Math.Round(gruppe.laufendesJahrMenge, 2) == 0
                   && Math.Round(gruppe.laufendesJahrWert, 2) == 0
                   && Math.Round(gruppe.VorjahresvergleichMenge, 2) == 0
                   && Math.Round(gruppe.VorjahresvergleichWert, 2) == 0)
                {
                    data.RemoveAt(data.Count - 1);
                }
            }

            #region die Rabatte

            //Von gesamtbetrag jeder Rechnung subrabatt auf Warengruppe oder Preis.
            foreach (var item in Allearechnungen.Values)
            {
                // Discount records are merged per sort key. The first record for a key becomes the
                // accumulator itself, and later records for the same key add their three amounts
                // into it. Invoices whose discount is zero in all periods are skipped, so a key
                // with only such invoices gets no discount row.
                auftragsRabatt AuftragsRab = item;

                if (AuftragsRab.VorJahr == 0d && AuftragsRab.Jahr == 0d && AuftragsRab.Monat == 0d)
                {
                    continue;
                }

                if (!Rabatteinanderegruppiert.ContainsKey(AuftragsRab.SortNummer))
                {
                    Rabatteinanderegruppiert.Add(AuftragsRab.SortNummer, AuftragsRab);
                }
                else
                {
                    Rabatteinanderegruppiert[AuftragsRab.SortNummer].VorJahr += AuftragsRab.VorJahr;
                    Rabatteinanderegruppiert[AuftragsRab.SortNummer].Jahr += AuftragsRab.Jahr;
                    Rabatteinanderegruppiert[AuftragsRab.SortNummer].Monat += AuftragsRab.Monat;
                }

            }

            // With article sort every SortNummer is 0, so at most one merged record exists, under
            // key 0. If present, one discount line with article number 999999 and goods group 9999
            // is appended at the end of the list.
            if (Kriterien.Sortierkriterium == "Artikelnummer")
            {
                if (Rabatteinanderegruppiert.Count == 1)
                {
                    gruppe = new ArtikelStatistikreportData();
                    gruppe.Kundennummer = 0;
                    gruppe.Name = "";
                    gruppe.Vertreternummer = 9999;
                    gruppe.Vertretername = "";
                    gruppe.Warengruppenummer = 9999;
                    gruppe.Warengruppebezeichnung = "Auftragsrabatt";
                    gruppe.Branchenummer = 9999;
                    gruppe.Branchebezeichnung = "";
                    gruppe.Kundengruppenummer = 9999;
                    gruppe.Kundengruppebezeichnung = "";
                    gruppe.Verkaufsgebietnummer = 9999;
                    gruppe.Verkaufsgebietbezeichnung = "";
                    gruppe.Artikelnummer = "999999";
                    gruppe.Artikelbezeichnung = "Auftragsrabatt";
                    gruppe.PLZBezeichnung = "9999";
                    gruppe.VorjahresvergleichMenge = 0;
                    gruppe.VorjahresvergleichWert = Rabatteinanderegruppiert[0].VorJahr;
                    gruppe.laufendesJahrMenge = 0;
                    gruppe.laufendesJahrWert = Rabatteinanderegruppiert[0].Jahr;
                    gruppe.laufendesJahrRohaufschlag = 0;
                    gruppe.laufenderMonatMenge = 0;
                    gruppe.laufenderMonatWert = Rabatteinanderegruppiert[0].Monat;
                    data.Add(gruppe);

                }

                // The merged list is replaced with an empty one once the single article-sort line
                // has been built.
                Rabatteinanderegruppiert = new SortedList<int, auftragsRabatt>();

            }
            else if (Kriterien.Sortierkriterium == "Postleitzahl")
            {
                // Postcode sort: scans data for runs of entries with equal PLZ. When a run ends,
                // either at a postcode change or at the end of the list, a discount row for that
                // postcode is inserted right after the run if one exists.
                int i = 0;
                int plz = 0;
                if (data.Count > 0)
                {
                    plz = ((ArtikelStatistikreportData)data[i]).PLZ;
                    while (i <= data.Count - 1)
                    {
                        // i is advanced first, so data[i] is the entry after the current one and i
                        // == data.Count marks the end of the last run.
                        i++;
                        if (i == data.Count || plz != ((ArtikelStatistikreportData)data[i]).PLZ)
                        {
                            if (Rabatteinanderegruppiert.ContainsKey(plz))
                            {
                                gruppe = new ArtikelStatistikreportData();
                                gruppe.Kundennummer = 0;
                                gruppe.Name = "";
                                gruppe.Vertreternummer = 9999;
                                gruppe.Vertretername = "";
                                gruppe.Warengruppenummer = 9999;
                                gruppe.Warengruppebezeichnung = "Auftragsrabatt";
                                gruppe.Branchenummer = 9999;
                                gruppe.Branchebezeichnung = "";
                                gruppe.Kundengruppenummer = 9999;
                                gruppe.Kundengruppebezeichnung = "";
                                gruppe.Verkaufsgebietnummer = 9999;
                                gruppe.Verkaufsgebietbezeichnung = "";
                                gruppe.Artikelnummer = "999999";
                                gruppe.Artikelbezeichnung = "Auftragsrabatt";
                                // The postcode becomes the row's label, so the row sorts into and
                                // prints with its postcode group.
                                gruppe.PLZBezeichnung = plz.ToString();
                                gruppe.VorjahresvergleichMenge = 0;
                                gruppe.VorjahresvergleichWert = Rabatteinanderegruppiert[plz].VorJahr;
                                gruppe.laufendesJahrMenge = 0;
                                gruppe.laufendesJahrWert = Rabatteinanderegruppiert[plz].Jahr;
                                gruppe.laufendesJahrRohaufschlag = 0;
                                gruppe.laufenderMonatMenge = 0;
                                gruppe.laufenderMonatWert = Rabatteinanderegruppiert[plz].Monat;
                                data.Insert(i, gruppe);
                                // Steps past the inserted row so the scan continues with the first
                                // entry of the next run and does not read the inserted row as a
                                // new postcode.
                                i++;
                            }

                            // At the end of the list there is no next entry to read the key from.
                            if (i < data.Count)
                            {
                                plz = ((ArtikelStatistikreportData)data[i]).PLZ;
                            }
                        }
                    }
                }
            }
            else
            {
                // Customer-based sorts: the same scan, run by customer number. The inserted
                // discount row copies the customer, representative, branch, customer group, sales
                // area and postcode fields of the run's last entry, so it falls into the same
                // customer and outer group breaks when printed.
                int i = 0;
                int kunnr = 0;
                if (data.Count > 0)
                {
                    kunnr = ((ArtikelStatistikreportData)data[i]).Kundennummer;
                    while (i <= data.Count - 1)
                    {
                        i++;
                        if (i == data.Count || kunnr != ((ArtikelStatistikreportData)data[i]).Kundennummer)
                        {
                            if (Rabatteinanderegruppiert.ContainsKey(kunnr))
                            {
                                ArtikelStatistikreportData gruppe1 = (ArtikelStatistikreportData)data[i - 1];

                                gruppe = new ArtikelStatistikreportData();
                                gruppe.Kundennummer = gruppe1.Kundennummer;
                                gruppe.Name = gruppe1.Name;
                                gruppe.Vertreternummer = gruppe1.Vertreternummer;
                                gruppe.Vertretername = gruppe1.Vertretername;
                                gruppe.Warengruppenummer = 9999;
                                gruppe.Warengruppebezeichnung = "Auftragsrabatt";
                                gruppe.Branchenummer = gruppe1.Branchenummer;
                                gruppe.Branchebezeichnung = gruppe1.Branchebezeichnung;
                                gruppe.Kundengruppenummer = gruppe1.Kundengruppenummer;
                                gruppe.Kundengruppebezeichnung = gruppe1.Kundengruppebezeichnung;
                                gruppe.Verkaufsgebietnummer = gruppe1.Verkaufsgebietnummer;
                                gruppe.Verkaufsgebietbezeichnung = gruppe1.Verkaufsgebietbezeichnung;
                                gruppe.Artikelnummer = "999999";
                                gruppe.Artikelbezeichnung = "Auftragsrabatt";
                                gruppe.PLZBezeichnung = gruppe1.PLZBezeichnung;
                                gruppe.VorjahresvergleichMenge = 0;
                                gruppe.VorjahresvergleichWert = Rabatteinanderegruppiert[kunnr].VorJahr;
                                gruppe.laufendesJahrMenge = 0;
                                gruppe.laufendesJahrWert = Rabatteinanderegruppiert[kunnr].Jahr;
                                gruppe.laufendesJahrRohaufschlag = 0;
                                gruppe.laufenderMonatMenge = 0;
                                gruppe.laufenderMonatWert = Rabatteinanderegruppiert[kunnr].Monat;
                                data.Insert(i, gruppe);


                                i++;
                            }

                            if (i < data.Count)
                            {
                                kunnr = ((ArtikelStatistikreportData)data[i]).Kundennummer;
                            }
                        }
                    }
                }
            }

            #endregion
            // Builds the heading and the two-line list description. The period line and the sort
            // line are separated by "\n", which DrawKopfblatt splits on.
            ÜberschriftSortierkriterium = ", auf Artikelnummer verdichtet";
			if (Kriterien.ArtikelnummerVerdichten)
                ÜberschriftSortierkriterium = ", auf Artikelnummer verdichtet";
            if (Kriterien.WarengruppeVerdichten)
                ÜberschriftSortierkriterium = ", auf Warengruppen verdichtet ";
            Überschrift = "Artikel - Statistik vom " + System.DateTime.Today.ToShortDateString();
            ListenbeschreibungText = "";
            Listenbeschreibung = "Zeitraum vom: " + Kriterien.DatumVon.ToShortDateString() + " - " + Kriterien.DatumBis.ToShortDateString() + 
            	"\nSortiert nach: " + Kriterien.Sortierkriterium + ÜberschriftSortierkriterium;
            // States whether the figures were selected by goods recipient or by invoice recipient.
            if (Kriterien.WarenEmpfaenger)
            {
                Listenbeschreibung += ", nach Warenempfänger";
            }
            else
            {
                Listenbeschreibung += ", nach Rechnungsempfänger";
            }

            // Columns are built last because they read the possibly capped DatumBis and the final
            // Spaltenzahl.
            Spalten = InitSpalten();
		}
		#region Printing and Preview
        /// <summary>
        /// Renders one page and returns true when another page is needed, leaving iIndex at the
        /// next row to print; the final page returns NewPage, which stays false. Row and total
        /// state lives in fields, so the calls must come in page order starting with page 1.
        /// </summary>
        protected override bool Print(int Pagenumber)
        {
            float yPos = Margins.Top;
            bool NewPage = false;
            ArtikelStatistikreportData lastgruppe;

            // Page 1 restarts the cursor and seeds the previous customer and outer-group trackers
            // from the first row, so that no footer fires before the first row.
            if (Pagenumber == 1)
            {
                iIndex = 0;
                if (iIndex < data.Count)
                {
                    lastgruppe = (ArtikelStatistikreportData)data[iIndex];
                    prevKunden = lastgruppe.Kundennummer;
                    prevKundenname = lastgruppe.Name;
	                if(Kriterien.Sortierkriterium == "Vertreter"){
	                    prevbreakGroup1 = lastgruppe.Vertreternummer;
		                prevbreakGroup1Bez = lastgruppe.Vertretername;
		            } else if(Kriterien.Sortierkriterium == "Branche"){
		                prevbreakGroup1 = lastgruppe.Branchenummer;
		                prevbreakGroup1Bez = lastgruppe.Branchebezeichnung;
		            } else if(Kriterien.Sortierkriterium == "Kundengruppe"){
		                prevbreakGroup1 = lastgruppe.Kundengruppenummer;
		                prevbreakGroup1Bez = lastgruppe.Kundengruppebezeichnung;
		            } else if(Kriterien.Sortierkriterium == "Verkaufsgebiet"){
		                prevbreakGroup1 = lastgruppe.Verkaufsgebietnummer;
		                prevbreakGroup1Bez = lastgruppe.Verkaufsgebietbezeichnung;
		            } else if(Kriterien.Sortierkriterium == "Postleitzahl"){
		                prevbreakGroup1 = lastgruppe.PLZ;
		                prevbreakGroup1Bez = lastgruppe.PLZBezeichnung;
		            }
                }
                yPos = DrawReportHeader(yPos);
            }
            if (Pagenumber == 1)
            {
                // With the cover sheet enabled, page 1 holds only the report header and the
                // criteria sheet, and the rows start on page 2.
                if (Kriterien.KopfblattDrucken)
                {
                    yPos = DrawKopfblatt(yPos);
                    return true;
                }
            }
            yPos = DrawPageHeader(yPos, true, SmallFontBold);
            while (iIndex < data.Count)
            {
                #region drawn,group,gruppe etc. things
                // Stops when another standard-height line would cross the bottom margin. iIndex is
                // unchanged, so the same row starts the next page.
                if (yPos + TextHeight(StandardFont) > Margins.Bottom)
                {
                    yPos = DrawHorizontalLine(yPos);
                    return true;
                }

                ArtikelStatistikreportData gruppe = (ArtikelStatistikreportData)data[iIndex];
                // Article sort prints no customer or outer-group breaks inside the loop.
                if (Kriterien.Sortierkriterium == "Artikelnummer")
                {
                }
                else
                {
                    // Customer break: prints the finished customer's sums, labelled with
                    // prevKunden and prevKundenname, and clears them. Postcode sort has no
                    // customer level.
                    if (prevKunden != gruppe.Kundennummer && Kriterien.Sortierkriterium != "Postleitzahl")
                    {
                        yPos = DrawGroupFooter(yPos);
                        yPos += 2;
                        GruppeMonatMenge = 0;
                        GruppeMonatWert = 0;
                        GruppeJahrMenge = 0;
                        GruppeJahrWert = 0;
                        GruppeJahrRohaufschlag = 0;
                        GruppeVorjahrVergleichMenge = 0;
                        GruppeVorjahrVergleichWert = 0;
                    }

                    // grp is the current row's key for the outer break group. It stays 0 for Kunde
                    // sort, which is excluded from this break anyway.
                    int grp = 0;
                    if (Kriterien.Sortierkriterium == "Vertreter")
                        grp = gruppe.Vertreternummer;
                    else if (Kriterien.Sortierkriterium == "Branche")
                        grp = gruppe.Branchenummer;
                    else if (Kriterien.Sortierkriterium == "Kundengruppe")
                        grp = gruppe.Kundengruppenummer;
                    else if (Kriterien.Sortierkriterium == "Verkaufsgebiet")
                        grp = gruppe.Verkaufsgebietnummer;
                    else if (Kriterien.Sortierkriterium == "Postleitzahl")
                        grp = gruppe.PLZ;

                    if (Kriterien.Sortierkriterium != "Kunde")
                    {
                        if (prevbreakGroup1 != grp)
                        {
                            // Outer group break: prints and clears the outer-group sums and moves
                            // the trackers to the new group.
                            yPos = DrawGroup1Footer(yPos);
                            yPos += 2;
                            Gruppe1MonatMenge = 0;
                            Gruppe1MonatWert = 0;
                            Gruppe1JahrMenge = 0;
                            Gruppe1JahrWert = 0;
                            Gruppe1JahrRohaufschlag = 0;
                            Gruppe1VorjahrVergleichMenge = 0;
                            Gruppe1VorjahrVergleichWert = 0;
                            if (Kriterien.Sortierkriterium == "Vertreter")
                            {
                                prevbreakGroup1 = gruppe.Vertreternummer;
                                prevbreakGroup1Bez = gruppe.Vertretername;
                            }
                            else if (Kriterien.Sortierkriterium == "Branche")
                            {
                                prevbreakGroup1 = gruppe.Branchenummer;
                                prevbreakGroup1Bez = gruppe.Branchebezeichnung;
                            }
                            else if (Kriterien.Sortierkriterium == "Kundengruppe")
                            {
                                prevbreakGroup1 = gruppe.Kundengruppenummer;
                                prevbreakGroup1Bez = gruppe.Kundengruppebezeichnung;
                            }
                            else if (Kriterien.Sortierkriterium == "Verkaufsgebiet")
                            {
                                prevbreakGroup1 = gruppe.Verkaufsgebietnummer;
                                prevbreakGroup1Bez = gruppe.Verkaufsgebietbezeichnung;
                            }
                            else if (Kriterien.Sortierkriterium == "Postleitzahl")
                            {
                                prevbreakGroup1 = gruppe.PLZ;
                                prevbreakGroup1Bez = gruppe.PLZBezeichnung;
                            }
                            // For representative sort each new representative starts a new page.
                            // The row is not consumed here and, because the trackers already point
                            // to it, the next page prints it without firing the break again.
                            if (Kriterien.Sortierkriterium == "Vertreter")
                            {
                                prevKunden = gruppe.Kundennummer;
                                prevKundenname = gruppe.Name;
                                return true;
                            }
                        }
                    }
                }

                // Trackers now describe this row, so the next row's break test and any footer
                // drawn before it refer to this row.
                gruppe = (ArtikelStatistikreportData)data[iIndex];
                prevKunden = gruppe.Kundennummer;
                prevKundenname = gruppe.Name;
                if (Kriterien.Sortierkriterium == "Vertreter")
                {
                    prevbreakGroup1 = gruppe.Vertreternummer;
                    prevbreakGroup1Bez = gruppe.Vertretername;
                }
                else if (Kriterien.Sortierkriterium == "Branche")
                {
                    prevbreakGroup1 = gruppe.Branchenummer;
                    prevbreakGroup1Bez = gruppe.Branchebezeichnung;
                }
                else if (Kriterien.Sortierkriterium == "Kundengruppe")
                {
                    prevbreakGroup1 = gruppe.Kundengruppenummer;
                    prevbreakGroup1Bez = gruppe.Kundengruppebezeichnung;
                }
                else if (Kriterien.Sortierkriterium == "Verkaufsgebiet")
                {
                    prevbreakGroup1 = gruppe.Verkaufsgebietnummer;
                    prevbreakGroup1Bez = gruppe.Verkaufsgebietbezeichnung;
                }
                else if (Kriterien.Sortierkriterium == "Postleitzahl")
                {
                    prevbreakGroup1 = gruppe.PLZ;
                    prevbreakGroup1Bez = gruppe.PLZBezeichnung;
                }
                #endregion	
                // Drucke aktuelle Zeile
                object[] items = new object[Spaltenzahl];
                // The article number is converted to int even when goods-group compression
                // overwrites the cell next, so Artikelnummer must hold an integer string; the
                // discount rows use "999999" for this reason.
                items[0] = Convert.ToInt32(gruppe.Artikelnummer);
                items[1] = gruppe.Artikelbezeichnung.Trim();
                if (Kriterien.WarengruppeVerdichten)
                {
                    items[0] = gruppe.Warengruppenummer;
                    items[1] = gruppe.Warengruppebezeichnung;
                }
                // Item order matches InitSpalten: id, text, month quantity and value, period
                // quantity and value, then optional markup value and percent, then prior-year
                // quantity and value.
                items[2] = gruppe.laufenderMonatMenge.ToString("#,##0.00");
                items[3] = gruppe.laufenderMonatWert.ToString("#,##0.00");
                items[4] = gruppe.laufendesJahrMenge.ToString("#,##0.00");
                items[5] = gruppe.laufendesJahrWert.ToString("#,##0.00");
                if (Kriterien.Rohaufschlag)
                {
                    items[6] = gruppe.laufendesJahrRohaufschlag.ToString("#,##0.00");
                    // The percent is markup over cost: value minus markup equals the summed cost.
                    // E.g. value 150 with cost 100 gives markup 50 and 50 * 100 / 100 = 50.00 %. A
                    // cost that rounds to zero prints 0.00 instead of dividing.
                    double rohumsatz = gruppe.laufendesJahrWert - gruppe.laufendesJahrRohaufschlag;
                    if (Math.Round(rohumsatz, 2) == 0)
                    {
                        items[7] = "0.00";
                    }
                    else
                    {
                        items[7] = (gruppe.laufendesJahrRohaufschlag * 100 / rohumsatz).ToString("#,##0.00");
                    }
                    items[8] = gruppe.VorjahresvergleichMenge.ToString("#,##0.00");
                    items[9] = gruppe.VorjahresvergleichWert.ToString("#,##0.00");
                }
                else
                {
                    items[6] = gruppe.VorjahresvergleichMenge.ToString("#,##0.00");
                    items[7] = gruppe.VorjahresvergleichWert.ToString("#,##0.00");
                }

                // Each row adds to the customer, outer-group and grand totals, so every footer
                // shows the sum of the rows printed since its last reset.
                GruppeMonatMenge += gruppe.laufenderMonatMenge;
				GruppeMonatWert += gruppe.laufenderMonatWert;
                GruppeJahrMenge += gruppe.laufendesJahrMenge;
				GruppeJahrWert += gruppe.laufendesJahrWert;
                GruppeJahrRohaufschlag += gruppe.laufendesJahrRohaufschlag;
                GruppeVorjahrVergleichMenge += gruppe.VorjahresvergleichMenge;
                GruppeVorjahrVergleichWert += gruppe.VorjahresvergleichWert;
              
                Gruppe1MonatMenge += gruppe.laufenderMonatMenge;
				Gruppe1MonatWert += gruppe.laufenderMonatWert;
                Gruppe1JahrMenge += gruppe.laufendesJahrMenge;
				Gruppe1JahrWert += gruppe.laufendesJahrWert;
				Gruppe1JahrRohaufschlag += gruppe.laufendesJahrRohaufschlag;
                Gruppe1VorjahrVergleichMenge += gruppe.VorjahresvergleichMenge;
                Gruppe1VorjahrVergleichWert += gruppe.VorjahresvergleichWert;

                GesamtMonatMenge += gruppe.laufenderMonatMenge;
                GesamtMonatWert += gruppe.laufenderMonatWert;
                GesamtJahrMenge += gruppe.laufendesJahrMenge;
                GesamtJahrWert += gruppe.laufendesJahrWert;
                GesamtJahrrohaufschlag += gruppe.laufendesJahrRohaufschlag;
                GesamtVorjahrVergleichMenge += gruppe.VorjahresvergleichMenge;
                GesamtVorjahrVergleichWert += gruppe.VorjahresvergleichWert;
                
                // The row line is only drawn when compressing; without compression data is empty
                // anyway.
                if (Kriterien.ArtikelnummerVerdichten || Kriterien.WarengruppeVerdichten)
                    yPos = DrawItemsLine(items, SmallFont, yPos);
                iIndex ++;

            }
            // After the last row, the open customer and outer-group blocks are closed, since no
            // later row triggers their breaks.
            if (data.Count > 0)
            {
                if (Kriterien.Sortierkriterium != "Postleitzahl")
                {
                    yPos = DrawGroupFooter(yPos);
                }
                if (Kriterien.Sortierkriterium != "Artikelnummer")
                {
                    yPos = DrawGroup1Footer(yPos);
                    yPos += 2;
                    Gruppe1MonatMenge = 0;
                    Gruppe1MonatWert = 0;
                    Gruppe1JahrMenge = 0;
                    Gruppe1JahrWert = 0;
                    Gruppe1JahrRohaufschlag = 0;
                    Gruppe1VorjahrVergleichMenge = 0;
                    Gruppe1VorjahrVergleichWert = 0;
                }
            }
            // Spacing, line and grand totals close the report.
            yPos += 5;
            yPos = DrawHorizontalLine(yPos);
            DrawReportFooter(yPos);

            yPos = Margins.Bottom - TextHeight(StandardFont);

            // Customer and grand totals are cleared so that a later pass starting again at page 1,
            // such as printing after a preview, does not add onto old values.
            GruppeMonatMenge = 0;
            GruppeMonatWert = 0;
            GruppeJahrMenge = 0;
            GruppeJahrWert = 0;
            GruppeJahrRohaufschlag = 0;
            GruppeVorjahrVergleichMenge = 0;
            GruppeVorjahrVergleichWert = 0;
            GesamtMonatMenge = 0;
            GesamtMonatWert = 0;
            GesamtJahrMenge = 0;
            GesamtJahrWert = 0;
            GesamtJahrrohaufschlag = 0;
            GesamtVorjahrVergleichMenge = 0;
            GesamtVorjahrVergleichWert = 0;

            return NewPage;
        }

        /// <summary>
        /// Draws the customer sum line from the Gruppe fields, labelled with prevKunden and a name
        /// cut to 40 characters plus "..." when longer. Nothing is drawn without compression or
        /// under article sort; the returned y is unchanged in those cases.
        /// </summary>
        private float DrawGroupFooter(float CurrY)
		{
            string kundenname = prevKundenname;
            if (prevKundenname.Length > 40) kundenname = prevKundenname.Substring(0, 40) + "...";
            object[] items = new object[Spaltenzahl];
            if (Kriterien.ArtikelnummerVerdichten || Kriterien.WarengruppeVerdichten)
            {        

                items[0] = "";
                items[1] = "";
                items[2] = GruppeMonatMenge.ToString("#,##0.00");
                items[3] = GruppeMonatWert.ToString("#,##0.00");
                items[4] = GruppeJahrMenge.ToString("#,##0.00");
                items[5] = GruppeJahrWert.ToString("#,##0.00");
                if (Kriterien.Rohaufschlag)
                {
                    items[6] = GruppeJahrRohaufschlag.ToString("#,##0.00");
                    double rohumsatz = GruppeJahrWert - GruppeJahrRohaufschlag;
                    if (Math.Round(rohumsatz, 2) == 0)
                    {
                        items[7] = "0.00";
                    }
                    else
                    {
                        items[7] = (GruppeJahrRohaufschlag * 100 / rohumsatz).ToString("#,##0.00");
                    }
                    items[8] = GruppeVorjahrVergleichMenge.ToString("#,##0.00");
                    items[9] = GruppeVorjahrVergleichWert.ToString("#,##0.00");
                }
                else
                {
                    items[6] = GruppeVorjahrVergleichMenge.ToString("#,##0.00");
                    items[7] = GruppeVorjahrVergleichWert.ToString("#,##0.00");
                }
                // The label is drawn at overlinePos, the same y as the sums line, so it fills the
                // empty first two columns on the left of that line.
                CurrY = DrawHorizontalLine(CurrY);
                float overlinePos = CurrY;
                if (Kriterien.Sortierkriterium == "Artikelnummer")
                {
                }
                else
                {
                    if (Kriterien.Sortierkriterium == "Kunde")
                    {
                        CurrY = DrawItemsLine(items, SmallFont, CurrY);
                        CurrY = DrawTextLine("Summe Kunde " + prevKunden + " " + kundenname, SmallFont, overlinePos, sfLeft);
                        CurrY = DrawHorizontalLine(CurrY);
                    }
                    else
                    {
                        CurrY = DrawItemsLine(items, SmallFont, CurrY);
                    }
                    CurrY = DrawTextLine("Summe Kunde " + prevKunden + " " + kundenname, SmallFont, overlinePos, sfLeft);

                }
            }
            return CurrY;
        }
        
		/// <summary>
		/// Draws the outer-group sum line from the Gruppe1 fields under a line, with the label
		/// "Gesamtsumme", the sort criterion and the group key at the same y.
		/// </summary>
		private float DrawGroup1Footer(float CurrY)
		{
			object[] items = new object[Spaltenzahl];
            items[0] = "";
            items[1] = "";
            items[2] = Gruppe1MonatMenge.ToString("#,##0.00");
            items[3] = Gruppe1MonatWert.ToString("#,##0.00");
            items[4] = Gruppe1JahrMenge.ToString("#,##0.00");
            items[5] = Gruppe1JahrWert.ToString("#,##0.00");
            if (Kriterien.Rohaufschlag)
            {
                items[6] = Gruppe1JahrRohaufschlag.ToString("#,##0.00");
                double rohumsatz = Gruppe1JahrWert - Gruppe1JahrRohaufschlag;
                if (Math.Round(rohumsatz, 2) == 0)
                {
                    items[7] = "0.00";
                }
                else
                {
                    items[7] = (Gruppe1JahrRohaufschlag * 100 / rohumsatz).ToString("#,##0.00");
                }
                items[8] = Gruppe1VorjahrVergleichMenge.ToString("#,##0.00");
                items[9] = Gruppe1VorjahrVergleichWert.ToString("#,##0.00");
            }
            else
            {
                items[6] = Gruppe1VorjahrVergleichMenge.ToString("#,##0.00");
                items[7] = Gruppe1VorjahrVergleichWert.ToString("#,##0.00");
            }


            // A key of 0 suppresses the footer. This covers Kunde sort, where no branch sets
            // prevbreakGroup1, and any group whose number is 0.
            if (prevbreakGroup1 != 0)
            {
                CurrY = DrawHorizontalLine(CurrY);
                float overline1Pos = CurrY;

                CurrY = DrawItemsLine(items, SmallFont, CurrY);
                // For postcode sort the label shows only the number, because the description holds
                // the same postcode as text.
                if (Kriterien.Sortierkriterium == "Postleitzahl")
                {
                    CurrY = DrawTextLine("Gesamtsumme " + Kriterien.Sortierkriterium + " " + prevbreakGroup1,
                        SmallFont, overline1Pos, sfLeft);

                }
                else
                {
                    CurrY = DrawTextLine("Gesamtsumme " + Kriterien.Sortierkriterium + " " + prevbreakGroup1
                        + " " + prevbreakGroup1Bez, SmallFont, overline1Pos, sfLeft);
                }
                CurrY = DrawHorizontalLine(CurrY);

            }
            return CurrY;
		}

		#region KopfblattDrucken
        /// <summary>
        /// Grand total line over all printed rows, built like the group footers. It always returns
        /// false, and Print ignores the result.
        /// </summary>
        protected override bool DrawReportFooter(float CurrY)
        {
        	object[] items = new object[Spaltenzahl];
            items[0] = "";
            items[1] = "";
            items[2] = GesamtMonatMenge.ToString("#,##0.00");
            items[3] = GesamtMonatWert.ToString("#,##0.00");
            items[4] = GesamtJahrMenge.ToString("#,##0.00");
            items[5] = GesamtJahrWert.ToString("#,##0.00");
            if (Kriterien.Rohaufschlag)
            {
                items[6] = GesamtJahrrohaufschlag.ToString("#,##0.00");
                double rohumsatz = GesamtJahrWert - GesamtJahrrohaufschlag;
                if (Math.Round(rohumsatz, 2) == 0)
                {
                    items[7] = "0.00";
                }
                else
                {
                    items[7] = (GesamtJahrrohaufschlag * 100 / rohumsatz).ToString("#,##0.00");
                }
                items[8] = GesamtVorjahrVergleichMenge.ToString("#,##0.00");
                items[9] = GesamtVorjahrVergleichWert.ToString("#,##0.00");
            }
            else
            {
                items[6] = GesamtVorjahrVergleichMenge.ToString("#,##0.00");
                items[7] = GesamtVorjahrVergleichWert.ToString("#,##0.00");
            }

            CurrY = DrawHorizontalLine(CurrY);
            float overalllinepos = CurrY;
            CurrY = DrawItemsLine(items, SmallFont, CurrY);
            CurrY = DrawTextLine("Gesamtsumme ", SmallFont, overalllinepos, sfLeft );
            CurrY = DrawHorizontalLine(CurrY);
            return false;
        }
        /*******************Kopfblatt************************/
        private float DrawKopfblatt(float CurrY)
        {
            //Seitennummer in Kopfzeile rechts
            string s = "Seite " + PageNumber.ToString() + "/" + PageCount;
            // The page number "Seite n/m" is drawn right-aligned in the top band, only when
            // actually drawing and the report has more than one page.
            SizeF size = this.g.MeasureString(s, SmallFont);
            RectangleF rect = new RectangleF(Margins.Left - DeviceMargins.leftMargin, CurrY - DeviceMargins.topMargin, Margins.Width, CurrY + size.Height);
            if (Draw && PageCount > 1)
                this.g.DrawString(s, StandardFont, StandardBrush, rect, sfRight);

            String branchenbezeichnung = ProgID + " " + Überschrift;
            branchenbezeichnung = branchenbezeichnung.Trim();
            CurrY = DrawTextLine(branchenbezeichnung, ÜberschriftFont, CurrY);
            SizeF lbsize = this.g.MeasureString(ListenbeschreibungText, StandardFont);
			SizeF firm = this.g.MeasureString("Firma: ",StandardFont);
            // Values of the description and the company line are indented by the wider of the two
            // label widths plus 0.5, so both blocks line up in one column.
            float step = Math.Max(lbsize.Width, firm.Width) + 0.5f;
            if (Listenbeschreibung != "")
            {
                DrawTextLine(ListenbeschreibungText, StandardFont, CurrY);
                // Each "\n"-separated part of Listenbeschreibung gets its own line at the indented
                // position, with the label drawn once on the first line.
                string[] sume = Listenbeschreibung.Split("\n".ToCharArray());
                for (int i = 0; i < sume.Length; i++)
                    CurrY = DrawTextLine(sume[i], StandardFont, Margins.Left + step, CurrY);
                    
            }
            CurrY += 4;
            DrawTextLine("Firma: ", StandardFont, CurrY);
            CurrY = DrawTextLine(Firmenbezeichnung, StandardFontBold, Margins.Left + step, CurrY);
            CurrY += 4;
            // Five-column layout reused for every criteria row: label, colon, from-value, "bis",
            // to-value. The local data array shadows the field data inside this method.
            DAL.Common.Reports.Spalte[] sp = new DAL.Common.Reports.Spalte[5]; //---Die Spalten
            sp[0] = new DAL.Common.Reports.Spalte("", 50, false, sfLeft);
            sp[1] = new DAL.Common.Reports.Spalte("", 2, false, sfLeft);
            sp[2] = new DAL.Common.Reports.Spalte("", 30, false, sfRight);
            sp[3] = new DAL.Common.Reports.Spalte("", 10, false, sfLeft);
            sp[4] = new DAL.Common.Reports.Spalte("", 30, false, sfRight);

            object[] data = new object[5]; //---die Items die pro spalte gedruckt werden sollen
            data[0] = "Artikelnummer von";
            data[1] = ":";
            // Article bounds are shown as unsigned numbers; Convert.ToUInt32 throws when the value
            // is negative or not numeric.
            data[2] = Convert.ToUInt32(Kriterien.ArtikelVon);
            data[3] = "bis";
            data[4] = Convert.ToUInt32(Kriterien.ArtikelBis);
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            // An explicit article list gets its own row in a three-column layout with a wide value
            // column. The unused cells 3 and 4 are blanked before the next row reuses the array.
            if (Kriterien.Artikelnummerliste != "")
            {
	            DAL.Common.Reports.Spalte[] spListe = new DAL.Common.Reports.Spalte[3];
	            spListe[0] = new DAL.Common.Reports.Spalte("", 50, false, sfLeft);
	            spListe[1] = new DAL.Common.Reports.Spalte("", 2, false, sfLeft);
	            spListe[2] = new DAL.Common.Reports.Spalte("", 70, false, sfLeft);
	            data[0] = "Artikelnummern";
	            data[1] = ":";
	            data[2] = Kriterien.Artikelnummerliste;
	            data[3] = "";
	            data[4] = "";
	            CurrY = DrawTableLine(spListe, data, StandardFont, CurrY);
            }
            /**********************************/
            data[0] = "Warengruppe von";
            data[1] = ":";
            data[2] = Kriterien.WarengruppeVon;
            data[3] = "bis";
            data[4] = Kriterien.WarengruppeBis;
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            if (Kriterien.WarenEmpfaenger)
            {
                data[0] = "nach Warenempfänger";
                data[1] = "";
                data[2] = "";
                data[3] = "";
                data[4] = "";
                CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            }
            else
            {
                data[0] = "nach Rechnungsempfänger";
                data[1] = "";
                data[2] = "";
                data[3] = "";
                data[4] = "";
                CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            }
            /**********************************/
            data[0] = "Kundenummer von";
            data[1] = ":";
            data[2] = Kriterien.KundeVon;
            data[3] = "bis";
            data[4] = Kriterien.KundeBis;
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Vertreter von";
            data[1] = ":";
            data[2] = Kriterien.VertreterVon;
            data[3] = "bis";
            data[4] = Kriterien.VertreterBis;
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Branche von";
            data[1] = ":";
            data[2] = Kriterien.BrancheVon;
            data[3] = "bis";
            data[4] = Kriterien.BrancheBis;
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Kundengruppe von";
            data[1] = ":";
            data[2] = Kriterien.KundengruppeVon;
            data[3] = "bis";
            data[4] = Kriterien.KundengruppeBis;
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Verkaufsgebiet von";
            data[1] = ":";
            data[2] = Kriterien.VerkaufsgebietVon;
            data[3] = "bis";
            data[4] = Kriterien.VerkaufsgebietBis;
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Postleitzahl von";
            data[1] = ":";
            data[2] = Kriterien.PLZVon;
            data[3] = "bis";
            data[4] = Kriterien.PLZBis;
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Rohaufschlag drucken";
            data[1] = ":";
            // Flags are shown as J or N followed by "(J/N)".
            if (Kriterien.Rohaufschlag)
            {
                data[2] = "J";
            }
            else
            {
                data[2] = "N";
            }
            data[3] = "(J/N)";
            data[4] = "";
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Zeitraum von";
            data[1] = ":";
            data[2] = Kriterien.DatumVon.ToShortDateString();
            data[3] = "bis";
            data[4] = Kriterien.DatumBis.ToShortDateString();
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Sortierung";
            data[1] = ":";
            data[2] = Kriterien.Sortierkriterium;
            data[3] = "";
            data[4] = "";
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "Kopfblatt drucken";
            data[1] = ":";
            if (Kriterien.KopfblattDrucken)
            {
                data[2] = "J";
            }
            else
            {
                data[2] = "N";
            }
            data[3] = "(J/N)";
            data[4] = "";
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "auf Artikelnummer verdichten";
            data[1] = ":";
            if (Kriterien.ArtikelnummerVerdichten)
            {
                data[2] = "J";
            }
            else
            {
                data[2] = "N";
            }
            data[3] = "(J/N)";
            data[4] = "";
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);
            /**********************************/
            data[0] = "auf Warengruppe verdichten";
            data[1] = ":";
            if (Kriterien.WarengruppeVerdichten)
            {
                data[2] = "J";
            }
            else
            {
                data[2] = "N";
            }
            data[3] = "(J/N)";
            data[4] = "";
            CurrY = DrawTableLine(sp, data, StandardFont, CurrY);

            return CurrY;
        }
        #endregion
        /// <summary>
        /// Builds the column definitions whose count and order the item arrays in Print and the
        /// footers follow. Goods-group compression swaps the first two headers to group number and
        /// group text.
        /// </summary>
        private Spalte[] InitSpalten()
        {
            Spalte[] spalten = new Spalte[Spaltenzahl];
            spalten[0] = new Spalte("ARTNR", 15, false, sfRight);
            spalten[1] = new Spalte("Artikel Bezeichnung", 0, true, false, sfLeftTrim);
            if (Kriterien.WarengruppeVerdichten)
            {
                spalten[0] = new Spalte("WGRP", 15, false, sfRight);
                spalten[1] = new Spalte("Bezeichnung", 0, true, false, sfLeftTrim);
            }
            // Headers carry their period as MM/yy: the month columns use DatumBis, and the period
            // and markup columns use DatumVon to DatumBis.
            spalten[2] = new Spalte("Monat\n" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.ToString("yy") + "\n Menge", 15, false, true, sfRight);
            spalten[3] = new Spalte("Monat\n " + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.ToString("yy") + "\n Wert", 15, false, true, sfRight);
            spalten[4] = new Spalte("Jahr\n " + Kriterien.DatumVon.ToString("MM") + "/" + Kriterien.DatumVon.ToString("yy") + "-" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.ToString("yy") + "\n Menge", 18, false, true, sfRight);
            spalten[5] = new Spalte("Jahr\n " + Kriterien.DatumVon.ToString("MM") + "/" + Kriterien.DatumVon.ToString("yy") + "-" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.ToString("yy") + "\n Wert", 18, false, true, sfRight);
            if (Kriterien.Rohaufschlag)
            {
                spalten[6] = new Spalte("Jahr\n " + Kriterien.DatumVon.ToString("MM") + "/" + Kriterien.DatumVon.ToString("yy") + "-" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.ToString("yy") + "\n R-Wert", 18, false, true, sfRight);
                spalten[7] = new Spalte("Jahr\n " + Kriterien.DatumVon.ToString("MM") + "/" + Kriterien.DatumVon.ToString("yy") + "-" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.ToString("yy") + "\n R-%", 18, false, true, sfRight);
                // Prior-year headers keep the months of DatumVon and DatumBis and take the years
                // one lower via AddYears(-1).
                spalten[8] = new Spalte("Vorjahr\n " + Kriterien.DatumVon.ToString("MM") + "/" + Kriterien.DatumVon.AddYears(-1).ToString("yy") + "-" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.AddYears(-1).ToString("yy") + "\n Menge", 18, false, true, sfRight);
                spalten[9] = new Spalte("Vorjahr\n " + Kriterien.DatumVon.ToString("MM") + "/" + Kriterien.DatumVon.AddYears(-1).ToString("yy") + "-" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.AddYears(-1).ToString("yy") + "\n Wert", 18, false, true, sfRight);
            }
            else
            {
                spalten[6] = new Spalte("Vorjahr\n " + Kriterien.DatumVon.ToString("MM") + "/" + Kriterien.DatumVon.AddYears(-1).ToString("yy") + "-" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.AddYears(-1).ToString("yy") + "\n Menge", 18, false, true, sfRight);
                spalten[7] = new Spalte("Vorjahr\n " + Kriterien.DatumVon.ToString("MM") + "/" + Kriterien.DatumVon.AddYears(-1).ToString("yy") + "-" + Kriterien.DatumBis.ToString("MM") + "/" + Kriterien.DatumBis.AddYears(-1).ToString("yy") + "\n Wert", 18, false, true, sfRight);
            }
            return spalten;
        }
        #endregion

        /// <summary>
        /// Order discount of one invoice with its merge key and its amount per period. After
        /// merging, the first record for a key also carries the summed amounts of every other
        /// invoice with that key.
        /// </summary>
        private class auftragsRabatt
        {
            public int Rechnungsnummer = 0;
            public int SortNummer = 0;
            public double VorJahr = 0d;
            public double Jahr = 0d;
            public double Monat = 0d;
        }
    }
}
