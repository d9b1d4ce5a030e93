/*
 * Builds read-only summary rows for order headers, either from a database row or from a loaded
 * KopfzeileItem, and provides a list type that hands its data adapter or DataTable to the
 * DALItemViewList base together with typeof(KopfzeileItemView). Each field is set once in a
 * constructor and cannot change afterwards. The static empty instance has Verwaltungsnummer 0,
 * which ToString reports as "LEER". The list adds a lookup by Verwaltungsnummer.
 */
using System;
using System.Data;


namespace DAL.Auftrag
{
	public class KopfzeileItemView : DAL.Common.DALItemView
	{
		/// <summary>
		/// Shared placeholder from the private constructor: ID Guid.Empty, numbers zero, strings
		/// empty, and dates fixed to the day the class was first initialized, since a static field
		/// is set only once.
		/// </summary>
		static public readonly KopfzeileItemView LeereKopfzeile=new KopfzeileItemView();
		public readonly int Kundennummer;
		public readonly int Verwaltungsnummer;
		public readonly int Rechnungsnummer;
		public readonly int Lieferscheinnummer;
		public readonly int Auftragsbestätigungsnummer;
		public readonly string Auftragsart;
		public readonly string Zuname;
		public readonly string Vorname;
		public readonly DateTime Auftragsdatum;
		public readonly DateTime Lieferdatum;
		public readonly DateTime Valutadatum;
		public readonly string Status;
		public readonly string PLZ;
		public readonly double NettoAuftragswert;
		public readonly DateTime Rechnungsdatum;
		public readonly float Waehrungskurs;
		public readonly bool FibuJN;
		public readonly string Bezeichnung;
		public readonly bool HogastJN;
		public readonly Guid Preisliste;

