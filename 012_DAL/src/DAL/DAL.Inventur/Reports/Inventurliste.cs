/*
 * Loads inventory rows once, when the object is built, and then prints them over as many pages as
 * needed, one or two rows per item. The constructor runs the query, keeps only items whose
 * absolute difference value reaches the threshold, and builds the description text. InitReport
 * sizes the column layouts from Differenzrechnung and AbwertungDrucken, so both flags must be set
 * before it runs. Print is called once per page and continues from iIndex, Warengruppe and the two
 * sets of running sums, which are kept between calls. It returns true when it stops early for lack
 * of space or with items left over, and on a later call redraws whatever did not fit.
 */
using System;
using System.Collections;
using System.Drawing.Printing;

using DAL;
using DAL.Bestellwesen;
using DAL.Konstante;
using DAL.Firmendaten;
using DAL.Common.Reports;

using DAL.Inventur.DBAL;
using System.Data;

namespace DAL.Inventur.Reports
{
	#region Inventurliste
	/// <summary>
	/// Inventurliste
	/// </summary>
	public class Inventurliste : MLReport
	{
		/// <summary>
		/// Holds the filtered items in the order the query returned them.
		/// </summary>
		private InventurItemView[] Inventureinträge;
        private KonstanteViewList Warengruppen;
		/// <summary>
		/// Selects the layout with old stock and difference columns and a second value row per
		/// item.
		/// </summary>
		public bool Differenzrechnung = false;
		public bool AbwertungDrucken = false;
        /// <summary>
        /// Second header row. It has the same length as Spalten, so one values array can feed
        /// either row.
        /// </summary>
        private Spalte[] Spalten1;

        /// <summary>
        /// Number of the item group that is currently being summed, or -1 when there is none.
        /// </summary>
        int Warengruppe;

        /// <summary>
        /// Per-group sums. They are cleared after each subtotal is drawn.
        /// </summary>
        double Sum_BestandAlt = 0;
        double Sum_Inventurmenge = 0;
        double Sum_Differenzmenge = 0;
        double Sum_WertAlt = 0;
        double Sum_InventurWert = 0;
        double Sum_DifferenzWert = 0;
        double Sum_AbwertungWert = 0;

        /// <summary>
        /// True only when the list is sorted by Lagerplatz or Warengruppe, the only sorts that
        /// produce group subtotals.
        /// </summary>
        bool Absummieren = false;

        /// <summary>
        /// Grand totals over every printed item. They are cleared only after the grand total has
        /// been drawn.
        /// </summary>
        double Ges_Sum_BestandAlt = 0;
        double Ges_Sum_Inventurmenge = 0;
        double Ges_Sum_Differenzmenge = 0;
        double Ges_Sum_WertAlt = 0;
        double Ges_Sum_InventurWert = 0;
        double Ges_Sum_DifferenzWert = 0;
        double Ges_Sum_AbwertungWert = 0;

