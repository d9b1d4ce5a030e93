using System;
using System.Collections;
using System.Data;
using DAL.Common;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Eine Programmeinstellung der Firma (Tabelle $PROGRAMMEINSTELLUNGEN$): ihre Art (Kennung),
	/// ihre Nummer innerhalb der Art (Auftragsart, Belegart oder Nummer des Textes), die Sprache
	/// der Texte und ihr Wert (Text; 'J'/'N' für Schalter).
	/// </summary>
	public class KonfigurationItemView : DALItemView
	{
		public readonly string Kennung;
		public readonly int Nummer;
		public readonly int Sprache;
		public readonly string Wert;

		public KonfigurationItemView(DataRow dr) : base(dr)
		{
			Kennung = (string)dr["Kennung"];
			Nummer = (int)dr["Nummer"];
			Sprache = (int)dr["Sprache"];
			Wert = (string)dr["Wert"];
		}

		// Eine Einstellung, die nicht in der Tabelle steht (StandardKonfigurationen)
		public KonfigurationItemView(KonfigurationKennung Art, string Wert) : base(Guid.Empty)
		{
			Kennung = Tabellenkennung(Art);
			Nummer = 0;
			Sprache = 0;
			this.Wert = Wert;
		}

		// Für die Sichten, die den Wert einer Einstellung deuten
		protected KonfigurationItemView(KonfigurationItemView Konfiguration) : base(Konfiguration.ID)
		{
			Kennung = Konfiguration.Kennung;
			Nummer = Konfiguration.Nummer;
			Sprache = Konfiguration.Sprache;
			Wert = Konfiguration.Wert;
		}

		#region Kennungen
		// Die Kennung in der Tabelle zu einer Art, wie das Programm sie anfragt
		internal static string Tabellenkennung(KonfigurationKennung Art)
		{
			switch(Art)
			{
				case KonfigurationKennung.Belegnummer:				return "BELEGNUMMER";
				case KonfigurationKennung.Formulartext:				return "FORMULARTEXT";
				case KonfigurationKennung.Belegtext:				return "BELEGTEXT";
				case KonfigurationKennung.Werbetext:				return "WERBETEXT";
				case KonfigurationKennung.Beleg:						return "BELEG";
				case KonfigurationKennung.ABAngebotKonfig:			return "BELEG_ANGEBOT";
				case KonfigurationKennung.ABBestellKonfig:			return "BELEG_BESTELLUNG";
				case KonfigurationKennung.ABLieferscheinKonfig:		return "BELEG_LIEFERSCHEIN";
				case KonfigurationKennung.ABRechnungKonfig:			return "BELEG_RECHNUNG";
				case KonfigurationKennung.ABAbholkundenKonfig:		return "BELEG_ABHOLKUNDEN";
				case KonfigurationKennung.Sammelrechnung:			return "BELEG_SAMMELRECHNUNG";
				case KonfigurationKennung.DRUCK_RECHNUNG_04:		return "BELEG_GUTSCHRIFT";
				case KonfigurationKennung.DRUCK_RECHNUNG_24:		return "BELEG_MONATSRECHNUNG";
				case KonfigurationKennung.Mahnung:					return "BELEG_MAHNUNG";
				case KonfigurationKennung.Belege:					return "BELEGE";
				case KonfigurationKennung.Valutadatum:				return "VALUTADATUM";
				case KonfigurationKennung.Sofortdruck:				return "SOFORTDRUCK";
				case KonfigurationKennung.VertreterAndrucken:		return "VERTRETER_ANDRUCKEN";
				case KonfigurationKennung.GedruckteRechnungÄnderbar:	return "GEDRUCKTE_RECHNUNG_AENDERBAR";
				case KonfigurationKennung.PreisAnfangPos:			return "PREIS_ANFANG_POS";
				case KonfigurationKennung.LagerabbuchungBeiLSDruck:	return "LAGERABBUCHUNG_BEI_LS_DRUCK";
				case KonfigurationKennung.Einzelstückverwaltung:		return "EINZELSTUECKVERWALTUNG";
				case KonfigurationKennung.ResetRückstandsmengen:		return "RESET_RUECKSTANDSMENGEN";
				case KonfigurationKennung.DeleteIndividualtexte:		return "DELETE_INDIVIDUALTEXTE";
				case KonfigurationKennung.FirmenLogoDatei:			return "FIRMENLOGO_DATEI";
				case KonfigurationKennung.FirmenLogo2Datei:			return "FIRMENLOGO2_DATEI";
				default:
					return Art.ToString().ToUpper();
			}
		}
		#endregion

		#region Standardkonfigurationen
		// Die Belegeinstellung, wenn die Firma keine hat: Stelle 0 die Leerzeilen zwischen den Positionen,
		// dann je Schalter (BelegKonfigId) 'J' oder 'N'
		private const string StandardBeleg = "0JJJNNJJJJJJJJJJJNJNNJJN";

		/// <summary>
		/// Die Einstellungen, die gelten, wenn die Firma keine hat, nach Art (KonfigurationKennung);
		/// Vorlage für eine neue Einstellung (Konfiguration.New).
		/// </summary>
		public static readonly Hashtable StandardKonfigurationen = Standard();

		private static Hashtable Standard()
		{
			Hashtable h = new Hashtable();
			Add(h, KonfigurationKennung.Belegnummer, "0");
			Add(h, KonfigurationKennung.Formulartext, "");
			Add(h, KonfigurationKennung.Belegtext, "");
			Add(h, KonfigurationKennung.Werbetext, "");
			Add(h, KonfigurationKennung.Beleg, StandardBeleg);
			Add(h, KonfigurationKennung.ABAngebotKonfig, StandardBeleg);
			Add(h, KonfigurationKennung.ABBestellKonfig, StandardBeleg);
			Add(h, KonfigurationKennung.ABLieferscheinKonfig, StandardBeleg);
			Add(h, KonfigurationKennung.ABRechnungKonfig, StandardBeleg);
			Add(h, KonfigurationKennung.ABAbholkundenKonfig, StandardBeleg);
			Add(h, KonfigurationKennung.Sammelrechnung, StandardBeleg);
			Add(h, KonfigurationKennung.DRUCK_RECHNUNG_04, StandardBeleg);
			Add(h, KonfigurationKennung.DRUCK_RECHNUNG_24, StandardBeleg);
			Add(h, KonfigurationKennung.Mahnung, StandardBeleg);
			// Auftragsbestätigung, Lieferschein, Rechnung drucken (KopfzeileItem.AB_Drucken, LS_Drucken, RE_Drucken)
			Add(h, KonfigurationKennung.Belege, "JJJ");
			Add(h, KonfigurationKennung.Valutadatum, "N");
			Add(h, KonfigurationKennung.Sofortdruck, "J");
			Add(h, KonfigurationKennung.VertreterAndrucken, "N");
			Add(h, KonfigurationKennung.GedruckteRechnungÄnderbar, "N");
			Add(h, KonfigurationKennung.PreisAnfangPos, "N");
			Add(h, KonfigurationKennung.LagerabbuchungBeiLSDruck, "N");
			Add(h, KonfigurationKennung.Einzelstückverwaltung, "N");
			Add(h, KonfigurationKennung.ResetRückstandsmengen, "N");
			Add(h, KonfigurationKennung.DeleteIndividualtexte, "N");
			Add(h, KonfigurationKennung.FirmenLogoDatei, "");
			Add(h, KonfigurationKennung.FirmenLogo2Datei, "");
			return h;
		}

		private static void Add(Hashtable h, KonfigurationKennung Art, string Wert)
		{
			h[Art] = new KonfigurationItemView(Art, Wert);
		}
		#endregion
	}
}
