/*
 * Prints one business document, such as an offer, order confirmation, delivery note or invoice,
 * from a DataSet with a "Kopfzeile" header row and a "Positionszeilen" item table. The constructor
 * copies the header fields and picks the form configuration for the document type. It unpacks the
 * newline-separated info, VAT and gross-value strings, builds the item rows with their weights and
 * spreads an order discount over the VAT rates. InitReport builds the column layout. Print handles
 * one page per call: it resumes at iIndex, keeps running totals in shared fields and returns true
 * while more remains.
 */
using System;
using System.Data;
using System.IO;
using DAL;
using DAL.Common.Reports;
using DAL.Konfiguration;
using DAL.Artikel;
using DAL.Finanzbuchung;
using DAL.Kreditorenbuchung;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Holds everything Print needs across pages: the parsed header values, the item rows, and
	/// running state (Übertrag, Zwischensumme, the group lists and their cursors). Print resets
	/// that state on page 1 and advances it as rows are drawn. Valdarel_IXDANIA overrides
	/// InitReport and Print and reuses the drawing helpers and this state.
	/// </summary>
	public class Standard_IXDANIA : MLReport
	{
		#region Protected Class Zusatzinfo

		/// <summary>
		/// One label/value pair from the header's Zusatzinformation text; DrawReportHeader draws
		/// the labels in one column and the values right-aligned at the right margin.
		/// </summary>
		protected class Zusatzinfo
		{
			public string Bezeichnung;
			public string Wert;

			public Zusatzinfo(string Bezeichnung, string Wert)
			{
				this.Bezeichnung	= Bezeichnung;
				this.Wert			= Wert;
			} // public Zusatzinfo
		} // protected class Zusatzinfo

		#endregion

		#region Protected Class BruttoAuftragswert

		/// <summary>
		/// Gross total for one currency; the footer prints Betrag minus Gesamtauftragsrabatt as the
		/// amount due.
		/// </summary>
		protected class BruttoAuftragswert
		{
			public string Währung;
			public double Betrag;

			public BruttoAuftragswert(string Währung, double Betrag)
			{
				this.Währung	= Währung;
				this.Betrag		= Betrag;
			} // public BruttoAuftragswert
		} // protected class BruttoAuftragswert

		#endregion

		#region Protected Class Positionszeile

		/// <summary>
		/// Copy of one item row. Most fields stay as read, but Print rewrites Preis, Mengeneinheit,
		/// Positionspreis and Zusatztext of "__ZWISU__" rows, so a row object carries state between
		/// pages. Artikelnummer also carries the markers "__PAGE__BREAK__", "__POS__" and
		/// "__ZWISU__" that steer Print.
		/// </summary>
		protected class Positionszeile
		{
			public string				Artikelnummer;
			public string				Text;
			public double				Menge;
			public int					Nachkommastellen;
			public string				Mengeneinheit;
			public double				Preis;
			public double				Positionspreis;
			public double				Verrechnungsmenge;
			public string				Zusatztext;
			public double				Sonderrabatt;
			public double				SonderrabattWert;
			public double				Konditionenrabatt;
			public double				KonditionenrabattWert;
			public double				BiersteuerWert;
			public string				Stücklängen;
			public string				Warengruppe;
			public int					Lieferscheinnummer;
			public DateTime				Lieferscheindatum;
			public double				Verpackungsmenge;
			public string				VerpackungsmengeEinheit;
			public string				Artikelcode;
			public double				Gewicht;

			/// <summary>
			/// Required columns are cast directly, so a missing column throws ArgumentException and
			/// a DBNull value in them throws InvalidCastException. Only Artikelcode,
			/// Verpackungsmenge, VerpackungsmengeEinheit, the two delivery-note columns and the
			/// weight values are treated as optional or nullable.
			/// </summary>
			public Positionszeile(DataRow dr, string Projektschalter, string _Artikelcode, DAL.Konfiguration.Belegart Belegart, DAL.Firmendaten.FirmenDaten fd)
			{
				Artikelnummer			= (string)	dr["Artikelnummer"];
				Text					= (string)	dr["Text"];
			
				Artikelcode = "";
				if(dr["Artikelcode"] != System.DBNull.Value)
					Artikelcode = (string)	dr["Artikelcode"];
				// With ARTIKELCODEDRUCK in the project switches and a non-empty code, the code
				// goes on a new line under the trimmed text, after the label passed in when that
				// label is set; e.g. Text "Bolt  ", label "Code", code "X1" gives "Bolt\nCode X1".
				if(Projektschalter.IndexOf("ARTIKELCODEDRUCK") != -1)
					if(Artikelcode != "")
						if(_Artikelcode != "")
							Text = Text.TrimEnd() + "\n" +_Artikelcode + " " + Artikelcode;
						else
							Text = Text.TrimEnd() + "\n" + Artikelcode;

				Menge					= (double)	dr["Menge"];
				Nachkommastellen		= (int)		dr["Nachkommastellen"];
				Mengeneinheit			= (string)	dr["Mengeneinheit"];
				Preis					= (double)	dr["Preis"];
				Positionspreis			= (double)	dr["Positionspreis"];
				Verrechnungsmenge		= (double)  dr["Verrechnungsmenge"];
				Zusatztext				= (string)  dr["Zusatztext"];
				Sonderrabatt			= (double)  dr["Sonderrabatt"];
				SonderrabattWert		= (double)  dr["SonderrabattWert"];
				Konditionenrabatt		= (double)  dr["Konditionenrabatt"];
				KonditionenrabattWert	= (double)  dr["KonditionenrabattWert"];
				Stücklängen				= (string)  dr["Stücklängen"];
				BiersteuerWert			= (double)	dr["Biersteuer"];
				Warengruppe				= (string)	dr["Warengruppe"];
				// Without a Lieferscheinnummer column the number is 0, the same value Print starts
				// LastLieferscheinnummer with, so such rows never open a delivery-note header.
				if(dr.Table.Columns.IndexOf("Lieferscheinnummer") > -1)
					Lieferscheinnummer	= (int)		dr["Lieferscheinnummer"];
				else
					Lieferscheinnummer	= 0;
				// The fallback year 1901 fails the Year > 2000 test in Print, so no delivery date
				// is appended for rows without this column.
				if(dr.Table.Columns.IndexOf("Lieferscheindatum") > -1)
					Lieferscheindatum	= (DateTime)dr["Lieferscheindatum"];
				else
					Lieferscheindatum	= new DateTime(1901,1,1);
				// A null packing quantity counts as 1 and a null packing unit as empty.
				if(dr["Verpackungsmenge"] != System.DBNull.Value)
					Verpackungsmenge		= (double)	dr["Verpackungsmenge"];
				else
					Verpackungsmenge		= 1;
				if(dr["VerpackungsmengeEinheit"] != System.DBNull.Value)
					VerpackungsmengeEinheit = (string)	dr["VerpackungsmengeEinheit"];
				else
					VerpackungsmengeEinheit = "";

				// Weight is kept in kilograms; it stays 0 when neither the quantity unit nor the
				// item's weight unit below is recognised.
				Gewicht = 0;

				// The unit is compared without dots, surrounding spaces or case, so "Kg." and " KG
				// " both match "kg"; 3 "to" gives 3 × 1000 = 3000 kg and 500 "g" gives 0.5 kg.
				switch(Mengeneinheit.Replace(".","").Trim().ToLower())
				{
					case "kg":
					case "kilo":
						Gewicht = Menge;
						break;
					case "t":
					case "to":
						Gewicht = Menge * 1000;
						break;
					case "g":
					case "gr":
					case "gramm":
						Gewicht = Menge / 1000;
						break;
					default:

						// For other units the item's weight per unit is used: quantity 10 "Stk"
						// with Gewicht 250 and Gewichteinheit "gr" gives 10 × 250 / 1000 = 2.5 kg.
						// A null unit or weight, or an unknown weight unit, leaves 0; the
						// Gewichteinheit column itself must exist.
						if(dr["Gewichteinheit"] != System.DBNull.Value)
						{
							if(dr["Gewicht"] != System.DBNull.Value)
							{
								switch(Convert.ToString(dr["Gewichteinheit"]).Replace(".","").Trim().ToLower())
								{
									case "kg":
									case "kilo":
										Gewicht = Menge * Convert.ToDouble(dr["Gewicht"]);
										break;
									case "t":
									case "to":
										Gewicht = Menge * Convert.ToDouble(dr["Gewicht"]) * 1000;
										break;
									case "g":
									case "gr":
									case "gramm":
										Gewicht = Menge * Convert.ToDouble(dr["Gewicht"]) / 1000;
										break;
								}
							}
						}
						break;
				}
				if (Gewicht == double.NaN) Gewicht = 0;
			} // public Positionszeile
		} // protected class Positionszeile

		/// <summary>
		/// Orders item rows by Artikelnummer with the culture-aware string.CompareTo; any
		/// exception, such as a null number or an object of another type, makes the pair count as
		/// equal.
		/// </summary>
		protected class PositionszeilenComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				try
				{
				Positionszeile xx = (Positionszeile)x;
				Positionszeile yy = (Positionszeile)y;

				return xx.Artikelnummer.CompareTo(yy.Artikelnummer);
				}
				catch
				{
					return 0;
				} // try

			} // public int Compare
		} // protected class PositionszeilenComparer : IComparer

		/// <summary>
		/// Same as the comparer above, but by Warengruppe.
		/// </summary>
		protected class PositionszeilenWarengruppenComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				try
				{
				Positionszeile xx = (Positionszeile)x;
				Positionszeile yy = (Positionszeile)y;

				return xx.Warengruppe.CompareTo(yy.Warengruppe);
				}
				catch
				{
					return 0;
				} // try

			} // public int Compare
		} // protected class PositionszeilenWarengruppenComparer : IComparer

		#endregion

		#region Protected Class ObjectComparer
		/// <summary>
		/// Compares two objects by a list of public property names through reflection: the names
		/// are tried in order and the first non-zero result decides, negated where the matching
		/// Descending flag is set. A name with no public property makes GetProperty return null and
		/// the call throw, and the first object's value must implement IComparable.
		/// </summary>
		public class ObjectComparer : System.Collections.IComparer
		{
			protected string[] Fields;
			protected bool[] Descending;

			public int Compare(object x, object y)
			{
				System.Type typex = x.GetType();
				System.Type typey = y.GetType();
				for (int i = 0; i < Fields.Length; i++)
				{
					System.Reflection.PropertyInfo property1 = typex.GetProperty(Fields[i]);
					System.Reflection.PropertyInfo property2 = typey.GetProperty(Fields[i]);

					System.IComparable value1 = ((System.IComparable) property1.GetValue(x, null));
					object value2 = property2.GetValue(y, null);
                    
					int r = value1.CompareTo(value2);
					if (r != 0)
					{
						if (Descending[i])
						{
							return -r;
						}
						else
						{
							return r;
						}
					}
				}
				return 0;
			}

			/// <summary>
			/// The params form sorts every field ascending, since a new bool array is all false.
			/// </summary>
			public ObjectComparer(params string[] fields)
				:this(fields, new bool[fields.Length])
			{
			}

			/// <summary>
			/// Both arrays are kept as given without a length check; descending needs at least as
			/// many entries as fields, or Compare runs past its end.
			/// </summary>
			public ObjectComparer(string[] fields, bool[] descending)
			{
				Fields = fields;
				Descending = descending;
			}
		}
		#endregion

		#region Protected Class WarengruppeArtikelComparer

		/// <summary>
		/// Sorts by Warengruppe, then by Artikelnummer left-padded with '0' to 30 characters so
		/// numeric numbers of different length sort by value: in group "A", "99" becomes 28 zeros
		/// plus "99" and comes before "100" with 27 zeros. Unlike the comparers above, a null
		/// Artikelnummer or another object type throws.
		/// </summary>
		protected class WarengruppeArtikelComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				string s1 = ((Positionszeile)x).Warengruppe + ((Positionszeile)x).Artikelnummer.PadLeft(30, "0".ToCharArray()[0]);
				string s2 = ((Positionszeile)y).Warengruppe  + ((Positionszeile)y).Artikelnummer.PadLeft(30, "0".ToCharArray()[0]);

				return s1.CompareTo(s2);

			} // public int Compare
		} // protected class WarengruppeArtikelComparer : IComparer

		#endregion

		#region Spaltenbreiten

		/// <summary>
		/// Column count with the price and amount columns (indices 6 to 9) and without them; in the
		/// short layout those indices do not exist in Spalten, which the group-sum methods check
		/// before writing amounts.
		/// </summary>
		private const int colAnzahl					= 10;
		private const int colAnzahlOhnePreis		= 6;

		// Tabellenspalten tPos
		protected int colMenge = 0;			// Menge
		protected int colMengeVZ = 1;		// Menge Vorzeichen
		protected int colME = 2;			// Mengeneinheit
		protected int colArtikel = 3;		// Artikelnummer
		protected int colARTPH = 4;			// Artikelnummer Prefix
		protected int colBezeichnung = 5;	// Bezeichnung + Position-Zusatztext
		protected int colPreis = 6;			// Preis
		protected int colPreisVZ = 7;		// Preis Vorzeichen
		protected int colBetrag = 8;		// Positionspreis
		protected int colBetragVZ = 9;		// Positionspreis Vorzeichen

		// Tabellenspalten tKonditionenrabatt
		protected int colKondRabatt = 0;	// Konditionenrabatt
		/// <summary>
		/// The discount and packing column indices stay 0 in this class; Valdarel_IXDANIA sets
		/// colKondRabatt and colPosPreis in its InitReport.
		/// </summary>
		protected int colPosPreis = 0;		// Positionspreis

		// Tabellenspalten Verpackungsmengen
		protected int colVPMenge = 0;		// Menge
		protected int colVPMengeVZ = 0;		// Menge Vorzeichen
		protected int colVPME = 0;			// Mengeneinheit
		protected int colVPMengeFaktor = 0;	// :

		protected int colT1 = 0;			// Stammid
		protected int colSize = 0;			// verkürzte Artikelnummer
		protected int colT2 = 0;			// Artikelnummer
		protected int colColorit = 0;

		#endregion

		#region Membervariablen

		/// <summary>
		/// Set in the constructor to Auftragsart == 4, but forced false for Rechnung, Abholkunden
		/// and Nachnahme; when true the Formulartext 153 line is appended to Werbetext.
		/// </summary>
		protected bool barverkauf = false;

		protected int verwaltungsnummer;
		protected int Rechnungsart;
		protected string UIDNummerAnschrift;
		protected string UIDNummerAdresse;
		protected int Kundennummer;
		protected bool Kundennummer_andrucken = true;
		protected string Lieferscheine;

		protected bool FirmenLogoDrucken	= false;
		protected DAL.Firmendaten.FirmenDaten				fd;
		protected int						LeerzeilenZwischenPositionen;
		protected string					Anschrift;
		protected string					Adresse;
		protected bool						MitPreis;
		protected string					Zusatztext;
		protected double					FensterkuvertMarginX;
		protected double					FensterkuvertMarginY;
		protected double					AbstandVorÜberschrift;
		protected Zusatzinfo[]				Zusatzinfos;
		protected string					Währung;
		protected string					USTBefreiungstext;
		protected double					USTBetrag;
		protected USTPosition[]				USTPositionen;
		/// <summary>
		/// Discount amount per VAT position, keyed by the entries of USTPositionen; empty when the
		/// order has no discount, which also selects the combined one-line total in the footer.
		/// </summary>
		protected System.Collections.Hashtable Auftragsrabatte;
		/// <summary>
		/// Total order discount subtracted from every gross value in the footer; stays 0 without a
		/// discount.
		/// </summary>
		protected double					Gesamtauftragsrabatt;
		protected BruttoAuftragswert[]		BruttoAuftragswerte;
		protected Positionszeile[]			Positionszeilen;

		/// <summary>
		/// Goods group name to amount; DrawWarengruppenZusammenfassung prints one line per entry
		/// and the footer reserves a line for each.
		/// </summary>
		protected System.Collections.Hashtable WarengruppenSummierungen = new System.Collections.Hashtable();

		/// <summary>
		/// Running total of all amounts printed so far, including discount and Biersteuer lines; it
		/// survives page breaks and is shown as carry-over at the foot of one page and the head of
		/// the next.
		/// </summary>
		protected double					Übertrag	= 0;

		/// <summary>
		/// Parallel lists with one text and one running amount per "__POS__" group, filled by Print
		/// in the order the groups appear.
		/// </summary>
		protected System.Collections.ArrayList SummenpositionsTexte = new System.Collections.ArrayList();
		protected System.Collections.ArrayList SummenpositionsWerte = new System.Collections.ArrayList();
		/// <summary>
		/// Index of the group being filled, -1 before the first "__POS__" row;
		/// LastSummedSummenposition equal to it means that group's subtotal has been drawn.
		/// </summary>
		protected int AktuelleSummenposition = -1;
		protected int LastSummedSummenposition = -1;
		protected int LastLieferscheinnummer = 0;
		/// <summary>
		/// Next group index for the closing summary, so the summary can continue on another page;
		/// -1 means its heading is not drawn yet.
		/// </summary>
		protected int AktuelleZusammenfassungSummenposition = -1;
		/// <summary>
		/// Part of Übertrag already shown by earlier "__ZWISU__" rows; each such row shows only the
		/// amount added since.
		/// </summary>
		protected double Zwischensumme = 0;

		protected string Adressbezeichnung;
		protected string Betragbezeichnung;
		protected string Rabattbezeichnung;

		protected string ProjektschalterKunde = "";
		protected DAL.Konfiguration.Belegart _Belegart;
		protected int Sprache = 0;
		protected string BetragDankendErhalten ="";

		protected string	Einleitungstext = "";
		/// <summary>
		/// Chooses between a plain delivery date and a week/year label from DateTimeKW when Print
		/// appends the delivery date to a row.
		/// </summary>
		protected bool	LieferdatumalsDatum = true;
		protected string	Liefertermintext = "";
		protected double TotalGewicht = 0;
		protected bool Gewichtandrucken = false;
		protected bool Bestelldatum_andrucken = true;
		protected bool Kopie_andrucken = true;
		protected int Auftragsart = 0;

		protected bool BN_Preis = false;
		protected bool MitSumme = true;

		//Für Kundenwochentext
		protected string	kwText="";
		/// <summary>
		/// Loaded only when Spedition is true; DrawSammelrechnungHeader reloads it per delivery
		/// note, and SpeditionsKopfDatenItem is the cast view the drawing code reads.
		/// </summary>
		protected SpeditionKopfDaten SpeditionKopfDaten;
		protected SpeditionKopfDatenItem SpeditionsKopfDatenItem;
		protected bool	Spedition		= false;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Needs at least one row in Kopfzeile (only the first is read) and casts each header
		/// column to a fixed type, so a missing column or a DBNull value throws. The steps run in
		/// order: header fields, shipping data, config flags, text additions, packed strings, item
		/// rows, optional sort and finally the discount split, which needs USTPositionen and
		/// Positionszeilen already built.
		/// </summary>
		public Standard_IXDANIA(DAL.Firmendaten.FirmenDaten fd,
			DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, Drucker Drucker, string Projektschalter)
			: base (Drucker)
		{
			this.fd = fd;
			
			// Shipping mode depends on the company's order-processing project switches containing
			// "SPEDITION", not on the customer switches passed in Projektschalter.
			Spedition		= ((DAL.Stammdaten.FirmenStammdaten)fd).Projektschalter(DAL.Konstante.ProjektschalterID.Auftragsbearbeitung).IndexOf("SPEDITION") != -1;
			ProjektschalterKunde = Projektschalter;
			this._Belegart = _Belegart;

			DataTable tKopf = dsBeleg.Tables["Kopfzeile"];
			DataTable tPos = dsBeleg.Tables["Positionszeilen"];

			DataRow rKopf = tKopf.Rows[0];
			verwaltungsnummer	= (int)    rKopf["Auftragsnummer"];
			Adressbezeichnung	= (string) rKopf["Adressbezeichnung"];
			Betragbezeichnung	= (string) rKopf["Betragbezeichnung"];
			Rabattbezeichnung	= (string) rKopf["Rabattbezeichnung"];
			MitPreis			= (bool)   rKopf["MitPreis"];
			MitSumme			= (bool)   rKopf["MitSumme"];
			Werbetext			= (string) rKopf["Werbetext"];
			FensterkuvertMarginX= (double) rKopf["FensterkuvertPosX"];
			FensterkuvertMarginY= (double) rKopf["FensterkuvertPosY"];
			AbstandVorÜberschrift= (double) rKopf["AbstandVorÜberschrift"];
			LeerzeilenZwischenPositionen			= (int)    rKopf["LeerzeilenZwischenPositionen"];
			Anschrift			= (string) rKopf["Anschrift"];
			Adresse				= (string) rKopf["Adresse"];
			Zusatztext			= (string) rKopf["Zusatztext"];
			Einleitungstext		= (string) rKopf["Einleitungstext"];
			Überschrift			= (string) rKopf["Überschrift"];
			Währung				= (string) rKopf["Währung"];
			USTBefreiungstext	= (string) rKopf["USTBefreiungstext"];
			USTBetrag			= (double) rKopf["USTBetrag"];
			BN_Preis			= (bool)	rKopf["BN_Preis"];

			string sZusatzInfo	= (string) rKopf["Zusatzinformation"];
			string[] Zusatzinfos = sZusatzInfo.Split('\n','\r');
			// The info text alternates label and value lines; the array holds Length / 2 pairs and
			// an odd last entry is dropped. "Nr\n42\nSeite\n7" splits into 4 parts and gives 2
			// pairs, which are filled further down after the configuration is loaded.
			this.Zusatzinfos = new Zusatzinfo[Zusatzinfos.Length / 2];

			UIDNummerAnschrift	= (string) rKopf["UID_NR"];

			Auftragsart			= (int)rKopf["Auftragsart"];
			Rechnungsart		= (int)rKopf["Rechnungsart"];
			Sprache				= (int)rKopf["Sprache"];
			Lieferscheine		= (string)rKopf["Lieferscheine"];
			
			// SpeditionsKopfdaten laden
			if(Spedition)
			{
				SpeditionKopfDaten	= new SpeditionKopfDaten((DAL.Stammdaten.FirmenStammdaten)fd);
				SpeditionKopfDaten.Refresh(verwaltungsnummer);
				SpeditionsKopfDatenItem = (SpeditionKopfDatenItem)SpeditionKopfDaten;
			}

			// Only the default branch can make this a cash sale, and only for Auftragsart 4.
			switch(_Belegart)
			{
				case DAL.Konfiguration.Belegart.Rechnung:
				case DAL.Konfiguration.Belegart.Abholkunden:
				case DAL.Konfiguration.Belegart.Nachnahme:
					barverkauf = false;
					break;
				default:
					barverkauf = Auftragsart == 4;
					break;
			}
		
			if(barverkauf)
				BetragDankendErhalten = fd.Konfigurationen.Formulartext(153,Sprache).Wert.Trim();
			else
				BetragDankendErhalten = "";		

			// Loads the configuration set for the document type and order type; document types
			// without their own set use ABAngebotKonfig.
			DAL.Konfiguration.Konfiguration konf = new DAL.Konfiguration.Konfiguration(fd.Database.ServerConnection,fd.Tabellennamen);
			if(_Belegart == DAL.Konfiguration.Belegart.Bestellung)
				konf.Refresh(KonfigurationKennung.ABBestellKonfig,Auftragsart);
			else if(_Belegart == DAL.Konfiguration.Belegart.Auftragsbestätigung)
                konf.Refresh(KonfigurationKennung.ABAngebotKonfig, Auftragsart);
			else if(_Belegart == DAL.Konfiguration.Belegart.Lieferschein)
                konf.Refresh(KonfigurationKennung.ABLieferscheinKonfig, Auftragsart);
			else if(_Belegart == DAL.Konfiguration.Belegart.Abholkunden)
				konf.Refresh(KonfigurationKennung.ABAbholkundenKonfig,Auftragsart);
			else if(_Belegart == DAL.Konfiguration.Belegart.Rechnung)
				konf.Refresh(KonfigurationKennung.ABRechnungKonfig,Auftragsart);
			else
				konf.Refresh(KonfigurationKennung.ABAngebotKonfig,Auftragsart);

			// When nothing is stored for this order type, the same set is loaded again for order
			// type 0 as the general fallback.
			if(konf.Empty)
			{
				if(_Belegart == DAL.Konfiguration.Belegart.Bestellung)
					konf.Refresh(KonfigurationKennung.ABBestellKonfig,0);
				else if(_Belegart == DAL.Konfiguration.Belegart.Auftragsbestätigung)
					konf.Refresh(KonfigurationKennung.ABAngebotKonfig,0);
				else if(_Belegart == DAL.Konfiguration.Belegart.Lieferschein)
					konf.Refresh(KonfigurationKennung.ABLieferscheinKonfig,0);
				else if(_Belegart == DAL.Konfiguration.Belegart.Abholkunden)
					konf.Refresh(KonfigurationKennung.ABAbholkundenKonfig,0);
				else if(_Belegart == DAL.Konfiguration.Belegart.Rechnung)
                    konf.Refresh(KonfigurationKennung.ABRechnungKonfig, 0);
				else
					konf.Refresh(KonfigurationKennung.ABAngebotKonfig,0);
			}

			// Defaults for a config without these flags: no logo, customer number, copy label and
			// plain delivery date on. The catch sets them again because an exception may hit after
			// some flags were already taken from the config.
			FirmenLogoDrucken		= false;
			Kundennummer_andrucken	= true;
			Kopie_andrucken			= true;
			LieferdatumalsDatum		= true;

			try
			{
				BelegKonfigurationItem belegkonfig = new BelegKonfigurationItem(konf);
				FirmenLogoDrucken		= belegkonfig[BelegKonfigId.FirmenLogoAndrucken];
				Kundennummer_andrucken	= belegkonfig[BelegKonfigId.Kundennummer];
				Kopie_andrucken			= belegkonfig[BelegKonfigId.Kopiekennzeichnung];
				LieferdatumalsDatum		= belegkonfig[BelegKonfigId.LieferdatumalsDatum];
				Gewichtandrucken		= belegkonfig[BelegKonfigId.Gewichtandrucken];
			}
			catch
			{
				FirmenLogoDrucken		= false;
				Kundennummer_andrucken	= true;
				Kopie_andrucken			= true;
				LieferdatumalsDatum		= true;
				Gewichtandrucken		= false;
			}
			
			// Werbetext is printed in the footer, so the Formulartext 153 line and the blank lines
			// end up there.
			if(barverkauf)
			{
				//Betrag Dankend erhalten drucken
				Werbetext = Werbetext + "\n" + BetragDankendErhalten + "\n\n\n\n";
			}
			
			// For shipped delivery notes Werbetext is rebuilt as: Beilagen block (label 188 plus
			// the enclosure list) if any, then standard text 191 if set, then the original
			// Werbetext, each block followed by a blank line.
			if(Spedition && _Belegart == DAL.Konfiguration.Belegart.Lieferschein)
			{
				//std-text voranstellen falls vorhanden
				string std = fd.Konfigurationen.Formulartext(191,Sprache).Wert.Trim();
				if(std.Length > 0)
					std += "\n\n";
				// String mit allen Beilagen im Werbetext voranstellen
				string robe = "";
				if(SpeditionsKopfDatenItem.Beilagen.Length > 0)
				{
					robe = fd.Konfigurationen.Formulartext(188,Sprache).Wert.Trim() + "\n" + SpeditionsKopfDatenItem.Beilagen + "\n\n";

				}
				 Werbetext = robe + std + Werbetext;
			}

			// Fills the pairs counted above: entry 2i is the label and 2i+1 the value.
			for(int i=0; i<this.Zusatzinfos.Length; i++)
				this.Zusatzinfos[i] = new Zusatzinfo(Zusatzinfos[2 * i], Zusatzinfos[2 * i + 1]);

			//UST Positionen ermitteln
			{
				string sUSTPos = (string) rKopf["USTPositionen"];
				string[] UST_Positionen = sUSTPos.Split('\n','\r');
                
				// USTPositionen is packed the same way as number pairs; each entry is parsed with
				// double.Parse in the current culture and handed to USTPosition, and a non-numeric
				// entry throws FormatException.
				USTPositionen = new USTPosition[UST_Positionen.Length / 2];
				for(int i=0; i<this.USTPositionen.Length; i++)
					USTPositionen[i] = new USTPosition(double.Parse(UST_Positionen[2 * i]), double.Parse(UST_Positionen[2 * i + 1])); 
			}

            //BruttoAuftragswerte ermitteln
            {
                string sBruttoAuftragswerte = (string)rKopf["BruttoAuftragswerte"];
                string[] BAW_Positionen = sBruttoAuftragswerte.Split('\n', '\r');

                // Gross values come as currency/amount pairs; with BN_Preis the amount goes
                // through Betrag.Round with 1 as second argument, otherwise it is used as parsed.
                BruttoAuftragswerte = new BruttoAuftragswert[BAW_Positionen.Length / 2];
                if(BN_Preis)
                {
                    for (int i = 0; i < this.BruttoAuftragswerte.Length; i++)
                        BruttoAuftragswerte[i] = new BruttoAuftragswert(BAW_Positionen[2 * i], Betrag.Round(double.Parse(BAW_Positionen[2 * i + 1]),1));
                }
                else
                {
                    for (int i = 0; i < this.BruttoAuftragswerte.Length; i++)
                        BruttoAuftragswerte[i] = new BruttoAuftragswert(BAW_Positionen[2 * i], double.Parse(BAW_Positionen[2 * i + 1])); 
                }
            }
			// Rows keep table order, and TotalGewicht sums their kilogram weights for the footer.
			Positionszeilen = new Positionszeile[tPos.Rows.Count];
			TotalGewicht = 0;

			for(int i=0; i<tPos.Rows.Count; i++)
			{
				Positionszeile pos = new Positionszeile(tPos.Rows[i], ProjektschalterKunde, fd.Konfigurationen.Formulartext(159,Sprache).Wert.Trim(), this._Belegart, this.fd);
				TotalGewicht += pos.Gewicht;
				this.Positionszeilen[i] = pos;
			}

			// For Rechnungsart 2, except pickup documents, the rows are re-sorted by goods group
			// and padded article number via an ArrayList; ArrayList.Sort is not stable, so rows
			// with equal keys may change their relative order.
			if(Rechnungsart == 2 && _Belegart != DAL.Konfiguration.Belegart.Abholkunden) 
				// Saisonrechnung
			{
				System.Collections.ArrayList sortitems = new System.Collections.ArrayList();
				foreach(Positionszeile pos in Positionszeilen)
					sortitems.Add(pos);
				sortitems.Sort(new WarengruppeArtikelComparer());

				Positionszeilen = new Positionszeile[sortitems.Count];

				int i1 = 0;
				foreach(object o in sortitems)
				{
					Positionszeile pos = (Positionszeile)o;
					Positionszeilen[i1] = pos;
					i1++;
				}
			}

			Auftragsrabatte = new System.Collections.Hashtable();
			// Auftragsrabatt is signed: a positive value is a fixed amount, a negative value a
			// percentage (-10 meaning 10 %).
			double AR = (double)rKopf["Auftragsrabatt"];
			
			// A fixed amount is booked on the first VAT position; the Debug.Assert expects exactly
			// one. With BN_Preis the total is taken out of gross: AR 12 at 20 % VAT gives 12 × 100
			// / 120 = 10.
			if(AR > 0)
			{
				System.Diagnostics.Debug.Assert(USTPositionen.Length == 1);
				Auftragsrabatte[USTPositionen[0]] = AR;
				if (BN_Preis)
				{
					Gesamtauftragsrabatt = AR * 100 / (100 + USTPositionen[0].Umsatzsteuer);
				}
				else
				{
					Gesamtauftragsrabatt = AR;
				}
			}
 
			// A percentage discount is computed per VAT position from its net amount, taken as the
			// value after discount: AR -10 and Netto 90 give 90 × 100 / 90 − 90 = 10, rounded to
			// cents, and the total is the sum over all rates.
			if(AR < 0)
			{
				Rabattbezeichnung = Rabattbezeichnung + " " + (-AR).ToString() + "%";

				foreach(USTPosition _ustpos in USTPositionen)
				{
					double Auftragsrabatt = _ustpos.Netto * 100 / (100 + AR) - _ustpos.Netto;
					Auftragsrabatt = Betrag.Round(Auftragsrabatt, 2);

					Auftragsrabatte[_ustpos] = Auftragsrabatt;
					Gesamtauftragsrabatt += Auftragsrabatt;
				}

				// erg is the sum of all rows after condition and special discounts plus
				// Biersteuer, the figure the rate totals and discounts should add up to.
				double erg = 0;
				foreach(Positionszeile pos in Positionszeilen)
				{
					erg += pos.Positionspreis;
					erg -= pos.KonditionenrabattWert;
					erg -= pos.SonderrabattWert;
					erg += pos.BiersteuerWert;
				}
                
				// Das folgende brauchen wir für die Zuweisung des Rundungsfehlers
				double sumbrutto = 0;
				USTPosition _GrößterUSTPosten = null;
				// The comparison base is gross per rate with BN_Preis and net otherwise, and the
				// rate with the largest base takes any rounding difference.
				if(BN_Preis)
				{
					foreach(USTPosition _ustpos in USTPositionen)
					{
						sumbrutto += _ustpos.Brutto;
						if(_GrößterUSTPosten == null || _ustpos.Brutto > _GrößterUSTPosten.Brutto)
							_GrößterUSTPosten = _ustpos;
					}
				}
				else
				{
					foreach(USTPosition _ustpos in USTPositionen)
					{
						sumbrutto += _ustpos.Netto;
						if(_GrößterUSTPosten == null || _ustpos.Netto > _GrößterUSTPosten.Netto)
							_GrößterUSTPosten = _ustpos;
					}
				}
				sumbrutto = Betrag.Round(sumbrutto);

				// If base plus discounts misses erg, the gap goes onto the largest rate's discount
				// entry only, while Gesamtauftragsrabatt keeps the unadjusted sum; e.g. erg
				// 100.01, base 90.00 and discounts 10.00 add 0.01 to that entry.
				if(sumbrutto + Gesamtauftragsrabatt != erg)
				{
					double Differenz = erg - (sumbrutto + Gesamtauftragsrabatt);
					Auftragsrabatte[_GrößterUSTPosten] = (double)Auftragsrabatte[_GrößterUSTPosten] + Differenz;
				}
			}
		}

		/// <summary>
		/// Runs the full constructor first, so this value replaces the logo flag read from the
		/// configuration.
		/// </summary>
		public Standard_IXDANIA(DAL.Firmendaten.FirmenDaten fd,
			DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, Drucker Drucker, string Projektschalter,
			bool Firmenlogo_drucken)
			: this (fd, dsBeleg, _Belegart, Drucker, Projektschalter) 
		{
			FirmenLogoDrucken = Firmenlogo_drucken;
		}

		/// <summary>
		/// Likewise replaces the configured customer-number flag after the constructor chain has
		/// run.
		/// </summary>
		public Standard_IXDANIA(DAL.Firmendaten.FirmenDaten fd,
			DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, Drucker Drucker, string Projektschalter,
			bool Firmenlogo_drucken, bool Kundennummer_drucken)
			: this (fd, dsBeleg, _Belegart,Drucker, Projektschalter, Firmenlogo_drucken) 
		{
			Kundennummer_andrucken = Kundennummer_drucken;
		}

		#endregion

		/// <summary>
		/// Column indices are reset before the array is built, so the layout matches the cells
		/// Print writes. kwText gets a trailing space only when set, so it joins the week label in
		/// Print without a double gap.
		/// </summary>
		protected override void InitReport()
		{
			colMenge = 0;
			colMengeVZ = 1;
			colME = 2;
			colArtikel = 3;
			colARTPH = 4;
			colBezeichnung = 5;
			colPreis = 6;
			colPreisVZ = 7;
			colBetrag = 8;
			colBetragVZ = 9;

			//Lieferdatum als Lieferdatum andrucken?			
			Liefertermintext = fd.Konfigurationen.Formulartext(169,Sprache).Wert.Trim();
			//Kundenwochenkennung andrucken wenn Lieferdatum als Lieferdatum abgestellt wird
			kwText = fd.Konfigurationen.Formulartext(180,Sprache).Wert.Trim();
			if(kwText.Length > 0)
				kwText += " ";

			// With neither prices nor sums only six columns are created and the price block below
			// is skipped.
			Spalten = new Spalte[(MitPreis | MitSumme) ? colAnzahl : colAnzahlOhnePreis];
			Spalten[colMenge]									= new Spalte(fd.Konfigurationen.Formulartext(126,Sprache).Wert.Trim(), 15, false, sfRight);
			Spalten[colMengeVZ]									= new Spalte("", 2, false, sfLeftTrim);
			Spalten[colME]										= new Spalte(fd.Konfigurationen.Formulartext(127,Sprache).Wert.Trim(), 15, false, sfRight);
			Spalten[colArtikel]									= new Spalte(fd.Konfigurationen.Formulartext(128,Sprache).Wert.Trim(), 15, false, sfRight);
			Spalten[colARTPH]									= new Spalte("", 2, false, sfLeftTrim);
			Spalten[colBezeichnung]								= new Spalte(fd.Konfigurationen.Formulartext(129,Sprache).Wert.Trim(), 0, true, true, sfLeftTrim);
			if(MitPreis | MitSumme)
			{
				// Selects between plain Spalte and PreisSpalte objects for the price, amount and
				// sign columns; titles, widths and alignment are the same either way.
				if(fd.Konfigurationen.PreisAnfangPos.Value == true)
				{
					Spalten[colPreis]								= new Spalte(fd.Konfigurationen.Formulartext(130,Sprache).Wert.Trim(), 20, false, sfRight);
					Spalten[colPreisVZ]								= new Spalte("", 2, false, sfLeftTrim);
					Spalten[colBetrag]								= new Spalte(fd.Konfigurationen.Formulartext(131,Sprache).Wert.Trim(), 20, false, sfRight);
					Spalten[colBetragVZ]							= new Spalte("", 2, false, sfLeftTrim);
				}
				else
				{
					Spalten[colPreis]								= new PreisSpalte(fd.Konfigurationen.Formulartext(130,Sprache).Wert.Trim(), 20, false, sfRight, false);
					Spalten[colPreisVZ]								= new PreisSpalte("", 2, false, sfLeftTrim, false);
					Spalten[colBetrag]								= new PreisSpalte(fd.Konfigurationen.Formulartext(131,Sprache).Wert.Trim(), 20, false, sfRight, false);
					Spalten[colBetragVZ]							= new PreisSpalte("", 2, false, sfLeftTrim, false);
				}
			}
		}

		/// <summary>
		/// Draws the first-page header: optional logo, recipient block anchored at the
		/// window-envelope position, info pairs right-aligned above it, then title, page count,
		/// copy label, delivery address and intro text. Returns the Y where the items start, never
		/// above the envelope position.
		/// </summary>
		protected override float DrawReportHeader(float Y)
		{
			// The logo is drawn only when the flag is set and the file path is non-empty and
			// exists.
			if(FirmenLogoDrucken)
			{
				if(fd.FirmenLogoDatei != "")
				{
					if(File.Exists(fd.FirmenLogoDatei))
					{
						DrawLogo(new System.Drawing.Bitmap(fd.FirmenLogoDatei));
					}
				}
			}

			float AscentBig	= TextHeight(Anschrift,StandardFontBig);

			// neue zweizeilige Anschrift
			float UserY = (float)FensterkuvertMarginY;
			float UserX = (float)FensterkuvertMarginX;
			string Y_BT = null;

			// For shipped delivery notes two labelled blocks stack above the envelope position:
			// the consignee address built from the shipping data under label 189, and label 190
			// right above the normal address. Label 189 is upper-cased when that address equals
			// Adresse, label 190 when Adresse is empty.
			if(Spedition && _Belegart == DAL.Konfiguration.Belegart.Lieferschein)
			{
				 string _AnsprAdresse = Kopfzeile.SetupAnschrift(fd ,"",SpeditionsKopfDatenItem.Anrede,SpeditionsKopfDatenItem.Zuname,SpeditionsKopfDatenItem.Vorname,
					SpeditionsKopfDatenItem.Name2,SpeditionsKopfDatenItem.Name3,SpeditionsKopfDatenItem.Strasse,SpeditionsKopfDatenItem.Land,
					SpeditionsKopfDatenItem.PLZ,SpeditionsKopfDatenItem.Ort,Sprache);

				if(_AnsprAdresse.Length > 0)
				{
					float AscentSpedAdresse = TextHeight(_AnsprAdresse,StandardFontBig);

					if(Adresse == _AnsprAdresse)
						DrawTextLine(fd.Konfigurationen.Formulartext(189,Sprache).Wert.Trim().ToUpper(),
							StandardFontBold, UserX,UserY - AscentBig -
							AscentSpedAdresse - TextHeight("U",StandardFontBold) - 15);
					else
						DrawTextLine(fd.Konfigurationen.Formulartext(189,Sprache).Wert.Trim(),
							StandardFontBold,UserX,UserY - AscentBig - AscentSpedAdresse
							- TextHeight("U",StandardFontBold) - 15);

					DrawTextBlock(_AnsprAdresse,StandardFontBig, UserX, UserY - AscentBig - AscentSpedAdresse - 15,90,0, ref Y_BT);
				}

				if(Adresse.Length == 0)		
					DrawTextLine(fd.Konfigurationen.Formulartext(190,Sprache).Wert.Trim().ToUpper(),
						StandardFontBold, UserX,UserY - AscentBig - TextHeight("U",StandardFontBold));
				else
					DrawTextLine(fd.Konfigurationen.Formulartext(190,Sprache).Wert.Trim(),
						StandardFontBold, UserX,UserY - AscentBig - TextHeight("U",StandardFontBold));
			}
			else
			{
				// Without shipping mode the UID number with label 125 goes one small line plus 5
				// above the address, and only when a UID is set.
				if(UIDNummerAnschrift != "")
					DrawTextLine((fd.Konfigurationen.Formulartext(125,Sprache).Wert.Trim() + 
						" " + UIDNummerAnschrift).Trim(), SmallFont, UserX,
						UserY - AscentBig - TextHeight("U",SmallFont) -5);
			}
			DrawTextBlock(Anschrift, StandardFontBig, UserX, UserY - AscentBig, 90, 0, ref Y_BT);


			// The info block ends at the envelope position: with 4 pairs at line height 10 and
			// UserY 100 it starts at 60; if it is taller than UserY it starts at 0.
			float HöheZusatzinfos = (TextHeight(StandardFont) * Zusatzinfos.Length);
			float CurrY = HöheZusatzinfos < UserY ? 
				UserY- HöheZusatzinfos : 0f;

			float MaxBezWidth = 0;
			float MaxWertWidth = 0;

			foreach(Zusatzinfo zi in Zusatzinfos)
			{
				MaxBezWidth = Math.Max(MaxBezWidth, TextWidth(zi.Bezeichnung, StandardFont));
				MaxWertWidth = Math.Max(MaxWertWidth, TextWidth(zi.Wert, StandardFont));
			}


			MaxWertWidth += 3;

			float WertX = 0;
			float BezX = 0;
			
			// Values end at the right margin (widest value plus 3) and the label column starts one
			// widest label to the left of them.
			WertX = Margins.Right-MaxWertWidth;
			BezX = WertX - MaxBezWidth;


			foreach(Zusatzinfo zi in Zusatzinfos)
			{
				// Customer number and order date lines are recognised by comparing the label with
				// Formulartext 103 and 106 and are dropped when their flags are off; only the
				// value call advances CurrY, so label and value share a line.
				if	(zi.Bezeichnung == fd.Konfigurationen.Formulartext(103,Sprache).Wert.Trim())
				{
					if(Kundennummer_andrucken)
					{
						DrawTextLine(zi.Bezeichnung, StandardFont, BezX, CurrY);
						CurrY = DrawTextLine(zi.Wert, StandardFont, WertX, CurrY, MaxWertWidth, sfRight);
					}
				}
				else	
				{
					if(zi.Bezeichnung == fd.Konfigurationen.Formulartext(106,Sprache).Wert.Trim())
					{
						if(Bestelldatum_andrucken)
						{
							DrawTextLine(zi.Bezeichnung, StandardFont, BezX, CurrY);
							CurrY = DrawTextLine(zi.Wert, StandardFont, WertX, CurrY, MaxWertWidth, sfRight);
						}
					}
					else
					{
						DrawTextLine(zi.Bezeichnung, StandardFont, BezX, CurrY);
						CurrY = DrawTextLine(zi.Wert, StandardFont, WertX, CurrY, MaxWertWidth, sfRight);
					}
				}
			}

			// Items start below whichever is lower on the page, the envelope position or the info
			// block, plus the configured gap before the title.
			Y = Math.Max(UserY, CurrY);
			Y  += (float)AbstandVorÜberschrift;

			Y = DrawTextLine(Überschrift, ÜberschriftFont, Y, sfCenter);

			// Builds "label 1 label N" for the first page and prints it right-aligned just above
			// the title line only when there is more than one page. When the copy label that
			// follows is not printed, its height is still skipped so original and copy share the
			// same layout.
			string text = fd.Konfigurationen.Formulartext(132,Sprache).Wert.Trim() + " " + 1 + " " +
				fd.Konfigurationen.Formulartext(133,Sprache).Wert.Trim() + " " + PageCount;

			float AscentSmall	= TextHeight(text,StandardFont);

			if(PageCount > 1)
				DrawTextLine(text, StandardFont, Y - AscentSmall, sfRight);

			// Kopieanzeige
			if(Kopie_andrucken && Kopie)
				Y = DrawTextLine(fd.Konfigurationen.Formulartext(134,Sprache).Wert.Trim(), StandardFontBold, Y, sfRight);
			else
				Y += TextHeight(fd.Konfigurationen.Formulartext(134,Sprache).Wert.Trim(), StandardFontBold);

			Y += 5;

			//Adresszeile mit Adressbezeichnung	andrucken
			if(Spedition || Adressbezeichnung == "" || Adresse == "")
			{
				// Adresse leer oder V.d.
			}
			else
			{
				// The delivery address line appears only without shipping mode and with both label
				// and address set; the address block starts 5 units right of the label.
				float BezWidth = TextWidth(Adressbezeichnung, StandardFont);

				DrawTextLine(Adressbezeichnung, StandardFont, Y);
				Y = DrawTextBlock(Adresse, StandardFont, this.Margins.Left + BezWidth + 5, Y, ref Y_BT);
				Y += 5;
			}

			// A trimmed intro text goes between the header and the items.
			if(Einleitungstext.Trim() != "")
			{
				Y = DrawTextBlock(Einleitungstext.Trim(), StandardFont, Margins.Left, Y, ref Y_BT);
				Y += 5;
			}

			return Y;
		} // DrawReportHeader

		/// <summary>
		/// From page 2 on this repeats the logo and a page-info line; page 1 of a shipped delivery
		/// note gets the shipping table instead. Every page then calls the base DrawPageHeader with
		/// the page labels 132 and 133 and, when Übertrag is non-zero, draws the carry-over line.
		/// </summary>
		protected override float DrawPageHeader(float Y)
		{
			if(PageNumber != 1)
			{
				if(FirmenLogoDrucken)
				{
					if(fd.FirmenLogoDatei != "")
					{
						if(File.Exists(fd.FirmenLogoDatei))
						{
							Y = DrawLogo(new System.Drawing.Bitmap(fd.FirmenLogoDatei), Y);
						}
					}
				}

				DrawPageInfo(Y, Überschrift);
			}

			if(PageNumber == 1 && _Belegart == DAL.Konfiguration.Belegart.Lieferschein && Spedition)
			{
				Y = DrawSpeditionsDaten(Y, 0);
			}
						
			Y = base.DrawPageHeader(Y, fd.Konfigurationen.Formulartext(132,Sprache).Wert.Trim(),
				fd.Konfigurationen.Formulartext(133,Sprache).Wert.Trim());
			
			Y = DrawÜbertrag(fd.Konfigurationen.Formulartext(135,Sprache).Wert.Trim(), Y);

			Y += 2;

			return Y;
		} // DrawPageHeader

		/// <summary>
		/// Returns true when the footer does not fit under Y, so another page is printed for it;
		/// otherwise it pins the footer to the bottom margin. FooterHeight has to count what is
		/// drawn below: group totals, weight, Werbetext, VAT note and sum block, then the small
		/// Zusatztext.
		/// </summary>
		protected override bool DrawReportFooter(float Y)
		{
			float fLogoRechts = 0;

			if(FirmenLogoDrucken)
			{
				if(fd.FirmenLogo2Datei != "")
				{
					if(File.Exists(fd.FirmenLogo2Datei))
					{
						fLogoRechts = DrawFooterLogo(new System.Drawing.Bitmap(fd.FirmenLogo2Datei));
					}
				}
			}
			Y += 5;

			float FooterHeight = fLogoRechts;
			string tGewicht = "";

			// Weight is printed in kg with 2 decimals, and only when non-zero and enabled in the
			// config.
			TotalGewicht = Math.Round(TotalGewicht,2);
			if(TotalGewicht != 0 && Gewichtandrucken == true)
			{
				tGewicht = (fd.Konfigurationen.Formulartext(175,Sprache).Wert.Trim() + " " +
					TotalGewicht.ToString("###,###,##0.00") + " kg").Trim();

				FooterHeight += TextHeight(tGewicht, StandardFont);
			}

			int i;

			if(MitSumme)
			{

				// Sum block lines: 1 for the heading plus 1 for a combined line, or one per VAT
				// rate plus one per currency; e.g. 2 rates and 1 currency give 1 + 2 + 1 = 4, and
				// the VAT exemption note adds one more.
				i = 1;
				if(USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
					i++;
				else
				{
					i += USTPositionen.Length;
					i += BruttoAuftragswerte.Length;
				}
				// The exemption note appears only when no VAT is due, a text is set, and the
				// document is neither delivery note nor invoice; the same test guards the drawing
				// below.
				if(USTBetrag == 0 && USTBefreiungstext != "" && _Belegart != DAL.Konfiguration.Belegart.Lieferschein && _Belegart !=  DAL.Konfiguration.Belegart.Rechnung)
					i++;

				FooterHeight += TextHeight(StandardFont) * i + 10;
			}

			float AscentZusatztext	= TextHeight(Zusatztext, Margins.Width, SmallFont);
			float AscentLizenznehmer= TextHeight(Lizenznehmer, Margins.Width, StandardFont);

			// Space for the Lizenznehmer text is reserved only when it equals this exact message;
			// in every other case it is not drawn.
			if(Lizenznehmer == "Dieses Programm wurde unrechtsmäßig erworben!")
				FooterHeight = FooterHeight + AscentZusatztext + AscentLizenznehmer;
			else
				FooterHeight += AscentZusatztext;

			if(Werbetext != "")
				FooterHeight = FooterHeight + TextHeight(Werbetext, Margins.Width, StandardFont)+5;

			FooterHeight += WarengruppenSummierungen.Count * TextHeight(StandardFont);
			if(WarengruppenSummierungen.Count > 0) FooterHeight += 5;

			if(Y + FooterHeight > Margins.Bottom)
				return true;

			// Drawing starts at the bottom margin minus the full footer height, leaving blank
			// space between the last item and the footer.
			Y = Margins.Bottom - FooterHeight;

			string Resttext = null;

			DrawWarengruppenZusammenfassung(ref Y);

			if(tGewicht != "")
				Y = DrawTextLine(tGewicht, StandardFont, Y);

			if(Werbetext != "")
			{
				Y = DrawTextBlock(Werbetext, StandardFont, Y, ref Resttext);
				Y += 5;
			}

			if(MitSumme)
			{
				if(USTBetrag == 0 && USTBefreiungstext != "" && _Belegart != DAL.Konfiguration.Belegart.Lieferschein && _Belegart !=  DAL.Konfiguration.Belegart.Rechnung)
					Y = DrawTextLine(USTBefreiungstext,	StandardFont, Y);

				DrawAuftrassummen(Y);
			}
			 
			// Zusatztext is placed from its own bottom-up position, independent of where the sums
			// ended.
			Y = Margins.Bottom - AscentZusatztext - AscentLizenznehmer - fLogoRechts;

			Y = DrawTextBlock(Zusatztext, SmallFont, Y, ref Resttext);

			if(Lizenznehmer == "Dieses Programm wurde unrechtsmäßig erworben!")
			{
				Y = Margins.Bottom - AscentLizenznehmer;
				Y = DrawTextBlock(Lizenznehmer, StandardFont, Y, sfRight, ref Resttext);
			}
			else
				Y = Margins.Bottom - AscentLizenznehmer -1;

			return false;
		} // DrawReportFooter

		/// <summary>
		/// Draws the totals table: a heading row, then either one combined line (single rate,
		/// single currency, no discount) or one line per VAT rate with its discount and one gross
		/// line per currency, closed by a double rule under the currency and amount columns.
		/// Returns Y unchanged for delivery notes and without MitSumme.
		/// </summary>
		protected virtual float DrawAuftrassummen(float Y)
		{
			if(!MitSumme)
				return Y;

			if(_Belegart == DAL.Konfiguration.Belegart.Lieferschein)
				return Y;

			// A local 11-column layout passed through Scale; index colAnzahl (10) is the sign
			// column of the gross amount.
			Spalte[] Spalten = new Spalte[11];

			Spalten[0] = new Spalte("", 0, true, sfRight);
			Spalten[1] = new Spalte(Auftragsrabatte.Count != 0 ? Rabattbezeichnung : "", 32, false, sfRight);
			Spalten[2] = new Spalte("", 2, false, sfRight);
			Spalten[3] = new Spalte(fd.Konfigurationen.Formulartext(136,Sprache).Wert.Trim(), 20, false, sfRight);
			Spalten[4] = new Spalte("", 2, false, sfRight);
			Spalten[5] = new Spalte(fd.Konfigurationen.Formulartext(137,Sprache).Wert.Trim(), 20, false, sfRight);
			Spalten[6] = new Spalte(fd.Konfigurationen.Formulartext(138,Sprache).Wert.Trim(), 30, false, sfRight);
			Spalten[7] = new Spalte("", 2, false, sfRight);
			Spalten[8] = new Spalte("", 10, false, sfLeftTrim);
			Spalten[9] = new Spalte(Betragbezeichnung, 30, false, sfRight);
			Spalten[colAnzahl] = new Spalte("", 2, false, sfRight);

			Scale(Spalten);

			Y = DrawItemsLine(Spalten, Spalten, StandardFont, Y);

			Y += 0.3f;

			// Combined line: net, rate, tax as gross after discount minus net, currency and gross;
			// gross 120 with no discount, net 100 and rate 20 print 100, 20, 20 and 120. Amounts
			// are printed unsigned with their sign in the next column.
			if(USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
			{
				double RG = BruttoAuftragswerte[0].Betrag - Gesamtauftragsrabatt;

				object[] ArrText	= new object[]{"","","","","","","","","","",""};
				ArrText[3] = MLReport.BetragString(Math.Abs(USTPositionen[0].Netto));
				ArrText[4] = USTPositionen[0].Netto < 0 ? "-" : "";
				ArrText[5] = MLReport.BetragString(USTPositionen[0].Umsatzsteuer);
				ArrText[6] = MLReport.BetragString(Math.Abs(RG - USTPositionen[0].Netto));
				ArrText[7] = RG - USTPositionen[0].Netto < 0 ? "-" : "";
				ArrText[8] = BruttoAuftragswerte[0].Währung;
				ArrText[9] = MLReport.BetragString(Math.Abs(RG));
				ArrText[colAnzahl] = RG < 0 ? "-" : "";
				Y = DrawItemsLine(Spalten, ArrText, StandardFont, Y);
			}
			else
			{
				// Umsatzsteuerpositionen
				for(int i=0;i<USTPositionen.Length;i++)
				{
					// Per-rate line: discount when this rate has one, then net, rate and tax
					// amount, each signed in its neighbouring column.
					object[]	ArrText	= new object[]{"","","","","","","","","","",""};
					if(Auftragsrabatte.ContainsKey(USTPositionen[i]))
					{
						double Rabatt = (double)Auftragsrabatte[USTPositionen[i]];
						ArrText[1] = MLReport.BetragString(Math.Abs(Rabatt));
						ArrText[2] = Rabatt < 0 ? "-" : "";
					}
					ArrText[3] = MLReport.BetragString(Math.Abs(USTPositionen[i].Netto));
					ArrText[4] = USTPositionen[i].Netto < 0 ? "-" : "";
					ArrText[5] = MLReport.BetragString(USTPositionen[i].Umsatzsteuer);
					ArrText[6] = MLReport.BetragString(Math.Abs(USTPositionen[i].Umsatzsteuerbetrag));
					ArrText[7] = USTPositionen[i].Umsatzsteuerbetrag < 0 ? "-" : "";

					Y = DrawItemsLine(Spalten, ArrText, StandardFont, Y);
				}

				// Brutto Auftragswert
				foreach(BruttoAuftragswert baw in BruttoAuftragswerte)
				{
					object[]	ArrText	= new object[]{"","","","","","","","","","",""};
					ArrText[8] = baw.Währung;
					// Each currency's gross has the whole Gesamtauftragsrabatt subtracted.
					double RG = baw.Betrag - Gesamtauftragsrabatt;
					ArrText[9] = MLReport.BetragString(Math.Abs(RG));
					ArrText[colAnzahl] = RG < 0 ? "-" : "";
					Y = DrawItemsLine(Spalten, ArrText, StandardFont, Y);
				}
			}

			// DrawLine
			float X = Margins.Left;
			// X is the left edge of column 8 (the currency), so the double rule spans currency,
			// amount and sign.
			for(int i=0;i<8;i++)
				X += Spalten[i].Width;

			float Breite = Spalten[8].Width + Spalten[9].Width + Spalten[colAnzahl].Width;
			DrawHorizontalLine(X, Y, Breite);

			Y += 0.5f;

			DrawHorizontalLine(X, Y, Breite);

			return Y + 0.5f;
		} // DrawAuftrassummen

		/// <summary>
		/// Draws the carry-over in the amount column with the given label; skipped when it is zero
		/// or sums are off. Uses the report's own Spalten, so it needs InitReport to have run.
		/// </summary>
		protected virtual float DrawÜbertrag(string Text, float Y)
		{
			if(Übertrag == 0 || !(MitSumme))
				return Y;

			object[] ArrText = new object[Spalten.Length];
			for(int i=0;i<Spalten.Length;i++)
				ArrText[i] = "";

			ArrText[colBezeichnung]	= Text;
			ArrText[colBetrag]		= MLReport.BetragString(Übertrag < 0 ? -Übertrag : Übertrag);
			ArrText[colBetragVZ]	= Übertrag < 0 ? "-" : "";

			return DrawItemsLine(ArrText, StandardFont, Y);
		} // DrawÜbertrag

		/// <summary>
		/// Closes the current group with a rule, its total and a double rule under the amount
		/// column. Returns false without drawing when no group exists or there is no room for the
		/// line plus one spare line; in the six-column layout it only marks the group as summed.
		/// Print ends the page after calling it either way, so a failed attempt is tried again on
		/// the next page.
		/// </summary>
		protected virtual bool DrawSummenpositionSummierung(ref float CurrY)
		{
			if(SummenpositionsTexte.Count == 0)
				return false;

			float HeightSummenline = TextHeight(StandardFont) + 5;
			float Abstand = TextHeight(StandardFont) + 2;

			if(CurrY + HeightSummenline > Margins.Bottom - Abstand)
				return false;
			if(colBetragVZ >= Spalten.Length)
			{
				LastSummedSummenposition = AktuelleSummenposition;
				return true;
			}

			float X = Margins.Left;
			for(int i=0;i<colBetrag;i++)
				X += Spalten[i].Width;

			float Breite = Spalten[colBetrag].Width + Spalten[colBetragVZ].Width;

			DrawHorizontalLine(X, CurrY, Breite);

			CurrY += 0.5f;

			object[] ArrText = new object[Spalten.Length];
			for(int i=0;i<Spalten.Length;i++)
				ArrText[i] = "";

			double SP = (double)SummenpositionsWerte[AktuelleSummenposition];
			ArrText[colBetrag]		= MLReport.BetragString(Math.Abs(SP));
			ArrText[colBetragVZ]	= SP < 0 ? "-" : "";


			CurrY = DrawItemsLine(ArrText, StandardFont, CurrY, Abstand);

			DrawHorizontalLine(X, CurrY, Breite);

			CurrY += 0.5f;

			DrawHorizontalLine(X, CurrY, Breite);

			LastSummedSummenposition = AktuelleSummenposition;

			return true;

		} // DrawSummenpositionSummierung

		/// <summary>
		/// Lists all groups with their totals after the items, starting with heading 139. It
		/// resumes from AktuelleZusammenfassungSummenposition, returns true when the page is full
		/// so Print asks for another page, and false once every group is listed or when there are
		/// none.
		/// </summary>
		protected virtual bool DrawSummenpositionZusammenfassung(ref float CurrY)
		{
			if(SummenpositionsTexte.Count == 0)
				return false;

			object[] ArrText = new object[Spalten.Length];
			for(int i=0;i<Spalten.Length;i++)
				ArrText[i] = "";

			if(AktuelleZusammenfassungSummenposition == -1)
			{
				ArrText[colBezeichnung] = fd.Konfigurationen.Formulartext(139,Sprache).Wert.Trim();
				CurrY = DrawItemsLine(Spalten, ArrText, StandardFontBig, CurrY);
				AktuelleZusammenfassungSummenposition = 0;
			}

			CurrY += 5;

			// Rows are added while one more standard line fits above the bottom margin.
			while(CurrY + TextHeight(StandardFont) < Margins.Bottom - 1)
			{
				double SP = (double)SummenpositionsWerte[AktuelleZusammenfassungSummenposition];
				ArrText[colBezeichnung] = (string)SummenpositionsTexte[AktuelleZusammenfassungSummenposition];
				if(colBetragVZ < Spalten.Length)
				{
					ArrText[colBetrag]		= MLReport.BetragString(Math.Abs(SP));
					ArrText[colBetragVZ]	= SP < 0 ? "-" : "";
				}

				CurrY = DrawItemsLine(Spalten, ArrText, StandardFont, CurrY);

				AktuelleZusammenfassungSummenposition++;
				if(AktuelleZusammenfassungSummenposition == SummenpositionsTexte.Count)
					return false;
			}

			return true;

		} // DrawSummenpositionZusammenfassung

		/// <summary>
		/// Prints one "label group = amount" line per entry in Hashtable order, which is not
		/// sorted, then adds 5 units of space even when there are no entries.
		/// </summary>
		protected virtual void DrawWarengruppenZusammenfassung(ref float CurrY)
		{
			object[] ArrText = new object[Spalten.Length];
			for(int i=0;i<Spalten.Length;i++)
				ArrText[i] = "";

			foreach(System.Collections.DictionaryEntry de in WarengruppenSummierungen)
			{
				string	Warengruppe	= (string)de.Key;
				double	Wert		= (double)de.Value;

				ArrText[colBezeichnung] = fd.Konfigurationen.Formulartext(140,Sprache).Wert.Trim() + " " + Warengruppe + " = " + (Wert < 0 ? "-" : "") + MLReport.BetragString(Math.Abs(Wert));

				CurrY = DrawItemsLine(Spalten, ArrText, StandardFont, CurrY);
			}

			CurrY += 5;

		} // DrawWarengruppenZusammenfassung

		/// <summary>
		/// Draws one page and returns true while more pages are needed. Page 1 resets all running
		/// state, so a reprint starts fresh; iIndex points at the next item row and is advanced
		/// only after the row is fully drawn, so a row that does not fit is tried again on the next
		/// page.
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			bool FirstonPage = true;

			if(Pagenumber == 1)
			{
				iIndex = 0;
				Übertrag = 0;
				Zwischensumme = 0;
				SummenpositionsTexte.Clear();
				SummenpositionsWerte.Clear();
				AktuelleSummenposition = -1;
				LastSummedSummenposition = -1;
				AktuelleZusammenfassungSummenposition = -1;
				LastLieferscheinnummer = 0;
			}

			float Y = Margins.Top;
			
			if(Pagenumber == 1)
			{
				Y = DrawReportHeader(Y);
			}

			Y = DrawPageHeader(Y);

			// When DrawCutItems returns a Y below the current one, items continue there plus the
			// usual gap between rows.
			float Y2 = DrawCutItems(StandardFont, Y);
			if(Y2 > Y) Y = Y2 + LeerzeilenZwischenPositionen * 5;

			// Wegen des horizontalen Striches muß das Button soweit hochgezogen werden
			float untererRand = (TextHeight(StandardFont) * 2) + 2;

			// untererRand keeps two lines plus 2 free at the bottom; the finally block below draws
			// the carry-over into that space.
			object[] ArrText;

			try
			{
				// For Rechnungsart 2 the first page lists the delivery notes before the items.
				if(PageNumber == 1)
				{
					if(Rechnungsart == 2)
					{
						if(Lieferscheine != "")
						{
							Y = DrawMonatsrechnung(Lieferscheine, Y);
						}
					}
				}

				while(iIndex < Positionszeilen.Length)
				{
					Positionszeile pos = Positionszeilen[iIndex];

					// Forced page break: the marker row is consumed and nothing is drawn for it.
					if(pos.Artikelnummer == "__PAGE__BREAK__")
					{
						iIndex++;
						return true;
					}

					// On a new group the previous group's subtotal is drawn first and the page
					// ends without advancing iIndex; on the next page both counters match and the
					// same marker row opens the new group.
					if(pos.Artikelnummer == "__POS__")
					{
						if(LastSummedSummenposition != AktuelleSummenposition)
						{
							// vorherige Summenposition summieren
							DrawSummenpositionSummierung(ref Y);
							return true;
						}
					}

					// A subtotal row shows the amount added since the previous subtotal: with
					// Übertrag 300 and Zwischensumme 100 it shows 200 and Zwischensumme becomes
					// 300. The unit "Leer" suppresses its quantity.
					if(pos.Artikelnummer == "__ZWISU__")
					{
						pos.Preis = 0;
						pos.Mengeneinheit = "Leer";
						pos.Positionspreis = Übertrag - Zwischensumme;
						pos.Zusatztext = "";
					
						Zwischensumme += pos.Positionspreis;
					}

					// Estimated row height: wrapped text plus one line per discount or Biersteuer
					// line and the Stücklängen text, capped at 40 so a very tall row is not pushed
					// off every page.
					float CurrHeight = TextHeight(pos.Text, Spalten[colBezeichnung].Width, StandardFont);

					if(pos.KonditionenrabattWert != 0 && MitSumme)
						CurrHeight += TextHeight(StandardFont);
					if(pos.SonderrabattWert != 0 && MitSumme)
						CurrHeight += TextHeight(StandardFont);
					if(pos.BiersteuerWert != 0 && MitSumme)
						CurrHeight += TextHeight(StandardFont);
					if(pos.Stücklängen != "")
						CurrHeight += TextHeight(pos.Stücklängen, Spalten[colBezeichnung].Width, SmallFont);
					if(CurrHeight > 40)
						CurrHeight = 40;

					if(Y + CurrHeight > Margins.Bottom - untererRand)
						return true;

					//Header wenn nötig andrucken

					ArrText = new object[]{"","","","","","","","","",""};

					// A change of delivery-note number prints a block header for Sammelrechnung
					// (Rechnungsart 1); with shipping mode it first checks room for six lines plus
					// 10.5. The fit of the row itself is checked again after the header.
					if(pos.Lieferscheinnummer != LastLieferscheinnummer)
					{
						if(Rechnungsart == 1)
						{
							if(Spedition)
							{
								if(Y + Math.Abs((TextHeight(StandardFont)*6)+(10.5f)) > Margins.Bottom - untererRand)
									return true;
							}
							Y = DrawSammelrechnungHeader(pos.Lieferscheinnummer, pos.Lieferscheindatum, Y, ref FirstonPage, untererRand);
						}

						LastLieferscheinnummer = pos.Lieferscheinnummer;

						if(Y + CurrHeight > Margins.Bottom - untererRand)
							return true;
					}

					// A "__POS__" row opens a new group with total 0; its own text is drawn like a
					// normal row.
					if(pos.Artikelnummer == "__POS__")
					{
						SummenpositionsTexte.Add(pos.Text);
						SummenpositionsWerte.Add((double)0);
						AktuelleSummenposition++;
					}

					if(pos.Menge != 0 && pos.Mengeneinheit != "Leer")
					{
						ArrText[colMenge]	= MLReport.MengenString(Math.Abs(pos.Menge), pos.Nachkommastellen);
						ArrText[colMengeVZ]	= pos.Menge < 0 ? "-" : "";
						ArrText[colME]		= pos.Mengeneinheit;
					}

					string Text = pos.Text;

					// Marker rows show no article number. Only order confirmations get the
					// delivery date appended, and only for dates after 2000, either as a date or
					// as week/year with kwText.
					if(pos.Artikelnummer != "" && pos.Artikelnummer != "__POS__" && pos.Artikelnummer != "__ZWISU__")
					{
						ArrText[colArtikel]	= ArtikelnummerConverter.ToView(pos.Artikelnummer);
						if(_Belegart == DAL.Konfiguration.Belegart.Auftragsbestätigung)
						{
							if(pos.Lieferscheindatum.Year > 2000)
							{
								if(LieferdatumalsDatum == true)
								{
									if(Liefertermintext != "")
										Text += "\n" + Liefertermintext + " " + pos.Lieferscheindatum.ToShortDateString();
									else
										Text += "\n" + pos.Lieferscheindatum.ToShortDateString();
								}
								else
								{
									DateTimeKW datumkw = new DateTimeKW(pos.Lieferscheindatum);

									if(Liefertermintext != "")
										Text += "\n" + Liefertermintext + " " + kwText + datumkw.ToString();
									else
										Text += "\n" + kwText + datumkw.ToString();
								}
							}
						}
					}

					ArrText[colBezeichnung] = Text;
				
					// Price and amount cells stay empty when zero or switched off; values are
					// printed unsigned with the sign in the next column.
					if(MitPreis && pos.Preis != 0)
					{
						ArrText[colPreis]		= MLReport.PreisString(Math.Abs(pos.Preis), pos.Verrechnungsmenge);
						ArrText[colPreisVZ] = pos.Preis < 0 ? "-" : "";
					}

					if(MitSumme && pos.Positionspreis != 0)
					{
						ArrText[colBetrag]	= MLReport.BetragString(Math.Abs(pos.Positionspreis));
						ArrText[colBetragVZ]= pos.Positionspreis < 0 ? "-" : "";
					}

					// A rule over the amount column sits above each subtotal row.
					if(pos.Artikelnummer == "__ZWISU__" && (MitPreis || MitSumme))
					{
						float X = Margins.Left;
						for(int i=0;i<colBetrag;i++)
							X += Spalten[i].Width;

						DrawHorizontalLine(X, Y, Spalten[colBetrag].Width + Spalten[colBetragVZ].Width);
						Y++;
					}

					Y = DrawItemsLine(ArrText, StandardFont, Y, untererRand);

					// The subtotal is reset after drawing so it does not enter Übertrag, which
					// already contains those amounts.
					if(pos.Artikelnummer == "__ZWISU__") pos.Positionspreis = 0;

					Übertrag += pos.Positionspreis;

					if(pos.Stücklängen != "")
					{
						ArrText = new object[]{"","","","","","","","","",""};
						ArrText[colBezeichnung]	= pos.Stücklängen;
						Y = DrawItemsLine(ArrText, SmallFont, Y);		
					}

					// Discount lines print a positive value with "-" and subtract it from
					// Übertrag; the Biersteuer line below adds to it instead.
					if(pos.KonditionenrabattWert != 0 && MitSumme)
					{
						ArrText = new object[]{"","","","","","","","","",""};
						ArrText[colBezeichnung]	= pos.Konditionenrabatt.ToString() + "% " + fd.Konfigurationen.Formulartext(141,Sprache).Wert.Trim();
						ArrText[colBetrag]	= MLReport.BetragString(pos.KonditionenrabattWert);
						ArrText[colBetragVZ]	= pos.KonditionenrabattWert < 0 ? "" : "-";
						Übertrag -= pos.KonditionenrabattWert;
						Y = DrawItemsLine(ArrText, StandardFont, Y);		
					}

					if(pos.SonderrabattWert != 0 && MitSumme)
					{
						ArrText = new object[]{"","","","","","","","","",""};
						ArrText[colBezeichnung]	= pos.Sonderrabatt.ToString() + "% " + fd.Konfigurationen.Formulartext(142,Sprache).Wert.Trim();
						ArrText[colBetrag]	= MLReport.BetragString(pos.SonderrabattWert);
						ArrText[colBetragVZ]	= pos.SonderrabattWert < 0 ? "" : "-";
						Übertrag -= pos.SonderrabattWert;
						Y = DrawItemsLine(ArrText, StandardFont, Y);		
					}

					if(pos.BiersteuerWert != 0 && MitSumme)
					{
						ArrText = new object[]{"","","","","","","","","",""};
						ArrText[colBezeichnung]	= "+ " + fd.Konfigurationen.Formulartext(143,Sprache).Wert.Trim();
						ArrText[colBetrag]	= MLReport.BetragString(pos.BiersteuerWert);
						ArrText[colBetragVZ]	= pos.BiersteuerWert < 0 ? "-" : "";
						Übertrag += pos.BiersteuerWert;
						Y = DrawItemsLine(ArrText, StandardFont, Y);		
					}
				
					// Adds the row's net value to the open group; writing at Count − 1 hits the
					// same entry because each Add also increments AktuelleSummenposition.
					if(AktuelleSummenposition >= 0)
					{
						double SP = (double)SummenpositionsWerte[AktuelleSummenposition];
						SP += pos.Positionspreis;
						SP -= pos.KonditionenrabattWert;
						SP -= pos.SonderrabattWert;
						SP += pos.BiersteuerWert;
						SummenpositionsWerte[SummenpositionsWerte.Count - 1] = SP;
					}

					// The last ArrText (row, Stücklängen or a discount line) is cleared and reused
					// for the row's Zusatztext line.
					for(int i=0;i<ArrText.Length;i++)
					{
						ArrText[i] = "";
					}
					ArrText[colBezeichnung]	= pos.Zusatztext;
					Y = DrawItemsLine(ArrText, StandardFont, Y, untererRand);

					iIndex++;

					Y += LeerzeilenZwischenPositionen * 5;
				}

				// After the last row, the final group's subtotal gets its own call and page end,
				// the same way as before a new group.
				if(LastSummedSummenposition != AktuelleSummenposition)
				{
					// vorherige Summenposition summieren
					DrawSummenpositionSummierung(ref Y);
					return true;
				}
			}
			finally
			{
				// Runs on every exit from the try, including page-break returns, so whenever
				// PageNumber is below PageCount the carry-over lands in the reserved bottom space.
				if(PageNumber < PageCount)
					DrawÜbertrag(fd.Konfigurationen.Formulartext(144,Sprache).Wert.Trim(), Margins.Bottom - untererRand);
			}
			// Once all rows and subtotals are out, the group summary and then the footer may each
			// need further pages.
			if(DrawSummenpositionZusammenfassung(ref Y))
				return true;

			return DrawReportFooter(Y);
		} // Print

		/// <summary>
		/// Starts a delivery-note block with 5 units of extra space unless it is the first on the
		/// page; FirstonPage is then cleared for the rest of the page.
		/// </summary>
		protected virtual float DrawSammelrechnungHeader(string Headertext, float CurrY, ref bool FirstonPage)
		{
			if(!FirstonPage)
			{
				CurrY += 5;
			}
			FirstonPage = false;
			CurrY = DrawTextLine(Headertext, StandardFont, CurrY);
			
			CurrY += 2;

			return CurrY;
		}

		/// <summary>
		/// Heading "label number label date" for a Sammelrechnung block; with shipping mode the
		/// shipping data of that delivery note is loaded and drawn with the sender and recipient
		/// lines.
		/// </summary>
		protected virtual float DrawSammelrechnungHeader(int Lieferscheinnummer, DateTime Lieferscheindatum, float CurrY, ref bool FirstonPage, float untererrand)
		{
			string str;
			float TextY;

			str = fd.Konfigurationen.Formulartext(104,Sprache).Wert.Trim() + " " + Convert.ToString(Lieferscheinnummer) + " " + fd.Konfigurationen.Formulartext(145,Sprache).Wert.Trim() + " " + Lieferscheindatum.ToShortDateString();
			TextY = DrawSammelrechnungHeader(str, CurrY, ref FirstonPage);
			if(Spedition)
			{
				SpeditionKopfDaten.RefreshLieferschein(Lieferscheinnummer);
				SpeditionsKopfDatenItem = (SpeditionKopfDatenItem)SpeditionKopfDaten;
				TextY = DrawSpeditionsDaten(TextY, true, untererrand);
			}
			return TextY;
		}

		/// <summary>
		/// One line listing all delivery notes of a Rechnungsart 2 invoice, then 5 units of space.
		/// </summary>
		protected virtual float DrawMonatsrechnung(string Lieferscheine, float CurrY)
		{
			string str;
			str = fd.Konfigurationen.Formulartext(146,Sprache).Wert.Trim() + " " + Lieferscheine;

			CurrY = DrawTextLine(str , StandardFont, CurrY);

			CurrY += 5;


			return CurrY;
		}

		/// <summary>
		/// Page-1 form without the sender and recipient block.
		/// </summary>
		protected virtual float DrawSpeditionsDaten (float Y, float untererrand)
		{
			return DrawSpeditionsDaten(Y, false, untererrand);
		}

		/// <summary>
		/// Draws the shipping table: an optional from/to/sender/recipient block, a parcel table
		/// with marks, count, content and weight, and without mitAbsEmpf a from/to row with total
		/// weight. Returns the Y below the last part.
		/// </summary>
		protected virtual float DrawSpeditionsDaten (float Y, bool mitAbsEmpf, float untererrand)
		{
			Spalte[] Spalten = new Spalte[4];
			object[] ArrText = new object[4];

			if(mitAbsEmpf)
			{
				Spalten[0] = new Spalte("", 25, false, true, sfLeft);
				Spalten[1] = new Spalte("", 0, true, true, sfLeft);
				Spalten[2] = new Spalte("", 1, false, true, sfRight);
				Spalten[3] = new Spalte("", 1, false, true, sfRight);

				Scale(Spalten);

				string _AnsprAdresse = Kopfzeile.SetupAnschrift(fd ,"",SpeditionsKopfDatenItem.Anrede,SpeditionsKopfDatenItem.Zuname,SpeditionsKopfDatenItem.Vorname,
					SpeditionsKopfDatenItem.Name2,SpeditionsKopfDatenItem.Name3,SpeditionsKopfDatenItem.Strasse,SpeditionsKopfDatenItem.Land,
					SpeditionsKopfDatenItem.PLZ,SpeditionsKopfDatenItem.Ort,Sprache)
					.Replace("\n", ", ");

				ArrText[0]	= fd.Konfigurationen.Formulartext(185,Sprache).Wert.Trim() + "\n" + 
					fd.Konfigurationen.Formulartext(186,Sprache).Wert.Trim() + "\n" + 
					fd.Konfigurationen.Formulartext(189,Sprache).Wert.Trim() + "\n" + 
					fd.Konfigurationen.Formulartext(190,Sprache).Wert.Trim();
				ArrText[1]	=  SpeditionsKopfDatenItem.Von + "\n" + 
					SpeditionsKopfDatenItem.Nach + "\n" + 
					_AnsprAdresse + "\n" + 
					SpeditionsKopfDatenItem.Empfaenger.Replace("\n",", ");

				ArrText[2] = "";
				ArrText[3] = "";

				Y = DrawItemsLine(Spalten, ArrText, StandardFont, Y, untererrand);
				Y += 3;
			}

			// Finds the last used parcel slot counting down from 6; a slot is unused when its
			// weight is 0 and mark, count and content are empty. All slots up to the last used one
			// are listed, one line each, so with slots 1 and 3 set three lines are printed and
			// slot 2 stays blank.
			int ZahlDerSpalten = 6;
			//Fürs Zusammenzählen der verschiedenen Colis
			string ZeichenK = "";
			string AnzahlK = "";
			string InhaltK = "";
			string GewichtK = "";

			//Falls 6-Paketspalten nicht ausgefüllt: 5 durchprobieren, falls nicht 4, etc...!!!!!!!!!!
			if(SpeditionsKopfDatenItem.Gewicht6 == 0 && SpeditionsKopfDatenItem.Zeichen6 == "" && SpeditionsKopfDatenItem.Anzahl6 == "" && SpeditionsKopfDatenItem.Inhalt6 == "")
			{
				ZahlDerSpalten--;
				if(SpeditionsKopfDatenItem.Gewicht5 == 0 && SpeditionsKopfDatenItem.Zeichen5 == "" && SpeditionsKopfDatenItem.Anzahl5 == "" && SpeditionsKopfDatenItem.Inhalt5 == "")
				{
					ZahlDerSpalten--;
					if(SpeditionsKopfDatenItem.Gewicht4 == 0 && SpeditionsKopfDatenItem.Zeichen4 == "" && SpeditionsKopfDatenItem.Anzahl4 == "" && SpeditionsKopfDatenItem.Inhalt4 == "")
					{
						ZahlDerSpalten--;
						if(SpeditionsKopfDatenItem.Gewicht3 == 0 && SpeditionsKopfDatenItem.Zeichen3 == "" && SpeditionsKopfDatenItem.Anzahl3 == "" && SpeditionsKopfDatenItem.Inhalt3 == "")
						{
							ZahlDerSpalten--;
							if(SpeditionsKopfDatenItem.Gewicht2 == 0 && SpeditionsKopfDatenItem.Zeichen2 == "" && SpeditionsKopfDatenItem.Anzahl2 == "" && SpeditionsKopfDatenItem.Inhalt2 == "")
							{
								ZahlDerSpalten--;
								if(SpeditionsKopfDatenItem.Gewicht1 == 0 && SpeditionsKopfDatenItem.Zeichen1 == "" && SpeditionsKopfDatenItem.Anzahl1 == "" && SpeditionsKopfDatenItem.Inhalt1 == "")
								{
									ZahlDerSpalten--;
								}
								else
								{
									ZeichenK = SpeditionsKopfDatenItem.Zeichen1;
									AnzahlK = SpeditionsKopfDatenItem.Anzahl1;
									InhaltK = SpeditionsKopfDatenItem.Inhalt1;
									if(SpeditionsKopfDatenItem.Gewicht1 != 0)
										GewichtK = SpeditionsKopfDatenItem.Gewicht1.ToString("######0.00");
									else
										GewichtK = "";
								}
							}
							else
							{
								ZeichenK = SpeditionsKopfDatenItem.Zeichen1 + "\n"
									+ SpeditionsKopfDatenItem.Zeichen2;
								AnzahlK = SpeditionsKopfDatenItem.Anzahl1 + "\n"
									+ SpeditionsKopfDatenItem.Anzahl2;
								InhaltK = SpeditionsKopfDatenItem.Inhalt1 + "\n"
									+ SpeditionsKopfDatenItem.Inhalt2;
								if(SpeditionsKopfDatenItem.Gewicht1 != 0)
									GewichtK = SpeditionsKopfDatenItem.Gewicht1.ToString("######0.00");
								else
									GewichtK = "";
								// A zero weight adds an empty line, so the weight column keeps one
								// line per slot and stays aligned with the other columns.
								if(SpeditionsKopfDatenItem.Gewicht2 != 0)
									GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht2.ToString("######0.00");
								else
									GewichtK += "\n";
							}
						}
						else
						{
							ZeichenK = SpeditionsKopfDatenItem.Zeichen1 + "\n"
								+ SpeditionsKopfDatenItem.Zeichen2 + "\n"
								+ SpeditionsKopfDatenItem.Zeichen3;
							AnzahlK = SpeditionsKopfDatenItem.Anzahl1 + "\n"
								+ SpeditionsKopfDatenItem.Anzahl2 + "\n"
								+ SpeditionsKopfDatenItem.Anzahl3;
							InhaltK = SpeditionsKopfDatenItem.Inhalt1 + "\n"
								+ SpeditionsKopfDatenItem.Inhalt2 + "\n"
								+ SpeditionsKopfDatenItem.Inhalt3;
							if(SpeditionsKopfDatenItem.Gewicht1 != 0)
								GewichtK = SpeditionsKopfDatenItem.Gewicht1.ToString("######0.00");
							else
								GewichtK = "";
							if(SpeditionsKopfDatenItem.Gewicht2 != 0)
								GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht2.ToString("######0.00");
							else
								GewichtK += "\n";
							if(SpeditionsKopfDatenItem.Gewicht3 != 0)
								GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht3.ToString("######0.00");
							else
								GewichtK += "\n";

						}}
					else
					{
						ZeichenK = SpeditionsKopfDatenItem.Zeichen1 + "\n"
							+ SpeditionsKopfDatenItem.Zeichen2 + "\n"
							+ SpeditionsKopfDatenItem.Zeichen3 + "\n"
							+ SpeditionsKopfDatenItem.Zeichen4;
						AnzahlK = SpeditionsKopfDatenItem.Anzahl1 + "\n"
							+ SpeditionsKopfDatenItem.Anzahl2 + "\n"
							+ SpeditionsKopfDatenItem.Anzahl3 + "\n"
							+ SpeditionsKopfDatenItem.Anzahl4;
						InhaltK = SpeditionsKopfDatenItem.Inhalt1 + "\n"
							+ SpeditionsKopfDatenItem.Inhalt2 + "\n"
							+ SpeditionsKopfDatenItem.Inhalt3 + "\n"
							+ SpeditionsKopfDatenItem.Inhalt4;
						if(SpeditionsKopfDatenItem.Gewicht1 != 0)
							GewichtK = SpeditionsKopfDatenItem.Gewicht1.ToString("######0.00");
						else
							GewichtK = "";
						if(SpeditionsKopfDatenItem.Gewicht2 != 0)
							GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht2.ToString("######0.00");
						else
							GewichtK += "\n";
						if(SpeditionsKopfDatenItem.Gewicht3 != 0)
							GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht3.ToString("######0.00");
						else
							GewichtK += "\n";
						if(SpeditionsKopfDatenItem.Gewicht4 != 0)
							GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht4.ToString("######0.00");
						else
							GewichtK += "\n";

					}}
				else
				{
					ZeichenK = SpeditionsKopfDatenItem.Zeichen1 + "\n"
						+ SpeditionsKopfDatenItem.Zeichen2 + "\n"
						+ SpeditionsKopfDatenItem.Zeichen3 + "\n"
						+ SpeditionsKopfDatenItem.Zeichen4 + "\n"
						+ SpeditionsKopfDatenItem.Zeichen5;
					AnzahlK = SpeditionsKopfDatenItem.Anzahl1 + "\n"
						+ SpeditionsKopfDatenItem.Anzahl2 + "\n"
						+ SpeditionsKopfDatenItem.Anzahl3 + "\n"
						+ SpeditionsKopfDatenItem.Anzahl4 + "\n"
						+ SpeditionsKopfDatenItem.Anzahl5;
					InhaltK = SpeditionsKopfDatenItem.Inhalt1 + "\n"
						+ SpeditionsKopfDatenItem.Inhalt2 + "\n"
						+ SpeditionsKopfDatenItem.Inhalt3 + "\n"
						+ SpeditionsKopfDatenItem.Inhalt4 + "\n"
						+ SpeditionsKopfDatenItem.Inhalt5;
					if(SpeditionsKopfDatenItem.Gewicht1 != 0)
						GewichtK = SpeditionsKopfDatenItem.Gewicht1.ToString("######0.00");
					else
						GewichtK = "";
					if(SpeditionsKopfDatenItem.Gewicht2 != 0)
						GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht2.ToString("######0.00");
					else
						GewichtK += "\n";
					if(SpeditionsKopfDatenItem.Gewicht3 != 0)
						GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht3.ToString("######0.00");
					else
						GewichtK += "\n";
					if(SpeditionsKopfDatenItem.Gewicht4 != 0)
						GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht4.ToString("######0.00");
					else
						GewichtK += "\n";
					if(SpeditionsKopfDatenItem.Gewicht5 != 0)
						GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht5.ToString("######0.00");
					else
						GewichtK += "\n";

				}}
			else
			{
				ZeichenK = SpeditionsKopfDatenItem.Zeichen1 + "\n"
					+ SpeditionsKopfDatenItem.Zeichen2 + "\n"
					+ SpeditionsKopfDatenItem.Zeichen3 + "\n"
					+ SpeditionsKopfDatenItem.Zeichen4 + "\n"
					+ SpeditionsKopfDatenItem.Zeichen5 + "\n"
					+ SpeditionsKopfDatenItem.Zeichen6;
				AnzahlK = SpeditionsKopfDatenItem.Anzahl1 + "\n"
					+ SpeditionsKopfDatenItem.Anzahl2 + "\n"
					+ SpeditionsKopfDatenItem.Anzahl3 + "\n"
					+ SpeditionsKopfDatenItem.Anzahl4 + "\n"
					+ SpeditionsKopfDatenItem.Anzahl5 + "\n"
					+ SpeditionsKopfDatenItem.Anzahl6;
				InhaltK = SpeditionsKopfDatenItem.Inhalt1 + "\n"
					+ SpeditionsKopfDatenItem.Inhalt2 + "\n"
					+ SpeditionsKopfDatenItem.Inhalt3 + "\n"
					+ SpeditionsKopfDatenItem.Inhalt4 + "\n"
					+ SpeditionsKopfDatenItem.Inhalt5 + "\n"
					+ SpeditionsKopfDatenItem.Inhalt6;
				if(SpeditionsKopfDatenItem.Gewicht1 != 0)
					GewichtK = SpeditionsKopfDatenItem.Gewicht1.ToString("######0.00");
				else
					GewichtK = "";
				if(SpeditionsKopfDatenItem.Gewicht2 != 0)
					GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht2.ToString("######0.00");
				else
					GewichtK += "\n";
				if(SpeditionsKopfDatenItem.Gewicht3 != 0)
					GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht3.ToString("######0.00");
				else
					GewichtK += "\n";
				if(SpeditionsKopfDatenItem.Gewicht4 != 0)
					GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht4.ToString("######0.00");
				else
					GewichtK += "\n";
				if(SpeditionsKopfDatenItem.Gewicht5 != 0)
					GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht5.ToString("######0.00");
				else
					GewichtK += "\n";
				if(SpeditionsKopfDatenItem.Gewicht6 != 0)
					GewichtK += "\n" + SpeditionsKopfDatenItem.Gewicht6.ToString("######0.00");
				else
					GewichtK += "\n";
			}

			// The parcel table is skipped when no slot is used.
			if(ZahlDerSpalten > 0)
			{
				Spalten[0] = new Spalte(fd.Konfigurationen.Formulartext(181,Sprache).Wert.Trim(), 45, false, true, sfLeft);
				Spalten[1] = new Spalte(fd.Konfigurationen.Formulartext(182,Sprache).Wert.Trim(), 40, false, true, sfLeft);
				Spalten[2] = new Spalte(fd.Konfigurationen.Formulartext(183,Sprache).Wert.Trim(), 2, true, true, sfLeft);
				Spalten[3] = new Spalte(fd.Konfigurationen.Formulartext(184,Sprache).Wert.Trim(), 30, false, true, sfRight);

				Scale(Spalten);

				// In a Sammelrechnung block the heading is plain; on page 1 it is bold and framed
				// by rules.
				if(mitAbsEmpf) {
					Y = DrawItemsLine(Spalten,Spalten, StandardFont, Y, untererrand);
				} else {
					Y = DrawHorizontalLine(Y);
					Y = DrawItemsLine(Spalten,Spalten, StandardFontBold, Y, untererrand);
					Y = DrawHorizontalLine(Y);
				}

				ArrText[0]	= ZeichenK;
				ArrText[1]	= AnzahlK;
				ArrText[2]	= InhaltK;
				ArrText[3]	= GewichtK;

				Y = DrawItemsLine(Spalten, ArrText, StandardFont, Y, untererrand);
				if(!mitAbsEmpf) {
					Y = DrawHorizontalLine(Y);
				}
			}

			Y += 3;
			
			// Only the page-1 form ends with the from/to row and, when set, the total weight.
			if(!mitAbsEmpf) {
				Spalten[0] = new Spalte("", 15, false, true, sfLeft);
				Spalten[1] = new Spalte("", 0, true, true, sfLeft);
				Spalten[2] = new Spalte("", 40, false, true, sfRight);
				Spalten[3] = new Spalte("", 30, false, true, sfRight);

				Scale(Spalten);

				ArrText[0] = fd.Konfigurationen.Formulartext(185,Sprache).Wert.Trim() + "\n"
					+ fd.Konfigurationen.Formulartext(186,Sprache).Wert.Trim();
				ArrText[1] = SpeditionsKopfDatenItem.Von + "\n"
					+ SpeditionsKopfDatenItem.Nach;
				if (SpeditionsKopfDatenItem.TotalGewicht != 0)
				{
					ArrText[2] = fd.Konfigurationen.Formulartext(187,Sprache).Wert.Trim();
					ArrText[3] = SpeditionsKopfDatenItem.TotalGewicht.ToString("######0.00");
				}
				else
				{
					ArrText[2] = "";
					ArrText[3] = "";
				}

				Y = DrawItemsLine(Spalten, ArrText, StandardFont, Y, untererrand);

				Y += 3;
			}
			return Y;
		}
	}
}
