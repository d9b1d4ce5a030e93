/*
 * Builds two paged material-list reports from database rows. MateriallisteGesamt reads one header
 * row per order within an order-number and customer-number range, sums their values, and prints
 * one line per order followed by a grand total. Materialliste reads the position rows of one
 * order, optionally merging positions by article or by product group, picks a column layout, and
 * prints the rows with a blank line between groups. Both constructors load every row and compute
 * the total before printing starts. Print is then called once per page: iIndex is the row cursor
 * kept between calls and reset on page 1, and true is returned while rows or the total block still
 * need a page.
 */
using System;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Auftrag;
using System.Collections;

namespace DAL.Auftrag.Reports
{

	/// <summary>
	/// Header data of one order, read positionally from the first eight reader columns.
	/// </summary>
	public class MateriallistenKopfZeile
	{
		public Guid	ID;
		public int Auftragsnummer;
		public string	Name;
		public string	Bezeichnung;
		public string	Ort;
		public double	Auftragswert;
		public bool	Gedruckt;

		public MateriallistenKopfZeile(System.Data.IDataReader rd)
		{
			int n = 0;
			ID					= rd.GetGuid(n++);
			Auftragsnummer		= rd.GetInt32(n++);
			string Vorname		= rd.GetString(n++);
			string Name			= rd.GetString(n++);
			// A first name is appended after the surname only when it is non-empty, e.g. Name "A",
			// Vorname "B" gives "A B"; an empty first name leaves just "A".
			this.Name			= Vorname == "" ? Name : Name + " " + Vorname ;;
			Ort					= rd.GetString(n++);
			Auftragswert		= rd.GetDouble(n++);
			// True only when the integer in this column is greater than 20.
			Gedruckt			= rd.GetInt32(n++) > 20;
			Bezeichnung			= rd.GetString(n++);
		}
	}

	/// <summary>
	/// One position row of an order. Preis comes from the chosen price basis, and Positionswert is
	/// derived from it.
	/// </summary>
	public class MateriallistenPositionsZeile
	{
		public Guid AuftragID;
		public DateTime Datum;
		public string	Artikelnummer;
		public string	Text;
		public double Preis;
		public double Bestellmenge;
		public double Rabatt;
		public double	Positionswert;
		public int		WarengruppeNr;
		public string	Warengruppe;

		/// <summary>
		/// The reader must deliver columns in exactly this order; VK, EK and NP are all read, but
		/// only one becomes Preis.
		/// </summary>
		public MateriallistenPositionsZeile(System.Data.IDataReader rd, MateriallistenPreisgrundlage Preisgrundlage)
		{
			int n = 0;
			Datum				= rd.GetDateTime(n++);
			Artikelnummer		= Artikel.ArtikelnummerConverter.ToView(rd.GetString(n++));
			Text				= rd.GetString(n++);
			Bestellmenge		= rd.GetDouble(n++);
			WarengruppeNr		= rd.GetInt32(n++);
			Warengruppe			= rd.GetString(n++);
			double	VK			= rd.GetDouble(n++);
			double	EK			= rd.GetDouble(n++);
			double	NP			= rd.GetDouble(n++);
			Rabatt				= rd.GetDouble(n++);
			// A Preisgrundlage value not listed here leaves Preis at 0, which makes Positionswert
			// 0 as well.
			switch (Preisgrundlage)
			{
				case MateriallistenPreisgrundlage.Verkaufspreis: Preis = VK; break;
				case MateriallistenPreisgrundlage.Einstandspreis: Preis = EK; break;
				case MateriallistenPreisgrundlage.Nettopreis: Preis = NP; break;
			}
			// Discount is a percentage, e.g. Preis 10, Bestellmenge 3, Rabatt 20 gives 10 * 3 * 80
			// / 100 = 24.
			Positionswert		= Preis * Bestellmenge * (100.0 - Rabatt) / 100.0;
		}
	}


	/// <summary>
	/// Insgesamt offene Bestellungen
	/// </summary>
	public class MateriallisteGesamt : MLReport
	{
		private double GesamtAuftragswert = 0.0;
		/// <summary>
		/// Holds MateriallistenKopfZeile items in reader order; Print walks them with iIndex.
		/// </summary>
		private ArrayList Aufträge = new ArrayList();

