/*
 * Builds a printable sales price list of articles and can also export it as a semicolon-separated
 * file. The constructor loads one row per article from VerkaufspreislisteSQLCommand. For each
 * article it then calls getVerkaufsPreise, which leaves condition tiers, graduated prices and the
 * current price-list entry in the fields bisPreise, abPreise and preisliste; the constructor reads
 * these at once to insert tier rows below the article, overwrite its price, or drop it. Three
 * flags choose one of six column layouts, and InitSpalten, Print and Save each branch on them in
 * the same order, so every item array lines up with Spalten index for index. Print and Save both
 * walk the finished list with the shared cursor iIndex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DAL.Common.Reports;
using DBAL;
using DAL.Statistik.DBAL;
using System.Data;
using DAL.Artikel;

namespace DAL.Statistik.Reports
{
    /// <summary>
    /// Report für die Verkaufspreisliste der Artikel
    /// </summary>
    public class Verkaufspreisliste : StatistikReport
    {
        /// <summary>
        /// Company context: supplies the project switches, the database connection, the table
        /// names, and the Artikel objects built in getVerkaufsPreise.
        /// </summary>
        DAL.Firmendaten.FirmenDaten firmenDaten;
        /// <summary>
        /// Selection criteria: sort order, price list, optional customer and the
        /// NurVerkaufskonditionen switch, used both for the query and for the per-article price
        /// lookups.
        /// </summary>
        VerkaufspreislisteReportRestrictions Kriterien;
        /// <summary>
        /// Output rows in display order: each article row is followed directly by any tier rows
        /// inserted for it, and Print and Save index into this list through iIndex.
        /// </summary>
        List<VerkaufspreislisteData> data;
        /// <summary>
        /// When true, every layout gets a trailing Biersteuer column, and only positive beer-tax
        /// values are shown in it.
        /// </summary>
        private bool Getränkebrache;
        /// <summary>
        /// When true, the first column shows the padded Artikelcode instead of the Artikelnummer.
        /// </summary>
        private bool Artikelcode;
        /// <summary>
        /// Only has an effect when Artikelcode is also true: the 20-character padded code is then
        /// split into three columns of 10, 5 and 5 characters.
        /// </summary>
        private bool Artikelcodesplit;

        /// <summary>
        /// Reference date for RefreshVerkauf. It is fixed when the object is created, so every
        /// article is priced for the same day.
        /// </summary>
        DateTime Datum = DateTime.Today;
        #region Konstruktoren
        /// <summary>
        /// Report wird mit den festgelegten Kriterien gedruckt.
        /// </summary>
        /// <param name="fd"></param>
        /// <param name="Kriterien"></param>
        /// <param name="GetränkeBranche"></param>
        public Verkaufspreisliste(DAL.Firmendaten.FirmenDaten fd, VerkaufspreislisteReportRestrictions Kriterien, bool GetränkeBranche) : base(fd)
        {
            firmenDaten = fd;
            this.Kriterien = Kriterien;
            data = new List<VerkaufspreislisteData>();
            Getränkebrache = GetränkeBranche;
            // Case-sensitive substring test on the Report_Getränke switch text; the token is used
            // exactly as it stands.
            Artikelcode = firmenDaten.Projektschalter(DAL.Konstante.ProjektschalterID.Report_Getränke).IndexOf("VELNOLOR")!=-1;
            // Reads the same switch text as above, so a single switch value can enable both the
            // code column and its split.
            Artikelcodesplit = firmenDaten.Projektschalter(DAL.Konstante.ProjektschalterID.Report_Getränke).IndexOf("ARTIKELCODESPLIT") != -1;

            Überschrift = "Artikelverkaufspreisliste vom " + DateTime.Today.ToShortDateString();
			ListenbeschreibungText = "";
			// Builds the description block with \n line breaks: sort criterion, then price list
			// number and name.
			Listenbeschreibung = "Sortiert nach: " + Kriterien.Sortierkriterium+"\nPreisliste: "+Kriterien.PreislisteNummer+" "+Kriterien.Preislistebezeichung;
            // The customer line is added only when a customer is chosen; that customer's ID is
            // also passed to RefreshVerkauf for each article.
            if (Kriterien.Kunde != null)
                Listenbeschreibung += "\nfür Kunde: " + Kriterien.Kunde.Nummer + "\n" + Kriterien.Kunde.Name + ", " + Kriterien.Kunde.Adresse;

            // Runs the main article query with the criteria; this reader is consumed completely
            // before any price lookup starts.
            VerkaufspreislisteSQLCommand cmd = new VerkaufspreislisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, Kriterien);
            System.Data.IDataReader reader = cmd.ExecuteReader();

            while(reader.Read())
            {
                VerkaufspreislisteData r = new VerkaufspreislisteData();

                r.Warengruppenummer = Convert.ToString(reader["Warengruppenummer"]);
                r.Warengruppebezeichnung = Convert.ToString(reader["Warengruppebezeichnung"]);
                r.Artikelnummer = Convert.ToString(reader["Artikelnummer"]);
                r.Artikelbezeichnung = Convert.ToString(reader["Artikelbezeichnung"]);
                r.MatchCode = Convert.ToString(reader["Matchcode"]);
                r.Verkaufspreis = Convert.ToDouble(reader["Verkaufspreis"]);
                r.Menge = Convert.ToDouble(reader["Menge"]);
                r.VRMengeeinheit = Convert.ToString(reader["VRMengeeinheit"]);
                r.VPMenge = Convert.ToDouble(reader["VPMenge"]);
                r.VPMengeeinheit = Convert.ToString(reader["VPMengeeinheit"]);
                r.Biersteuer = Convert.ToDouble(reader["Biersteuer"]);
                r.ArtikelID = Convert.ToString(reader["ArtikelID"]);
                // Left-padding to 20 characters guarantees the Substring(0,10), (10,5) and (15,5)
                // calls in Print and Save stay in range. For example, "ABC" becomes 17 spaces plus
                // "ABC", which splits into "", "" and "ABC" after Trim; only the first 20
                // characters of a longer code appear in the split layout.
                r.Artikelcode = Convert.ToString(reader["Artikelcode"]).PadLeft(20,' ');

                data.Add(r);
            }
            // Closed before the per-article lookups below, which open further readers on
            // fd.Database.ServerConnection.
            reader.Close();

            // Preise aus Konditionen holen
			for (iIndex = 0; iIndex < data.Count; iIndex++)
			{
				// getVerkaufsPreise returns true if any price source exists for the article; it
				// also refills bisPreise, abPreise and preisliste, which the branches below read
				// before the next call.
				if (getVerkaufsPreise(data[iIndex].ArtikelID))
				{
					// With NurVerkaufskonditionen set, only articles that have condition tiers
					// stay in the list; abPreise and the price-list entry are ignored in this
					// branch.
					if (Kriterien.NurVerkaufskonditionen)
					{
						if (bisPreise.Count > 0)	// Es sind bisPreise vorhanden!
						{
							foreach (VerkaufsPreise pr in bisPreise)
							{
								VerkaufsPreise vp = (VerkaufsPreise)pr;

								// getVerkaufsPreise leaves each BisMenge either positive or set to
								// 0 for the last tier, so these entries pass this test.
								if (vp.BisMenge > -1)
								{
									VerkaufspreislisteData r = new VerkaufspreislisteData();
									// Label choice, for example with tiers up to 10 and 50: the
									// first row reads "Staffelpreis bis 10" and the last, whose
									// BisMenge was set to 0, reads "darüber". A single tier keeps
									// this default text.
									r.Artikelbezeichnung = "Staffelpreis lt. Vereinbarung ";
									if (vp.BisMenge == 0)
									{
										if (bisPreise.Count != 1)
											r.Artikelbezeichnung = "darüber";
									}
									else
										r.Artikelbezeichnung = "Staffelpreis bis " + vp.BisMenge.ToString();
									// The discount goes into the WGRP column with the format
									// ##0.0, so 12.5 becomes "12.5 %" and 5 becomes "5.0 %". A
									// zero discount leaves the column empty.
									if (vp.Konditionenrabatt != 0)
										r.Warengruppenummer = vp.Konditionenrabatt.ToString("##0.0") + " %";
									// Only the tier row carries the tier price; the article row
									// above it keeps the price from the main query.
									r.Verkaufspreis = vp.Preis;

									// Incrementing before Insert places the tier row right after
									// the current row. The loop's own increment then skips past
									// it. Example: [A,B] with two tiers on A becomes [A,t1,t2,B]
									// with iIndex 2, and the next pass starts at B.
									iIndex++;
									data.Insert(iIndex, r);
								}
							}
						}
						else
						{
							// After RemoveAt, the next article moves into this index; the
							// decrement cancels the loop increment so that article is not skipped.
							data.RemoveAt(iIndex);
							iIndex--;
						}
					}
					else
					{
						// Without the NurVerkaufskonditionen filter, condition tiers take
						// precedence: when any exist, the price-list entry and the abPreise rows
						// are not used for this article.
						if (bisPreise.Count > 0)	// Es sind bisPreise vorhanden!
						{
							foreach (VerkaufsPreise pr in bisPreise)
							{
								VerkaufsPreise vp = (VerkaufsPreise)pr;

								if (vp.BisMenge > -1)
								{
									VerkaufspreislisteData r = new VerkaufspreislisteData();
									r.Artikelbezeichnung = "Staffelpreis lt. Vereinbarung ";
									if (vp.BisMenge == 0)
									{
										if (bisPreise.Count != 1)
											r.Artikelbezeichnung = "darüber";
									}
									else
										r.Artikelbezeichnung = "Staffelpreis bis " + vp.BisMenge.ToString();
									if (vp.Konditionenrabatt != 0)
										r.Warengruppenummer = vp.Konditionenrabatt.ToString("##0.0") + " %";
									r.Verkaufspreis = vp.Preis;

									iIndex++;
									data.Insert(iIndex, r);
								}
							}
						}
						else
						{
							// The current price-list entry replaces the queried price, quantity
							// and unit text on the article row itself.
							if (preisliste != null)
							{
								data[iIndex].Verkaufspreis = preisliste.Verkaufspreis;
								data[iIndex].Menge = preisliste.Verrechnungsmenge;
								data[iIndex].VRMengeeinheit = preisliste.VerrechnungsmengeEinheit.Bezeichnung;
							}
							// Each graduated price becomes its own row labelled with its minimum
							// quantity, inserted in the same way as the tier rows above.
							foreach (VerkaufsPreise pr in abPreise)
							{
								VerkaufsPreise vp = (VerkaufsPreise)pr;

								VerkaufspreislisteData r = new VerkaufspreislisteData();
								r.Artikelbezeichnung = "Staffelpreis ab " + vp.AbMenge.ToString();
								r.Verkaufspreis = vp.Preis;

								iIndex++;
								data.Insert(iIndex, r);
							}
						}
					}
				}
				else
				{
					// With NurVerkaufskonditionen set, an article without any price source is
					// dropped, using the same index correction as above.
					if (Kriterien.NurVerkaufskonditionen)
					{
						data.RemoveAt(iIndex);
						iIndex--;
					}
					else if (Kriterien.PreislisteNummer>0)
					{
						// Fallback when no price source was found and a price list number above
						// zero is selected: the price list row is read directly for this article,
						// with Kriterien.Preisliste passed as a string.
						VerkaufspreislistePreislisteLesenSQLCommand cmdPLP = new VerkaufspreislistePreislisteLesenSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen,
							data[iIndex].ArtikelID, this.Kriterien.Preisliste.ToString());
						IDataReader readerPLP = cmdPLP.ExecuteReader();
						// If no row is found, the article keeps the price, quantity and unit from
						// the main query.
						if (readerPLP.Read())
						{
							data[iIndex].Verkaufspreis = Convert.ToDouble(readerPLP["Verkaufspreis"]);
							data[iIndex].Menge = Convert.ToDouble(readerPLP["Menge"]);
							data[iIndex].VRMengeeinheit = Convert.ToString(readerPLP["VRMengeeinheit"]);
						}
						// Closed before the next article's lookup opens its own readers.
						readerPLP.Close();
					}
				}
			}

            // Columns are created after the rows; the layout depends only on the three flags, not
            // on the data.
            Spalten = InitSpalten();

        }

        /// <summary>
        /// Called once per page and returns true while rows remain. Page 1 resets iIndex and draws
        /// the report header; later pages continue from where the previous call left iIndex.
        /// </summary>
        protected override bool Print(int Pagenumber)
        {
            float Offset = Margins.Top;

            if (Pagenumber == 1)
            {
                iIndex = 0;
                Offset = DrawReportHeader(Offset);
            }
            Offset = DrawPageHeader(Offset);

            while (iIndex < data.Count)
            {
                // A row is drawn only if a StandardFont line height still fits above
                // Margins.Bottom. Otherwise the page is closed with a rule and true is returned,
                // leaving iIndex on this row so the next page starts with it.
                if (Offset + TextHeight(StandardFont) > Margins.Bottom)
                {
                    (Offset) = DrawHorizontalLine(Offset);
                    return true;
                }
                VerkaufspreislisteData r = data[iIndex];
                object[] items;
                // This branch order and the element order in each array must match InitSpalten,
                // because DrawItemsLine pairs items with Spalten by position.
                if (Getränkebrache)
                {
                    if (Artikelcode)
                    {
                        if (Artikelcodesplit)
                        {
                            // Zero prices, quantities and VP quantities show as blank cells.
                            // Prices use #,##0.00, so 1234.5 appears as 1,234.50 with the current
                            // culture's separators.
                            items = new object[] { r.Artikelcode.Substring(0, 10).Trim(), r.Artikelcode.Substring(10, 5).Trim(), r.Artikelcode.Substring(15, 5).Trim(), " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim(), r.Biersteuer > 0 ? r.Biersteuer.ToString("#,##0.00") : "" };
                        }
                        else
                        {
                            items = new object[] { r.Artikelcode.Trim(), " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim(), r.Biersteuer > 0 ? r.Biersteuer.ToString("#,##0.00") : "" };
                        }
                    }
                    else
                    {
                        // A non-empty Artikelnummer must parse as Int32, or Convert.ToInt32
                        // throws; an empty one prints as a blank cell.
                        items = new object[] { r.Artikelnummer != "" ? Convert.ToInt32(r.Artikelnummer) : (object)"", " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "" , r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim(), r.Biersteuer > 0 ? r.Biersteuer.ToString("#,##0.00") : "" };
                    }
                }
                else
                {
                    if (Artikelcode)
                    {
                        if (Artikelcodesplit)
                        {
                            items = new object[] { r.Artikelcode.Substring(0, 10).Trim(), r.Artikelcode.Substring(10, 5).Trim(), r.Artikelcode.Substring(15, 5).Trim(), " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim() };
                        }
                        else
                        {
                            items = new object[] { r.Artikelcode.Trim(), " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim() };
                        }
                    }
                    else
                    {
                        items = new object[] { r.Artikelnummer != "" ? Convert.ToInt32(r.Artikelnummer) : (object)"", " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "" , r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim()};
                    }
                }
                // Item rows are drawn with SmallFont, while the fit check above measures
                // StandardFont.
                Offset = DrawItemsLine(items, MLReport.SmallFont, Offset);
                iIndex++;
            }
            // The footer count is data.Count, so it includes inserted tier rows and excludes
            // removed articles.
            Offset += 5;
            Offset = DrawHorizontalLine(Offset);
            Offset = DrawTextLine(data.Count + " Sätze gelistet", MLReport.StandardFont, Offset);

            // false tells the caller that this was the last page.
            return false;
        }

        #endregion Konstruktoren

        #region Hilfsmethoden
        /// <summary>
        /// Writes the same rows as Print to fileName, replacing any existing file and using
        /// Encoding.Default; every field, including the last, is followed by ";".
        /// </summary>
        public void Save(string fileName)
        {
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fileName, false, Encoding.Default))
            {
                for (int j = 0; j < Spalten.Length; j++)
                {
                    // Spacer columns have blank headings and are skipped. The data loop below uses
                    // the same test, so headings and fields stay aligned.
                    if (Spalten[j].Bezeichnung.Trim() != "")
                    {
                        writer.Write(Spalten[j].Bezeichnung);
                        writer.Write(";");
                    }
                }
                writer.WriteLine();

                // Resets the shared cursor. Calling Save between two Print calls would therefore
                // move the paging position.
                iIndex = 0;
                while (iIndex < data.Count)
                {
                    object[] items;
                    VerkaufspreislisteData r = data[iIndex];
                    // Same layout branches as Print, so items[j] matches Spalten[j] in the column
                    // loop below.
                    if (Getränkebrache)
                    {
                        if (Artikelcode)
                        {
                            if (Artikelcodesplit)
                            {
                                items = new object[] { r.Artikelcode.Substring(0, 10).Trim(), r.Artikelcode.Substring(10, 5).Trim(), r.Artikelcode.Substring(15, 5).Trim(), " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim(), r.Biersteuer > 0 ? r.Biersteuer.ToString("#,##0.00") : "" };
                            }
                            else
                            {
                                items = new object[] { r.Artikelcode.Trim(), " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim(), r.Biersteuer > 0 ? r.Biersteuer.ToString("#,##0.00") : "" };
                            }
                        }
                        else
                        {
                            items = new object[] { r.Artikelnummer != "" ? Convert.ToInt32(r.Artikelnummer) : (object)"", " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim(), r.Biersteuer > 0 ? r.Biersteuer.ToString("#,##0.00") : "" };
                        }
                    }
                    else
                    {
                        if (Artikelcode)
                        {
                            if (Artikelcodesplit)
                            {
                                items = new object[] { r.Artikelcode.Substring(0, 10).Trim(), r.Artikelcode.Substring(10, 5).Trim(), r.Artikelcode.Substring(15, 5).Trim(), " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim() };
                            }
                            else
                            {
                                items = new object[] { r.Artikelcode.Trim(), " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "", r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim() };
                            }
                        }
                        else
                        {
                            items = new object[] { r.Artikelnummer != "" ? Convert.ToInt32(r.Artikelnummer) : (object)"", " ", r.Artikelbezeichnung.Trim(), " ", r.Warengruppenummer, r.Verkaufspreis != 0 ? r.Verkaufspreis.ToString("#,##0.00") : "", r.Menge != 0 ? (object)r.Menge : "" , r.VRMengeeinheit.Trim(), r.VPMenge != 0 ? (object)r.VPMenge : "", r.VPMengeeinheit.Trim()};
                        }
                    }
                    for (int j = 0; j < Spalten.Length; j++)
                    {
                        if (Spalten[j].Bezeichnung.Trim() != "")
                        {
                            // Values are written through their ToString, so Menge and VPMenge
                            // appear unformatted, while prices keep the #,##0.00 text built above.
                            writer.Write(items[j]);
                            writer.Write(";");
                        }
                    }
                    writer.WriteLine();

                    iIndex++;
                }

                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Spalten bereitstellen
        /// </summary>
        /// <returns></returns>
        private Spalte[] InitSpalten()
        {
            // Returns 13, 11 or 11 columns with the beer-tax flag (split code, plain code, article
            // number) and 12, 10 or 10 without it, matching the item arrays in Print and Save. The
            // one-width columns with empty headings act as spacers.
            Spalte[] s;
            if (Getränkebrache)
            {
                if (Artikelcode)
                {
                    if (Artikelcodesplit)
                    {
                        s = new Spalte[13];
                        // The three code parts get separate headings matching the 10/5/5 character
                        // split of the padded code.
                        s[0] = new Spalte("Artikel", 15, false, false, MLReport.sfRight);
                        s[1] = new Spalte("Size", 10, false, false, MLReport.sfRight);
                        s[2] = new Spalte("Col", 10, false, false, MLReport.sfRight);
                        s[3] = new Spalte("", 1, false, false, MLReport.sfLeft);
                        s[4] = new Spalte("Artikelbezeichnung", 60, false, true, MLReport.sfLeftTrim);
                        s[5] = new Spalte("", 1, false, false, MLReport.sfLeft);
                        s[6] = new Spalte("WGRP", 15, false, false, MLReport.sfRight);
                        s[7] = new Spalte("Verkaufspreis", 25, false, false, MLReport.sfRight);
                        s[8] = new Spalte("Menge", 15, false, false, MLReport.sfRight);
                        s[9] = new Spalte("ME", 15, false, false, MLReport.sfLeftTrim);
                        s[10] = new Spalte("VP-Menge", 20, false, false, MLReport.sfRight);
                        s[11] = new Spalte("VP-ME", 15, false, false, MLReport.sfLeftTrim);
                        s[12] = new Spalte("Biersteuer", 20, false, false, MLReport.sfRight);
                    }
                    else
                    {
                        s = new Spalte[11];
                        // A single column with width 20 for the unsplit, trimmed code.
                        s[0] = new Spalte("Artikelcode", 20, false, false, MLReport.sfRight);
                        s[1] = new Spalte("", 1, false, false, MLReport.sfLeft);
                        s[2] = new Spalte("Artikelbezeichnung", 60, false, true, MLReport.sfLeftTrim);
                        s[3] = new Spalte("", 1, false, false, MLReport.sfLeft);
                        s[4] = new Spalte("WGRP", 15, false, false, MLReport.sfRight);
                        s[5] = new Spalte("Verkaufspreis", 25, false, false, MLReport.sfRight);
                        s[6] = new Spalte("Menge", 15, false, false, MLReport.sfRight);
                        s[7] = new Spalte("ME", 15, false, false, MLReport.sfLeftTrim);
                        s[8] = new Spalte("VP-Menge", 20, false, false, MLReport.sfRight);
                        s[9] = new Spalte("VP-ME", 15, false, false, MLReport.sfLeftTrim);
                        s[10] = new Spalte("Biersteuer", 20, false, false, MLReport.sfRight);
                    }
                }
                else
                {
                    s = new Spalte[11];
                    // Built with the four-argument Spalte constructor, unlike the other columns.
                    s[0] = new Spalte("Artikel", 15, false, MLReport.sfRight);
                    s[1] = new Spalte("", 1, false, false, MLReport.sfLeft);
                    s[2] = new Spalte("Artikelbezeichnung", 60, false, true, MLReport.sfLeftTrim);
                    s[3] = new Spalte("", 1, false, false, MLReport.sfLeft);
                    s[4] = new Spalte("WGRP", 15, false, false, MLReport.sfRight);
                    s[5] = new Spalte("Verkaufspreis", 25, false, false, MLReport.sfRight);
                    s[6] = new Spalte("Menge", 15, false, false, MLReport.sfRight);
                    s[7] = new Spalte("ME", 15, false, false, MLReport.sfLeftTrim);
                    s[8] = new Spalte("VP-Menge", 20, false, false, MLReport.sfRight);
                    s[9] = new Spalte("VP-ME", 15, false, false, MLReport.sfLeftTrim);
                    s[10] = new Spalte("Biersteuer", 20, false, false, MLReport.sfRight);
                }                
            }
            else
            {
               // Same column sets as the beer-tax branch above, just without the final Biersteuer
               // column.
               if (Artikelcode)
                {
                    if (Artikelcodesplit)
                    {
                        s = new Spalte[12];
                        s[0] = new Spalte("Artikel", 15, false, false, MLReport.sfRight);
                        s[1] = new Spalte("Size", 10, false, false, MLReport.sfRight);
                        s[2] = new Spalte("Col", 10, false, false, MLReport.sfRight);
                        s[3] = new Spalte("", 1, false, false, MLReport.sfLeft);
                        s[4] = new Spalte("Artikelbezeichnung", 60, false, true, MLReport.sfLeftTrim);
                        s[5] = new Spalte("", 1, false, false, MLReport.sfLeft);
                        s[6] = new Spalte("WGRP", 15, false, false, MLReport.sfRight);
                        s[7] = new Spalte("Verkaufspreis", 25, false, false, MLReport.sfRight);
                        s[8] = new Spalte("Menge", 15, false, false, MLReport.sfRight);
                        s[9] = new Spalte("ME", 15, false, false, MLReport.sfLeftTrim);
                        s[10] = new Spalte("VP-Menge", 20, false, false, MLReport.sfRight);
                        s[11] = new Spalte("VP-ME", 15, false, false, MLReport.sfLeftTrim);
                    }
                    else
                    {
                        s = new Spalte[10];
                        s[0] = new Spalte("Artikelcode", 20, false, false, MLReport.sfRight);
                        s[1] = new Spalte("", 1, false, false, MLReport.sfLeft);
                        s[2] = new Spalte("Artikelbezeichnung", 60, false, true, MLReport.sfLeftTrim);
                        s[3] = new Spalte("", 1, false, false, MLReport.sfLeft);
                        s[4] = new Spalte("WGRP", 15, false, false, MLReport.sfRight);
                        s[5] = new Spalte("Verkaufspreis", 25, false, false, MLReport.sfRight);
                        s[6] = new Spalte("Menge", 15, false, false, MLReport.sfRight);
                        s[7] = new Spalte("ME", 15, false, false, MLReport.sfLeftTrim);
                        s[8] = new Spalte("VP-Menge", 20, false, false, MLReport.sfRight);
                        s[9] = new Spalte("VP-ME", 15, false, false, MLReport.sfLeftTrim);
                    }
                }
                else
                {
                    s = new Spalte[10];
                    s[0] = new Spalte("Artikel", 15, false, MLReport.sfRight);
                    s[1] = new Spalte("", 1, false, false, MLReport.sfLeft);
                    s[2] = new Spalte("Artikelbezeichnung", 60, false, true, MLReport.sfLeftTrim);
                    s[3] = new Spalte("", 1, false, false, MLReport.sfLeft);
                    s[4] = new Spalte("WGRP", 15, false, false, MLReport.sfRight);
                    s[5] = new Spalte("Verkaufspreis", 25, false, false, MLReport.sfRight);
                    s[6] = new Spalte("Menge", 15, false, false, MLReport.sfRight);
                    s[7] = new Spalte("ME", 15, false, false, MLReport.sfLeftTrim);
                    s[8] = new Spalte("VP-Menge", 20, false, false, MLReport.sfRight);
                    s[9] = new Spalte("VP-ME", 15, false, false, MLReport.sfLeftTrim);
                }                

            }
            return s;
        }

        /// <summary>
        /// Results of the most recent getVerkaufsPreise call, replaced on every call and read by
        /// the constructor right after it.
        /// </summary>
        List<VerkaufsPreise> bisPreise;
        List<VerkaufsPreise> abPreise;
        PreislisteItem preisliste;

        /// <summary>
        /// Loads the article's sales data for the chosen customer, price list and Datum, then
        /// collects condition tiers into bisPreise and graduated prices into abPreise. The return
        /// value tells whether a condition, a graduated price or a price-list entry exists.
        /// </summary>
        private bool getVerkaufsPreise(string artikelID)
        {
            // Fresh lists on every call, so values from the previous article cannot carry over.
            bisPreise = new List<VerkaufsPreise>();
			abPreise = new List<VerkaufsPreise>();

			DAL.Artikel.Artikel artikel = new DAL.Artikel.Artikel(firmenDaten);
			// Guid.Empty stands in for the customer when none is selected; the third identifier is
			// always passed as Guid.Empty.
			artikel.RefreshVerkauf(new Guid(artikelID), Kriterien.Kunde == null ? Guid.Empty : Kriterien.Kunde.ID, Guid.Empty, Kriterien.Preisliste, Datum);

			if (artikel.AktuelleVerkaufskondition != null)
			{
				// Tiers 1 to 5 are checked in order. A tier is kept only if its upper quantity is
				// positive and it has a non-zero price or a non-zero discount.
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_1 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_1;
					v.Preis = artikel.AktuelleVerkaufskondition.Verkaufspreis_1;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_1;
					if (v.Preis != 0 || v.Konditionenrabatt != 0)
						bisPreise.Add(v);
				}
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_2 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_2;
					v.Preis = artikel.AktuelleVerkaufskondition.Verkaufspreis_2;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_2;
					if (v.Preis != 0 || v.Konditionenrabatt != 0)
						bisPreise.Add(v);
				}
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_3 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_3;
					v.Preis = artikel.AktuelleVerkaufskondition.Verkaufspreis_3;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_3;
					if (v.Preis != 0 || v.Konditionenrabatt != 0)
						bisPreise.Add(v);
				}
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_4 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_4;
					v.Preis = artikel.AktuelleVerkaufskondition.Verkaufspreis_4;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_4;
					if (v.Preis != 0 || v.Konditionenrabatt != 0)
						bisPreise.Add(v);
				}
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_5 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_5;
					v.Preis = artikel.AktuelleVerkaufskondition.Verkaufspreis_5;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_5;
					if (v.Preis != 0 || v.Konditionenrabatt != 0)
						bisPreise.Add(v);
				}
			}

			// Graduated prices 1 to 10 are kept only when both the minimum quantity and the price
			// are positive.
			if (artikel.Artikelstaffelpreise != null)
			{
				if (artikel.Artikelstaffelpreise.Ab_Menge1 > 0 && artikel.Artikelstaffelpreise.Preis1 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge1;
					v.Preis = artikel.Artikelstaffelpreise.Preis1;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge2 > 0 && artikel.Artikelstaffelpreise.Preis2 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge2;
					v.Preis = artikel.Artikelstaffelpreise.Preis2;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge3 > 0 && artikel.Artikelstaffelpreise.Preis3 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge3;
					v.Preis = artikel.Artikelstaffelpreise.Preis3;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge4 > 0 && artikel.Artikelstaffelpreise.Preis4 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge4;
					v.Preis = artikel.Artikelstaffelpreise.Preis4;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge5 > 0 && artikel.Artikelstaffelpreise.Preis5 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge5;
					v.Preis = artikel.Artikelstaffelpreise.Preis5;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge6 > 0 && artikel.Artikelstaffelpreise.Preis6 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge6;
					v.Preis = artikel.Artikelstaffelpreise.Preis6;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge7 > 0 && artikel.Artikelstaffelpreise.Preis7 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge7;
					v.Preis = artikel.Artikelstaffelpreise.Preis7;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge8 > 0 && artikel.Artikelstaffelpreise.Preis8 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge8;
					v.Preis = artikel.Artikelstaffelpreise.Preis8;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge9 > 0 && artikel.Artikelstaffelpreise.Preis9 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge9;
					v.Preis = artikel.Artikelstaffelpreise.Preis9;
					abPreise.Add(v);
				}
				if (artikel.Artikelstaffelpreise.Ab_Menge10 > 0 && artikel.Artikelstaffelpreise.Preis10 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.AbMenge = artikel.Artikelstaffelpreise.Ab_Menge10;
					v.Preis = artikel.Artikelstaffelpreise.Preis10;
					abPreise.Add(v);
				}
			}

			// Second pass when the first one kept no tiers: it adds tiers that have a positive
			// discount and leaves their Preis unset.
			if (bisPreise.Count == 0 && artikel.AktuelleVerkaufskondition != null)
			{
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_1 > 0 && artikel.AktuelleVerkaufskondition.Rabatt_1 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_1;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_1;
					bisPreise.Add(v);
				}
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_2 > 0 && artikel.AktuelleVerkaufskondition.Rabatt_2 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_2;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_2;
					bisPreise.Add(v);
				}
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_3 > 0 && artikel.AktuelleVerkaufskondition.Rabatt_3 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_3;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_3;
					bisPreise.Add(v);
				}
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_4 > 0 && artikel.AktuelleVerkaufskondition.Rabatt_4 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_4;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_4;
					bisPreise.Add(v);
				}
				if (artikel.AktuelleVerkaufskondition.Bis_Menge_5 > 0 && artikel.AktuelleVerkaufskondition.Rabatt_5 > 0)
				{
					VerkaufsPreise v = new VerkaufsPreise();
					v.BisMenge = artikel.AktuelleVerkaufskondition.Bis_Menge_5;
					v.Konditionenrabatt = artikel.AktuelleVerkaufskondition.Rabatt_5;
					bisPreise.Add(v);
				}
			}
			// The last kept tier becomes open-ended with BisMenge 0, which the constructor shows
			// as "darüber". For example, tiers 10 and 50 become 10 and 0.
			if (bisPreise.Count > 0)
				bisPreise[bisPreise.Count - 1].BisMenge = 0;

            // The current price-list entry may be null; the constructor then skips the price
            // overwrite.
            preisliste = artikel.AktuellePreisliste;            

			// True when any of the three sources is present; false sends the constructor to the
			// removal or direct price-list lookup branch.
			return (preisliste != null || bisPreise.Count>0) || abPreise.Count > 0;
		}

        #endregion Hilfsmethoden

    }
}
