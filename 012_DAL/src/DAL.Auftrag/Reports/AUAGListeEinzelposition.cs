/*
 * Prints a list of orders or offers in which each order's header line is followed by its single
 * positions. A subclass constructor passes a query reader to ReadKopfzeilen, which stores every
 * row and sums the order values per currency. Print is then called page by page and resumes at the
 * shared iIndex. Before each kind of line it switches the shared Spalten array between the 10
 * order-header columns and the 11 position columns. With bEinzelblätter every order ends its page
 * and no totals are printed; otherwise the currency totals follow the last position.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common.Reports;
using System.Data.OleDb;
using DAL.Stammdaten;

namespace DAL.Auftrag.Reports
{
	public class AUAGListeEinzelposition : AUAGListeBase
	{
		protected ArrayList Auftragspositionen = new ArrayList();
		protected bool bEinzelblätter = false;

		public AUAGListeEinzelposition(int VerwaltungsnummerVon, int VerwaltungsnummerBis, 
			int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis, Sortierdatum Sortierdatum, bool bEinzelblätter)
			: base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum)
		{
			this.bEinzelblätter = bEinzelblätter;
			InitAuftragsSpalten();
		}

		protected override void ReadKopfzeilen(System.Data.IDataReader rd)
		{
			// Order number of the previous row; -1 lets the first row's value count. Only
			// neighbouring rows are compared, so the sums are right only when the query returns
			// each order's rows together.
			int id_son = -1;

            try
            {
                while (rd.Read())
                {
                    AuftraglisteEinzelpositionZeile Pos = new AuftraglisteEinzelpositionZeile(rd, this.Sortierdatum);
                    Auftragspositionen.Add(Pos);

                    // Every row carries its order's total, so it is added once per order: rows of
                    // order 5 with 100, order 5 with 100 and order 7 with 50, all in one currency,
                    // give 150 for that currency.
                    if (Pos.Auftragsnummer == id_son)
					{
						//Auftragssumme bereits addiert
					}
					else
					{
						id_son = Pos.Auftragsnummer;
						if (Auftragssummen.ContainsKey(Pos.Währung))
							Auftragssummen[Pos.Währung] = (double) Auftragssummen[Pos.Währung] + Pos.Auftragswert;
						else
							Auftragssummen[Pos.Währung] = Pos.Auftragswert;
					}
				}
			}
            finally
            {
                // The reader is closed even when a row fails to load.
                rd.Close();
            }
		}

		protected void InitAuftragsSpalten()
		{
			// Scale runs after each rebuild because the whole array is replaced.
			Spalten = new Spalte[10];
			Spalten[0] = new Spalte(Datumsbezeichnung, 25f, MLReport.sfRight);
			Spalten[1] = new Spalte(KopfzeileBezeichnung, 17f, MLReport.sfRight);
			Spalten[2] = new Spalte("Status", 25f, MLReport.sfLeftTrim);
			Spalten[3] = new Spalte("Adr-Nr", 15f, MLReport.sfRight);
			Spalten[4] = new Spalte("Name", 0f, true, MLReport.sfLeftTrim);
			Spalten[5] = new Spalte("PLZ", 10f, MLReport.sfLeftTrim);
			Spalten[6] = new Spalte("Ort", 0f, true, MLReport.sfLeftTrim);
			Spalten[7] = new Spalte("WKZ", 12f,  MLReport.sfLeftTrim);
			Spalten[8] = new Spalte(KopfzeilewertBezeichnung, 25f, MLReport.sfRight);
			Spalten[9] = new Spalte("", 3f,  MLReport.sfLeftTrim);
			Scale();
		}

		protected void InitPositionszeilenSpalten()
		{
			// One column more than the header set, which Print uses to tell a cut header line (10
			// items) from a cut position line.
			Spalten = new Spalte[11];
			Spalten[0] = new Spalte("Menge", 15f, MLReport.sfRight);
			Spalten[1] = new Spalte("ME", 15f, MLReport.sfRight);
			Spalten[2] = new Spalte("Bezeichnung", 0f, true, true, MLReport.sfLeftTrim);
			Spalten[3] = new Spalte("EP", 20f, MLReport.sfRight);
			Spalten[4] = new Spalte("", 2f, MLReport.sfLeftTrim);
			Spalten[5] = new Spalte("K-Rab.", 15f, MLReport.sfRight);
			Spalten[6] = new Spalte("S-Rab.", 15f, MLReport.sfRight);
			Spalten[7] = new Spalte("Preis", 20f, MLReport.sfRight);
			Spalten[8] = new Spalte("", 2f,  MLReport.sfLeftTrim);
			Spalten[9] = new Spalte("Betrag", 20f,  MLReport.sfRight);
			Spalten[10] = new Spalte("", 2f,  MLReport.sfLeftTrim);
			Scale();
		}

		protected override bool DrawAuftragssummen(float Y)
		{
			// The base totals are drawn with the order-header columns, then the position columns
			// are restored for what is drawn next.
			InitAuftragsSpalten();
			bool b = base.DrawAuftragssummen(Y);
			InitPositionszeilenSpalten();
			return b;
		}

		protected float DrawAuftragsHeader(float Y, AuftraglisteEinzelpositionZeile Pos)
		{
			Y += 1.5f;
			DrawHorizontalLine(Y);
			Y += 1.5f;

			InitAuftragsSpalten();
			Y = DrawItemsLine(Spalten, Spalten, MLReport.StandardFont, Y);

			object[] Items = new object[10];

			Items[0] = Pos.Datum.ToShortDateString();
			Items[1] = Pos.Auftragsnummer.ToString();
			Items[2] = Pos.Status;
			Items[3] = Pos.Adressnummer.ToString();
			Items[4] = Pos.Name;
			Items[5] = Pos.PLZ.ToString();
			Items[6] = Pos.Ort;
			Items[7] = Pos.Währung;
			// The amount is shown without its sign and a minus goes in the narrow column 9, so
			// -250 prints as 250 followed by "-".
			double Value = Pos.Auftragswert < 0 ? -Pos.Auftragswert : Pos.Auftragswert;
			Items[8] = MLReport.BetragString(Value);
			Items[9] = Pos.Auftragswert < 0 ? "-" : "";

			Y = DrawItemsLine(Spalten, Items, MLReport.StandardFontBold, Y);
			InitPositionszeilenSpalten();
			Y += 1.5f;
			DrawHorizontalLine(Y);
			Y += 1.5f;

			return Y;
		}

		protected override bool Print(int Pagenumber)
		{
			// Page 1 restarts the list, so printing again begins at the first position.
			if(Pagenumber == 1) iIndex = 0;
			float Y = Margins.Top;
			if(Pagenumber > 0) 
			{
				Y = DrawReportHeader(Y);
			}

			//Achtung: Alle Verschieberoutinen der Y-Koordinate müssen 
			// mit der Minimumbedingung TextHeight überprüft werden!
			if(Pagenumber != 1 && iIndex != 0 && iIndex < Auftragspositionen.Count) 
			{
				if(((AuftraglisteEinzelpositionZeile)Auftragspositionen[iIndex]).Auftragsnummer == 
					((AuftraglisteEinzelpositionZeile)Auftragspositionen[iIndex-1]).Auftragsnummer)
				{
					Y = DrawItemsLine(Spalten, MLReport.StandardFont, Y);
				}
			}

			if(CutItemsCount > 0) 
			{
				// Text cut off at the previous page's bottom is drawn first, with the header
				// columns when 10 items were cut.
				if(CutItemsCount == 10) InitAuftragsSpalten();
				float fTemp = DrawCutItems(MLReport.StandardFont, Y);
				if(fTemp > Y) Y = fTemp + 3.0f;
				InitPositionszeilenSpalten();
			}

			// Lines are added while one more standard line fits above the bottom margin less 1.
			while(Y + TextHeight(MLReport.StandardFont) < Margins.Bottom-1f && iIndex < Auftragspositionen.Count)
			{
				AuftraglisteEinzelpositionZeile Pos = (AuftraglisteEinzelpositionZeile)Auftragspositionen[iIndex];
				if(iIndex == 0 || Pos.Auftragsnummer != 
					((AuftraglisteEinzelpositionZeile)Auftragspositionen[iIndex-1]).Auftragsnummer)
				{
					// A new order needs room for six text heights plus 6 (30 units at text height
					// 4); otherwise it starts on the next page.
					if(Y + TextHeight(MLReport.StandardFont)*6 + 6 > Margins.Bottom - 1f) 
					{
						break;
					}
					Y = DrawAuftragsHeader(Y, Pos);
					Y = DrawItemsLine(MLReport.StandardFont, Y);
					Y += 3f;
				}

				// Empty rows draw nothing but still advance iIndex.
				if(!Pos.Empty)
				{
					object[] Items = new object[11];
					// Text positions fill only the Bezeichnung cell; the numeric cells stay null.
					if(Pos.Typ != PositionszeilenTyp.Textposition) 
					{
						Items[0] = MLReport.MengenString(Pos.Bestellmenge, Pos.Nachkommastellen);
						Items[1] = Pos.Mengeneinheit;
						Items[3] = MLReport.BetragString(Pos.Einstandspreis);
						Items[4] = Pos.Einstandspreis < 0 ? "-" : "";
						Items[5] = MLReport.MengenString(Pos.Konditionenrabatt, 2);
						Items[6] = MLReport.MengenString(Pos.Sonderrabatt, 2);
						Items[7] = MLReport.BetragString(Pos.Preis);
						Items[8] = Pos.Preis < 0 ? "-" : "";

						double Value = Pos.Bestellwert < 0 ? -Pos.Bestellwert : Pos.Bestellwert;
						Items[9] = MLReport.BetragString(Value);
						Items[10] = Pos.Bestellwert < 0 ? "-" : "";
					}
					Items[2] = Pos.Text;
					Y = DrawItemsLine(Items, MLReport.StandardFont, Y);
					Y += 3f;
				}

				iIndex++;

				//Wenn Einzelseiten, dann muss hier schon abgebrochen werden!
				if(bEinzelblätter && iIndex == Auftragspositionen.Count) return false;
				
				//abbrechen, wenn Auftragsnummer wechselt: neue Seite muss neu
				//mit Auftragskopfzeile anfangen
				if(bEinzelblätter && Pos.Auftragsnummer != 
					((AuftraglisteEinzelpositionZeile)Auftragspositionen[iIndex]).Auftragsnummer)
					return true;
			}

			// Returns true while positions remain; totals follow only in continuous mode.
			if(iIndex < Auftragspositionen.Count) return true;
			else
			{
				if(!bEinzelblätter) return DrawAuftragssummen(Y);
				else return false;
			}
		}

	}
}