		public MateriallisteGesamt(FirmenDaten fd,
			int VerwaltungsnummerVon, int VerwaltungsnummerBis,
			int KontaktnummerVon, int KontaktnummerBis)
			: base(Drucker.Undefiniert)
		{
			this.Überschrift = "Materialliste gesamt vom " + DateTime.Today.ToLongDateString();
			Listenbeschreibung	+= "\nAuftragsnummer von " + VerwaltungsnummerVon.ToString() + " bis " + VerwaltungsnummerBis.ToString();
			Listenbeschreibung	+= "\nKundennummer von " + KontaktnummerVon.ToString() + " bis " + KontaktnummerBis.ToString();

			DBAL.MateriallisteSQLCommand		msc;

			msc = new DBAL.MateriallisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen,
				VerwaltungsnummerVon, VerwaltungsnummerBis,
				KontaktnummerVon, KontaktnummerBis);

			// The reader is drained completely and closed before the total is summed.
			System.Data.IDataReader rd = msc.ExecuteReader();
			while (rd.Read()) this.Aufträge.Add(new MateriallistenKopfZeile(rd));
			rd.Close();
			foreach (MateriallistenKopfZeile Auftrag in this.Aufträge)
				this.GesamtAuftragswert += Auftrag.Auftragswert;

			// Five columns, matching the five values drawn per order in Print.
			Spalten = new Spalte[5];
			Spalten[0] = new Spalte("Auftrag"		,17, false, sfLeftTrim);
			Spalten[1] = new Spalte("Name"		,70, true, sfLeftTrim);
			Spalten[2] = new Spalte("Ort"			,70, true, sfLeftTrim);
			Spalten[3] = new Spalte("Auftragswert"	,25, false, sfRight);
			Spalten[4] = new Spalte("gedruckt"	,20, false, sfCenter);
		}

		protected override bool Print(int Pagenumber)
		{
			// Resetting on page 1 lets the report print again from the start.
			if (Pagenumber == 1) iIndex = 0;
			float Y = Margins.Top;
			if (Pagenumber == 1) Y = DrawReportHeader(Y);
			Y = this.DrawPageHeader(Y);

			// Room for two text heights is required: the row itself plus the blank spacing added
			// after it.
			while (Y + TextHeight(StandardFont)*2 < Margins.Bottom - 1 && iIndex < Aufträge.Count)
			{
				MateriallistenKopfZeile Kopf = (MateriallistenKopfZeile)Aufträge[iIndex];
				Y = DrawItemsLine(new object[] {Kopf.Auftragsnummer, Kopf.Name, Kopf.Ort, Kopf.Auftragswert.ToString("###,###,##0.00"), Kopf.Gedruckt ? "J" : "N"}, StandardFont, Y);
				Y += this.TextHeight(StandardFont);
				iIndex++;
			}
			// When rows remain, iIndex already points at the first row of the next page.
			if (iIndex < Aufträge.Count) return true;
			else return this.DrawAuftragssummen(Y);
		}