		public Inventurliste(FirmenDaten fd,
            KonstanteItemView LagerVon, KonstanteItemView LagerBis,
            KonstanteItemView WarengruppVon, KonstanteItemView WarengruppeBis,
			string LagerplatzVon, string LagerplatzBis,
			string ArtikelnummerVon, string ArtikelnummerBis, 
			DateTime Inventurstichtag,
			double Differenzwert,
			InventurViewListSortColumns SortColumn
			) : base()
		{
			this.Überschrift = " Inventurliste vom "+DateTime.Today.ToShortDateString();
            Warengruppen = fd.Konstanten.Warengruppen;
            this.ListenbeschreibungText = "Inventurstichtag:";
            this.Listenbeschreibung = Inventurstichtag.ToLongDateString();
            
            // If both bounds compare equal, one Lager line with its name is shown; otherwise only
            // the two numbers are shown.
            if (LagerVon == LagerBis)
                this.Listenbeschreibung += "\nLager: " + LagerVon.Nummer + " " + LagerVon.Bezeichnung;
            else
                this.Listenbeschreibung += "\nLager von " + LagerVon.Nummer + " bis " + LagerBis.Nummer;

			this.Listenbeschreibung += "\nLagerplatz von "+LagerplatzVon+" bis "+LagerplatzBis;
            this.Listenbeschreibung += "\nWarengruppe von " + WarengruppVon.Nummer + " bis " + WarengruppeBis.Nummer;
			this.Listenbeschreibung += "\nArtikel von "+ArtikelnummerVon.ToString()+" bis "+ArtikelnummerBis.ToString();

			ArrayList itemList = new ArrayList();

            InventurlisteSQLCommand sqlcmd = new InventurlisteSQLCommand(
                fd.Database.ServerConnection,
                fd.Tabellennamen,
				 LagerVon.Nummer,
                 LagerBis.Nummer,
				 WarengruppVon.Nummer, WarengruppeBis.Nummer,
				 LagerplatzVon,
				 LagerplatzBis,
                 ArtikelnummerVon,
                 ArtikelnummerBis,
                 Inventurstichtag,
			     Differenzwert, 
			     SortColumn);

            IDataReader reader = sqlcmd.ExecuteReader();

            try
            {
                // Every column of each row is first read into arr with GetValues; the item itself
                // is then built from the reader.
                while (reader.Read())
                {
                    object[] arr = new object[reader.FieldCount];

                    reader.GetValues(arr);

                    try
                    {
                        // A row whose item cannot be built is dropped without an error. The filter
                        // compares absolute values: with a threshold of 50, an item at -60 is kept
                        // and one at 40 is dropped; a threshold of 0 keeps every item that builds.
                        InventurItemView newitem = new InventurItemView(reader);
                        if (Math.Abs(newitem.Differenzwert) >= Differenzwert)
                            itemList.Add(newitem);
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // Closes the reader even when Read throws.
                reader.Close();
            }

			if ((SortColumn == InventurViewListSortColumns.Lagerplatz) 
				|| (SortColumn == InventurViewListSortColumns.Warengruppe))
				Absummieren = true;

			Inventureinträge = (InventurItemView[]) itemList.ToArray(typeof(InventurItemView));
		}

		protected override void InitReport()
		{
			// The length is 6 fixed columns, plus 3 in difference mode or 2 otherwise, plus 1 for
			// Abwertung. In difference mode with Abwertung that gives 10 columns (indexes 0 to 9),
			// which matches the values[9] writes in Print.
			this.Spalten = new Spalte[6+(Differenzrechnung?3:2)+(AbwertungDrucken?1:0)];
			Spalten1 = null;

			int i=0;
			Spalten[i++] = new Spalte("WGR", 9, false, sfRight);
			Spalten[i++] = new Spalte("", 2, false, sfRight);
			Spalten[i++] = new Spalte("LG-PL.", 18, false, sfLeftTrim);
			Spalten[i++] = new Spalte("Artikel", 15, false, sfRight);
            Spalten[i++] = new Spalte("Bezeichnung", 0, true, true, sfLeftTrim);
            Spalten[i++] = new Spalte("Inventurpreis", 22, false, sfRight);
			if (!Differenzrechnung)
			{
                Spalten[i++] = new Spalte("Inventurmenge", 22, false, sfRight);
                Spalten[i++] = new Spalte("Inventurwert", 22, false, sfRight);
				if (AbwertungDrucken) 
                    Spalten[i++] = new Spalte("Abwertungswert", 22, false, sfRight);
			}
			else
			{
                Spalten[i++] = new Spalte("Bestand ALT", 22, false, sfRight);
                Spalten[i++] = new Spalte("Inventurmenge", 22, false, sfRight);
                Spalten[i++] = new Spalte("Differenzmenge", 22, false, sfRight);
                if (AbwertungDrucken) 
                    Spalten[i++] = new Spalte("Abwertung %", 22, false, sfRight);
			}

			if (Differenzrechnung)
			{
				// In difference mode the second row has headers for the value line: Bemerkung in
				// column 5 and the old, inventory and difference values in columns 6 to 8.
				Spalten1 = new Spalte[Spalten.Length];
				Spalten1[0] = new Spalte("", 9, false, sfRight);
				Spalten1[1] = new Spalte("", 2, false, sfRight);
				Spalten1[2] = new Spalte("Prod-ID", 18, false, sfLeftTrim);
				Spalten1[3] = new Spalte("", 15, false, sfRight);
				Spalten1[4] = new Spalte("", 0, true, true, sfLeftTrim);
				Spalten1[5] = new Spalte("Bemerkung", 22, false, sfRight);
                Spalten1[6] = new Spalte("Wert ALT", 22, false, sfRight);
				Spalten1[7] = new Spalte("Inventurwert", 22, false, sfRight);
				Spalten1[8] = new Spalte("Differenzwert", 22, false, sfRight);
				if (AbwertungDrucken) 
                    Spalten1[9] = new Spalte("Abwertungswert", 22, false, sfRight);
			}
			else
			{
				// Outside difference mode the second row only labels Prod-ID. The remaining
				// headers are empty.
				Spalten1 = new Spalte[Spalten.Length];
				Spalten1[0] = new Spalte("", 10, false, sfRight);
				Spalten1[1] = new Spalte("", 2, false, sfRight);
				Spalten1[2] = new Spalte("Prod-ID", 15, false, sfLeftTrim);
				Spalten1[3] = new Spalte("", 15, false, sfRight);
				Spalten1[4] = new Spalte("", 0, true, true, sfLeftTrim);
				Spalten1[5] = new Spalte("", 22, false, sfRight); 
				Spalten1[6] = new Spalte("", 22, false, sfRight); 
				Spalten1[7] = new Spalte("", 22, false, sfRight); 
				if (AbwertungDrucken) 
                    Spalten1[8] = new Spalte("", 22, false, sfRight);
			}

		    // No group is current until Print reads the first item.
		    Warengruppe = -1;
		}

		protected override float DrawPageHeader(float Y)
		{
			// Page 1 shows no page number here.
			if (PageNumber != 1) Y = DrawPageNumber(Y);
			Y = DrawHorizontalLine(Y);

			Y = DrawItemsLine(Spalten, SmallFontBold, Y);
			if (Spalten1 != null) 
				Y = DrawItemsLine(Spalten1, SmallFontBold, Y);

			Y = DrawHorizontalLine(Y);
			return Y;
		}

		private float DrawSummierung(float CurrY)
		{
			// Needs room for three standard text lines plus 5. If that is not there, it draws
			// nothing, keeps the sums and returns -1 so that the caller ends the page.
			if (CurrY + TextHeight(StandardFont)*3 + 5 > Margins.Bottom) return -1f;

			CurrY = DrawHorizontalLine(CurrY);

            string WarengruppenName = "";

            // Linear lookup of the group's name. It stays empty when no group has that number.
            foreach (KonstanteItemView darl in Warengruppen)
            {
                if (darl.Nummer == Warengruppe)
                {
                    WarengruppenName = darl.Bezeichnung;
                    break;
                }
            }

			DrawTextLine("Summe "+WarengruppenName, SmallFont, CurrY, sfLeft);

            // Only the total columns from index 6 on are filled; the others stay null.
            object[] values = new object[Spalten.Length];

			if (Differenzrechnung)
			{
				// Difference mode prints two lines, quantities first and then values, in the same
				// columns as the item rows.
				values[6] = MengenString(Sum_BestandAlt, 2);
				values[7] = MengenString(Sum_Inventurmenge, 2);
				values[8] = MengenString(Sum_Differenzmenge, 2);

				CurrY = DrawItemsLine(values, SmallFont, CurrY);

				values[6] = MengenString(Sum_WertAlt, 2); 
				values[7] = MengenString(Sum_InventurWert, 2); 
				values[8] = MengenString(Sum_DifferenzWert, 2); 
				if (AbwertungDrucken) 
                    values[9] = MengenString(Sum_AbwertungWert, 2);

				CurrY = DrawItemsLine(values, SmallFont, CurrY);

				CurrY = DrawHorizontalLine(CurrY);
			}
			else
			{
				values[6] = MengenString(Sum_Inventurmenge, 2);
				values[7] = MengenString(Sum_InventurWert, 2); 
				if (AbwertungDrucken) 
                    values[8] = MengenString(Sum_AbwertungWert, 2);

				CurrY = DrawItemsLine(values, SmallFont, CurrY);
			}

			CurrY += 5;

            // Cleared only after drawing, so that the next group starts at zero.
            Sum_BestandAlt = 0;
            Sum_Inventurmenge = 0;
            Sum_Differenzmenge = 0;
            Sum_WertAlt = 0;
            Sum_InventurWert = 0;
            Sum_DifferenzWert = 0;
            Sum_AbwertungWert = 0;

            return CurrY;
		}

        private float DrawGesamtSummierung(float CurrY)
        {
            // Same room check as for the subtotal. On -1 the grand totals stay intact so that the
            // next page can draw them.
            if (CurrY + TextHeight(StandardFont) * 3 + 5 > Margins.Bottom)
                return -1f;

            CurrY = DrawHorizontalLine(CurrY);

            string WarengruppenName = "";

            foreach (KonstanteItemView darl in Warengruppen)
            {
                if (darl.Nummer == Warengruppe)
                {
                    WarengruppenName = darl.Bezeichnung;
                    break;
                }
            }

            DrawTextLine("Gesamtsumme", SmallFont, CurrY, sfLeft);

            object[] values = new object[Spalten.Length];

            if (Differenzrechnung)
            {
                values[6] = MengenString(Ges_Sum_BestandAlt, 2);
                values[7] = MengenString(Ges_Sum_Inventurmenge, 2);
                values[8] = MengenString(Ges_Sum_Differenzmenge, 2);

                CurrY = DrawItemsLine(values, SmallFont, CurrY);

                values[6] = MengenString(Ges_Sum_WertAlt, 2);
                values[7] = MengenString(Ges_Sum_InventurWert, 2);
                values[8] = MengenString(Ges_Sum_DifferenzWert, 2);
                if (AbwertungDrucken)
                    values[9] = MengenString(Ges_Sum_AbwertungWert, 2);

                CurrY = DrawItemsLine(values, SmallFont, CurrY);

                CurrY = DrawHorizontalLine(CurrY);
            }
            else
            {
                values[6] = MengenString(Ges_Sum_Inventurmenge, 2);
                values[7] = MengenString(Ges_Sum_InventurWert, 2);
                if (AbwertungDrucken)
                    values[8] = MengenString(Ges_Sum_AbwertungWert, 2);

                CurrY = DrawItemsLine(values, SmallFont, CurrY);
            }

            CurrY += 5;

            // Cleared after drawing, so that the grand totals are not carried into another print
            // run.
            Ges_Sum_BestandAlt = 0;
            Ges_Sum_Inventurmenge = 0;
            Ges_Sum_Differenzmenge = 0;
            Ges_Sum_WertAlt = 0;
            Ges_Sum_InventurWert = 0;
            Ges_Sum_DifferenzWert = 0;
            Ges_Sum_AbwertungWert = 0;

            return CurrY;
        }

		protected override bool Print(int Pagenumber)
		{
			// Page 1 restarts the item index and all sums, so printing again begins from a clean
			// state.
			if (Pagenumber == 1)
			{
				iIndex=0;

				Sum_BestandAlt = 0;
				Sum_Inventurmenge = 0;
				Sum_Differenzmenge = 0;
				Sum_WertAlt = 0;
				Sum_InventurWert = 0;
				Sum_DifferenzWert = 0;
				Sum_AbwertungWert = 0;
                Ges_Sum_BestandAlt = 0;
                Ges_Sum_Inventurmenge = 0;
                Ges_Sum_Differenzmenge = 0;
                Ges_Sum_WertAlt = 0;
                Ges_Sum_InventurWert = 0;
                Ges_Sum_DifferenzWert = 0;
                Ges_Sum_AbwertungWert = 0;
			}
	
			float Y = Margins.Top;

			if (Pagenumber == 1)
				Y = DrawReportHeader(Y);

			Y = DrawPageHeader(Y);

			Y+=4;

			float retY = this.DrawCutItems(StandardFont, Y);

			// Y moves below whatever DrawCutItems drew only if it advanced past the current Y.
			if (retY > Y) Y=retY+4;

			while (iIndex<Inventureinträge.Length)
			{
				// The first item sets the starting group.
				if (iIndex==0) Warengruppe = Inventureinträge[0].Warengruppe;

				// If less than two standard lines remain, the page ends. iIndex is not advanced,
				// so the same item opens the next page.
				if (Y+TextHeight(StandardFont)*2 > Margins.Bottom) return true;

				InventurItemView ItemView = Inventureinträge[iIndex];

                object[] values = new object[Spalten.Length];

				// When the group changes, the subtotal of the previous group is drawn before the
				// item. If it does not fit, Warengruppe is left unchanged, so the next page sees
				// the change again and redraws the subtotal.
				if ((ItemView.Warengruppe != Warengruppe)
					&& (Absummieren))
				{
					Y += 2;

					retY = DrawSummierung(Y);
					if (retY == -1) return true;

					Warengruppe = ItemView.Warengruppe;
					Y = retY;
				}

                // The description is drawn alone first and its bottom is kept in iy, while Y stays
                // put. The other columns are then drawn on the same Y with column 4 blank, so a
                // description that wraps can run lower than the number rows.
                values[4] = ItemView.Bezeichnung;

                float iy = DrawItemsLine(values, SmallFont, Y, 0);

				values[0] = ItemView.Warengruppe;
				values[1] = "";
				values[2] = ItemView.Lagerplatz;
				values[3] = ItemView.Artikelnummer;
                values[4] = "";
				values[5] = MengenString(ItemView.InventurPreis, 2);
				if (Differenzrechnung)
				{
					values[6] = MengenString(ItemView.Bestand, 2);
					values[7] = MengenString(ItemView.Inventurbestand,2);
					values[8] = MengenString(ItemView.Differenzmenge, 2);
					if (AbwertungDrucken)
					{
						values[9] = MengenString(ItemView.Abwertung, 2);
					}
				}
				else
				{
					values[6] = MengenString(ItemView.Inventurbestand,2);
					values[7] = MengenString(ItemView.Inventurwert, 2);
					if (AbwertungDrucken)
					{
						values[8] = MengenString(ItemView.Abwertungwert, 2);
					}
				}

				Y = DrawItemsLine(values, SmallFont, Y, 0);

				// Difference mode always adds the value row. Otherwise a second row appears only
				// when a ProduktionsID is present.
				if (Differenzrechnung)
				{
					values[0] = "";
					values[1] = "";
					values[2] = ItemView.ProduktionsID;
					values[3] = "";
                    values[4] = "";
					values[5] = ItemView.Bemerkung;
					values[6] = MengenString(ItemView.WertAlt, 2);
					values[7] = MengenString(ItemView.Inventurwert, 2);
					values[8] = MengenString(ItemView.Differenzwert, 2);
					if (AbwertungDrucken)
					{
						values[9] = MengenString(ItemView.Abwertungwert, 2);
					}

					Y = DrawItemsLine(values, SmallFont, Y, 0);
				}
				else
				{
					if (ItemView.ProduktionsID != "")
					{
						values[0] = "";
						values[1] = "";
						values[2] = ItemView.ProduktionsID;
						values[3] = "";
                        values[4] = "";
						values[5] = "";					
						values[6] = "";					
						values[7] = "";					
						if (AbwertungDrucken) 
                            values[8] = "";					

						Y = DrawItemsLine(values, SmallFont, Y, 0);
					}
				}

				// Continues below whichever is lower, the description or the number rows.
				Y = Math.Max(Y, iy);
			
				// When Absummieren is false, Warengruppe never changes after the first item, so
				// only items of that first group reach these sums.
				if (ItemView.Warengruppe == Warengruppe) 
				{
					Sum_BestandAlt += ItemView.Bestand;
					Sum_Inventurmenge += ItemView.Inventurbestand;
					Sum_Differenzmenge += ItemView.Differenzmenge;
					Sum_WertAlt += ItemView.WertAlt;
					Sum_InventurWert += ItemView.Inventurwert;
					Sum_DifferenzWert += ItemView.Differenzwert;
					Sum_AbwertungWert += ItemView.Abwertungwert;
				}

                // Every printed item is added, whatever its group.
                Ges_Sum_BestandAlt += ItemView.Bestand;
                Ges_Sum_Inventurmenge += ItemView.Inventurbestand;
                Ges_Sum_Differenzmenge += ItemView.Differenzmenge;
                Ges_Sum_WertAlt += ItemView.WertAlt;
                Ges_Sum_InventurWert += ItemView.Inventurwert;
                Ges_Sum_DifferenzWert += ItemView.Differenzwert;
                Ges_Sum_AbwertungWert += ItemView.Abwertungwert;

                Y += 2;
                iIndex++;
			}

			if (iIndex < Inventureinträge.Length) return true;

			// The last group's subtotal is drawn after the final item. Warengruppe is then set to
			// -1, so that if the grand total spills onto a new page the subtotal is not drawn a
			// second time. With no items at all it is already -1 and only the zero grand total is
			// printed.
			if ((Absummieren)
				&& (Warengruppe != -1))
			{
				Y = DrawSummierung(Y);
				// If it does not fit, Warengruppe stays set and the next page retries the
				// subtotal.
				if (Y == -1) return true;
				Warengruppe = -1;
			}

            Y = DrawGesamtSummierung(Y);
            // On -1 the grand totals are kept for the next page, because they are cleared only
            // after they are drawn.
            if (Y == -1) return true;

            // The footer's result becomes the result of the last page.
            return DrawReportFooter(Y);
		}
	}
	#endregion
}