		/// <summary>
		/// Private, so LeereKopfzeile is the only instance built this way.
		/// </summary>
		private KopfzeileItemView():base(Guid.Empty)
		{
			Kundennummer=0;
			Verwaltungsnummer=0;
			Rechnungsnummer=0;
			Lieferscheinnummer=0;
			Auftragsbestätigungsnummer=0;
			Auftragsart="";
			Zuname="";
			Vorname="";
			Auftragsdatum=DateTime.Today;
			Status="";
			Preisliste=Guid.Empty;
			Lieferdatum=DateTime.Today;
			PLZ="";
			NettoAuftragswert=0;
			Rechnungsdatum=DateTime.Today;
			Valutadatum=DateTime.Today;
			Waehrungskurs=0;
			FibuJN=false;
			Bezeichnung="";
			HogastJN=false;
		}
		public KopfzeileItemView(DataRow drKopfzeileItem):base(drKopfzeileItem)
		{
			// Kundennummer is read from the column "Kontaktnummer". These direct casts throw if a
			// column is missing or holds DBNull.
			Kundennummer=(int)drKopfzeileItem["Kontaktnummer"];
			Verwaltungsnummer=(int)drKopfzeileItem["Verwaltungsnummer"];
			Rechnungsnummer=(int)drKopfzeileItem["Rechnungsnummer"];
			Lieferscheinnummer=(int)drKopfzeileItem["Lieferscheinnummer"];
			Auftragsbestätigungsnummer=(int)drKopfzeileItem["Auftragsbestätigungsnummer"];
			Auftragsart=(string)drKopfzeileItem["Auftragsart"];
			Zuname=(string)drKopfzeileItem["Zuname"];
			Vorname=(string)drKopfzeileItem["Vorname"];
			Auftragsdatum=(DateTime)drKopfzeileItem["Auftragsdatum"];
			Status=(string)drKopfzeileItem["Status"];
			Preisliste=(Guid)drKopfzeileItem["Preisliste"];
			Lieferdatum=(DateTime)drKopfzeileItem["Lieferdatum"];
			PLZ=(string)drKopfzeileItem["PLZ"];
			NettoAuftragswert=(double)drKopfzeileItem["Auftragswert"];
			Rechnungsdatum=(DateTime)drKopfzeileItem["Rechnungsdatum"];
			// If reading Valutadatum fails for any reason, such as a missing column or a DBNull
			// value, it falls back to Rechnungsdatum. That is why Rechnungsdatum must be assigned
			// first.
			try
			{
				Valutadatum=(DateTime)drKopfzeileItem["Valutadatum"];
			}
			catch
			{
				Valutadatum=Rechnungsdatum;
			}
			// FibuJN, Bezeichnung and HogastJN are optional columns. When a column is absent, the
			// field gets false or "". Convert.ToBoolean also accepts numeric flags such as 0 or 1.
			if(drKopfzeileItem.Table.Columns.IndexOf("FibuJN")>-1)
				FibuJN=Convert.ToBoolean(drKopfzeileItem["FibuJN"]);
			else
				FibuJN=false;
			if(drKopfzeileItem.Table.Columns.IndexOf("Bezeichnung")>-1)
				Bezeichnung=(string)drKopfzeileItem["Bezeichnung"];
			else
				Bezeichnung="";
			if(drKopfzeileItem.Table.Columns.IndexOf("HogastJN")>-1)
				HogastJN=Convert.ToBoolean(drKopfzeileItem["HogastJN"]);
			else
				HogastJN=false;
		}
		/// <summary>
		/// Reads through kzi.Kunde, Auftragsart, Status and Preisliste, so each of them must be
		/// non-null or this throws NullReferenceException.
		/// </summary>
		public KopfzeileItemView(KopfzeileItem kzi):base(kzi.ID)
		{
			Kundennummer=kzi.Kunde.Nummer;
			Verwaltungsnummer=kzi.Verwaltungsnummer;
			Rechnungsnummer=kzi.Rechnungsnummer;
			Lieferscheinnummer=kzi.Lieferscheinnummer;
			Auftragsbestätigungsnummer=kzi.Auftragsbestätigungsnummer;
			Auftragsart=kzi.Auftragsart.Bezeichnung;
			Zuname=kzi.Kunde.Zuname;
			Vorname=kzi.Kunde.Vorname;
			Auftragsdatum=kzi.Auftragsdatum;
			Status=kzi.Status.Bezeichnung;
			Preisliste=kzi.Preisliste.ID;
			Lieferdatum=kzi.Lieferdatum;
			PLZ=kzi.PLZ;
			NettoAuftragswert=kzi.Auftragswert;
			Rechnungsdatum=kzi.Rechnungsdatum;
			Valutadatum=kzi.Valutadatum;
			FibuJN=kzi.FibuJN;
			Bezeichnung=kzi.Bezeichnung;
			HogastJN=kzi.HogastJN;
		}
		public override string ToString()
		{
			// Verwaltungsnummer 0 marks an empty header, as in LeereKopfzeile.
			if(Verwaltungsnummer==0)
				return "LEER";
			else
			{
				string lblNr="Nr.";
				string lblDatum="Datum:";
				string lblStatus="Status:";
				// A label gets a trailing space only when it is non-empty, so an empty label
				// leaves no stray space. Example output: "<Auftragsart> Nr. 42", then the names,
				// "Datum: <long date>", a blank line, and "Status: <Status>".
				if(lblNr!="")
					lblNr+=" ";
				if(lblDatum!="")
					lblDatum+=" ";
				if(lblStatus!="")
					lblStatus+=" ";
				string res=Auftragsart+" "+lblNr+Verwaltungsnummer.ToString();
				res+="\n"+Zuname+" "+Vorname;
				res+="\n"+lblDatum+Auftragsdatum.ToLongDateString();
				res+="\n\n"+lblStatus+Status;
				return res;
			}
		}

	}

	public class KopfzeileViewList: DAL.Common.DALItemViewList
	{
		public KopfzeileViewList(DBAL.KopfzeileViewDataAdapter da):base(new DAL.Common.DBAL.DALItemViewReader(da),typeof(KopfzeileItemView))
		{
		}
		public KopfzeileViewList(DataTable dt):base(dt,typeof(KopfzeileItemView))
		{
		}
		public int IndexOf(int Verwaltungsnummer)
		{
			// Searches the "Verwaltungsnummer" column through the base class's generic column
			// lookup.
			return base.IndexOf("Verwaltungsnummer",Verwaltungsnummer,true);
		}
	}
}