		private bool DrawAuftragssummen(float CurrY)
		{
			// If the total line does not fit, true asks for another page; on that page the loop
			// draws no rows because iIndex equals the count, so only the page header and the total
			// appear.
			if (CurrY + TextHeight(StandardFont) > Margins.Bottom) return true;

			CurrY = DrawHorizontalLine(CurrY);
			CurrY = DrawItemsLine(new object[] {"", "gesamt", "", GesamtAuftragswert.ToString("###,###,##0.00"), ""}, StandardFont, CurrY);
			return DrawReportFooter(CurrY);
		}
	}


	/// <summary>
	/// Positionenliste zu einem Auftrag
	/// </summary>
	public class Materialliste : MLReport
	{
		private Spalte[] Headerspalten = new Spalte[3];

		/// <summary>
		/// Label of the last drawn row. DrawPositions compares it with the next label to decide
		/// whether a group gap goes before that row.
		/// </summary>
		private string LetzteBezeichnung = null;

		private bool						WarengruppenZusammenfassen;
		private MateriallistenKopfZeile		Kopfzeile;
		private double GesamtAuftragswert = 0.0;
		private bool						PositionenZusammenfassen = false;
		public readonly ArrayList Positionen = new ArrayList();


		/// <summary>
		/// Each position is merged into an earlier one, or added, as the reader delivers it, so
		/// Positionen keeps first-appearance order.
		/// </summary>
		public Materialliste(FirmenDaten fd, MateriallistenKopfZeile Kopf,
			bool WarengruppenZusammenfassen, bool Positionenzusammenfassen, bool NurÄnderungen, MateriallistenPreisgrundlage Preisgrundlage)
			: base(Drucker.Undefiniert)
		{
			this.WarengruppenZusammenfassen		= WarengruppenZusammenfassen;
			this.Kopfzeile						= Kopf;
			this.Überschrift					= "Materialliste vom " + DateTime.Today.ToLongDateString();
			this.ListenbeschreibungText			= "Preisauswahl:";
			this.Listenbeschreibung				= Preisgrundlage.ToString();
			this.PositionenZusammenfassen		= Positionenzusammenfassen;

			DBAL.MateriallistePositionenSQLCommand		msc;

			msc = new DBAL.MateriallistePositionenSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, Kopf.ID, NurÄnderungen);
			System.Data.IDataReader rd = msc.ExecuteReader();
			while (rd.Read())
			{
				bool Dazu = true;
				MateriallistenPositionsZeile NeuePos = new MateriallistenPositionsZeile(rd, Preisgrundlage);
				// Identical article number, text and price fold into the first matching position:
				// quantity and value are added, and its date and discount stay unchanged.
				if (Positionenzusammenfassen)
				{
					foreach (MateriallistenPositionsZeile AltePos in this.Positionen)
					{
						if (AltePos.Artikelnummer == NeuePos.Artikelnummer &&
							AltePos.Text == NeuePos.Text && AltePos.Preis == NeuePos.Preis)
						{
							Dazu = false;
							AltePos.Bestellmenge += NeuePos.Bestellmenge;
							AltePos.Positionswert += NeuePos.Positionswert;
							break;
						}
					}
				}
				// Only rows not already merged by article are checked here. The first position of
				// each product group absorbs the later values, but its quantity is not increased.
				if (WarengruppenZusammenfassen && Dazu)
				{
					foreach (MateriallistenPositionsZeile AltePos in this.Positionen)
					{
						if (AltePos.Warengruppe == NeuePos.Warengruppe)
						{
							Dazu = false;
							AltePos.Positionswert += NeuePos.Positionswert;
							break;
						}
					}
				}
				if (Dazu) this.Positionen.Add(NeuePos);
			}
			rd.Close();
			foreach (MateriallistenPositionsZeile Pos in this.Positionen)
				GesamtAuftragswert += Pos.Positionswert;

			// Both layouts put the label in Spalten[2], which DrawPositions relies on to measure
			// wrapped text height.
			if (WarengruppenZusammenfassen)
			{
				Spalten = new Spalte[3];
				Spalten[0] = new Spalte("WGRP"		,17, false, sfLeftTrim);
				Spalten[1] = new Spalte("Bezeichnung"	,70, true, sfLeftTrim);
				Spalten[2] = new Spalte("Betrag"	,25, false, sfRight);
			}
			else
			{
				Spalten = new Spalte[7];
				Spalten[0] = new Spalte("Datum"		,20, false, sfLeftTrim);
				Spalten[1] = new Spalte("Artikel"		,20, false, sfRight);
				Spalten[2] = new Spalte("Bezeichnung"	,0, true, true, sfLeftTrim);
				Spalten[3] = new Spalte("Menge"		,25, false, sfRight);
				Spalten[4] = new Spalte("Preis"		,25, false, sfRight);
				Spalten[5] = new Spalte(""		,10, false, sfRight);
				Spalten[6] = new Spalte("Betrag"		,25, false, sfRight);

				// Rabattspalte wird gelöscht, wenn sie leer ist
				bool RabattleereSpalte = true;
				foreach (MateriallistenPositionsZeile Pos in this.Positionen)
				{
					if (Pos.Rabatt != 0) RabattleereSpalte = false;
				}
				// Width 0 hides the discount column when every position has a discount of 0.
				if (RabattleereSpalte) this.Spalten[5].Width = 0;
			}
		}

		protected override bool Print(int Pagenumber)
		{
			if (Pagenumber == 1) iIndex = 0;
			float Y = Margins.Top;
			if (Pagenumber == 1)
			{
				Y = DrawReportHeader(Y);
				this.DrawTextLine(Kopfzeile.Auftragsnummer.ToString(), StandardFont, Margins.Left, Y);
				Y = this.DrawTextLine(this.Kopfzeile.Name + ", " + this.Kopfzeile.Ort, ÜberschriftFont,
					Margins.Left + 20	, Y);
				Y = this.DrawTextLine(this.Kopfzeile.Bezeichnung, StandardFont,
					Margins.Left + 20	, Y);
			}
			Y = DrawPageHeader(Y);
			// Seeding LetzteBezeichnung with the label of the row about to be drawn stops a group
			// gap from appearing at the top of a continuation page.
			if (iIndex >= 0 && iIndex < Positionen.Count)
			{
				MateriallistenPositionsZeile Kopf = (MateriallistenPositionsZeile)Positionen[iIndex];
				LetzteBezeichnung = (WarengruppenZusammenfassen) ? Kopf.Warengruppe : Kopf.Text;
			}
			Y = DrawPositions(Y);
			if (iIndex < Positionen.Count) return true;								// wenn noch nicht alle Positionen gezeichnet sind, dann an PrintPage einen Lauf zurückgeben
			else return this.DrawAuftragssummen(Y);
		}

		private float DrawPositions(float CurrY)
		{
			System.Diagnostics.Debug.Assert(iIndex <= Positionen.Count); // wenn Index größer ist, ist der Auftrag ungültig

			if (iIndex == Positionen.Count) return CurrY;
			MateriallistenPositionsZeile pos =  (MateriallistenPositionsZeile)Positionen[iIndex];
			// In position mode the row height is the wrapped height of the text in the label
			// column; in group mode it is one line.
			float Texthoehe = (WarengruppenZusammenfassen) ? TextHeight(StandardFont) : TextHeight(pos.Text, Spalten[2].Width, StandardFont);
			while (CurrY + Texthoehe < Margins.Bottom - 1 && iIndex < Positionen.Count)
			{
				string Bezeichnung = (WarengruppenZusammenfassen) ? pos.Warengruppe : pos.Text;
				// A blank line goes between rows whose labels differ, but never before the very
				// first row.
				if (iIndex != 0 && Bezeichnung !=  LetzteBezeichnung)
					CurrY += TextHeight(StandardFont);
				// After a gap is added the row may no longer fit. In that case iIndex is not
				// advanced, the loop condition fails, and the row moves to the next page.
				if (CurrY + Texthoehe < Margins.Bottom - 1)
				{
					if (WarengruppenZusammenfassen)
					{
						CurrY = DrawItemsLine(new object[] {
															   pos.WarengruppeNr.ToString(), Bezeichnung,
															   pos.Positionswert.ToString("###,###,##0.00")}, StandardFont, CurrY);
						LetzteBezeichnung = Bezeichnung;
					}
					else
					{
						// An empty text is replaced by a fill string, which then also becomes
						// LetzteBezeichnung.
						if (Bezeichnung == "") Bezeichnung = "################";
						CurrY = DrawItemsLine(new object[] {
															   pos.Datum.ToShortDateString(), pos.Artikelnummer, Bezeichnung, pos.Bestellmenge.ToString("###,###,##0.00"), pos.Preis.ToString("###,###,##0.00"),
															   (pos.Rabatt == 0) ?  "" : pos.Rabatt.ToString() + "%", pos.Positionswert.ToString("###,###,##0.00")}, StandardFont, CurrY);
						LetzteBezeichnung = Bezeichnung;
					}

					iIndex++;
				}
				// die nächste Position holen und deren Texthöhe bestimmen
				if (iIndex < Positionen.Count)
				{
					// The next row's height is measured ahead of time so the loop condition checks
					// whether that row fits.
					pos = (MateriallistenPositionsZeile)Positionen[iIndex];
					Texthoehe =  (WarengruppenZusammenfassen) ? TextHeight(StandardFont) : TextHeight(pos.Text, Spalten[2].Width, StandardFont);
				}
			}

			return CurrY;
		}

		private bool DrawAuftragssummen(float CurrY)
		{
			if (CurrY + TextHeight(StandardFont) > Margins.Bottom) return true;
			CurrY = DrawHorizontalLine(CurrY);
		
			// The value list matches the column count, 3 or 7, with the total in the last column.
			CurrY = DrawItemsLine(WarengruppenZusammenfassen ? new object[] {"", "", GesamtAuftragswert.ToString("###,###,##0.00")} : new object[] {"", "", "", "",
												   "", "", GesamtAuftragswert.ToString("###,###,##0.00")}, StandardFont, CurrY);
			// A double rule is drawn under the total before the footer.
			CurrY = DrawHorizontalLine(CurrY);
			CurrY = DrawHorizontalLine(CurrY);
			return DrawReportFooter(CurrY);
		}
	}
}
