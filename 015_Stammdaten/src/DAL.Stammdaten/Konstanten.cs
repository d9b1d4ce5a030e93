/*
 * Maps the kinds of constants the program asks for to the Kennung codes stored in the constants
 * table, and hands out one filtered list per code. All lists share the single
 * KonstanteViewDataAdapter given to the constructor. Liste creates each list on the first request
 * and keeps it in _Listen, so later calls for the same code return the same instance. Konstante
 * looks up one entry by number within a code's list. The indexer and the named properties are
 * shortcuts over Liste.
 */
using System;
using System.Collections;
using DAL.Konstante;
using DAL.Konstante.DBAL;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Konstanten einer Firma (Tabelle $KONSTANTEN$), nach ihrer Art (Spalte Kennung) in Listen.
	/// Die Tabelle wird einmal gelesen; jede Liste ist eine gefilterte Sicht darauf.
	/// </summary>
	public class Konstanten
	{
		#region Kennungen
		/// <summary>
		/// The values are the codes as stored in the Kennung column, and some differ from the
		/// constant's name. For example, LAGER is "LAGERBEW", PROJEKTSCHALTER is "PRJSCHALTER" and
		/// WARENGRUPPE is "WARENGRP", so a search of the table needs the value, not the name.
		/// </summary>
		internal const string AUFTRAGSART = "AUFTRAGSART";
		internal const string BANKVERBINDUNG = "BANKVERBINDUNG";
		internal const string BELEG_PDF = "BELEG_PDF";
		internal const string BESTELLART = "BESTELLART";
		internal const string BRANCHE = "BRANCHE";
		internal const string ERLOESKTOGRP = "ERLOESKTOGRP";
		internal const string KUNDENGRUPPE = "KUNDENGRUPPE";
		internal const string LAGER = "LAGERBEW";
		internal const string LEITKENNZIFFER = "LEITKENNZIFFER";
		internal const string LIEFERANTENGRP = "LIEFERANTENGRP";
		internal const string LIEFERBEDINGUNG = "LIEFERBEDINGUNG";
		internal const string MAHNKOPF = "MAHNKOPF";
		internal const string MAHNSPESEN = "MAHNSPESEN";
		internal const string MAHNUEBERSCHR = "MAHNUEBERSCHR";
		internal const string MENGENEINHEIT = "MENGENEINHEIT";
		internal const string NATION = "NATION";
		internal const string PREISLISTE = "PREISLISTE";
		internal const string PROJEKTSCHALTER = "PRJSCHALTER";
		internal const string RECHNUNGSART = "RECHNUNGSART";
		internal const string SATZART = "SATZART";
		internal const string SPRACHE = "SPRACHE";
		internal const string STATISTIK = "STATISTIK";
		internal const string USTBEFREIUNG = "USTBEFREIUNG";
		internal const string USTGRUPPE = "USTGRUPPE";
		internal const string VERKAUFSGEBIET = "VERKAUFSGEBIET";
		internal const string VERSANDART = "VERSANDART";
		internal const string WAEHRUNG = "WAEHRUNG";
		internal const string WARENEINKKTOGRP = "WARENEINKKTOGRP";
		internal const string WARENGRUPPE = "WARENGRP";
		internal const string ZAHLUNGSBED = "ZAHLUNGSBED";

		// Die Kennung in der Tabelle zu einer Art, wie das Programm sie anfragt.
		// Der Export der Stammdaten (DAL.ImportExport.Export) schreibt die Nummern der Konstanten unter Namen,
		// die an jeder Stelle dieselbe Art meinen: die, die der Import (DAL.ImportExport.Import) dort liest
		// (z.B. InterneNotiz die Preisliste, ArtikelObjekt die Warengruppe, Versandart die Sprache).
		internal static string Kennung(KonstanteKennung Art)
		{
			// Several enum members share one code. Auftragsart, Prompte_Auftragsart and
			// Blanko_RechnungsanschriftItem all return "AUFTRAGSART", so Liste hands them the same
			// cached list.
			switch(Art)
			{
				case KonstanteKennung.Auftragsart:
				case KonstanteKennung.Prompte_Auftragsart:
				case KonstanteKennung.Blanko_RechnungsanschriftItem:
					return AUFTRAGSART;
				case KonstanteKennung.Bankverbindungstext:
				case KonstanteKennung.Land:
					return BANKVERBINDUNG;
				case KonstanteKennung.ERLOESKONTOGRUPPEN:
				case KonstanteKennung.Kostentraeger:
					return ERLOESKTOGRP;
				case KonstanteKennung.Kundengruppe:				return KUNDENGRUPPE;
				// Lager and Artikel_Typ map to LAGER, whose stored code is "LAGERBEW". The
				// Lagerbewegung property below reads SATZART instead, so these are two lists
				// filtered on different codes.
				case KonstanteKennung.Lager:
				case KonstanteKennung.Artikel_Typ:
					return LAGER;
				case KonstanteKennung.Satzart:
				case KonstanteKennung.LagerbewegungSatzart:
					return SATZART;
				case KonstanteKennung.Lieferantengruppe:		return LIEFERANTENGRP;
				case KonstanteKennung.Mengeneinheit:
				case KonstanteKennung.Prompte_Mengeneinheit:
					return MENGENEINHEIT;
				// Several members map to a code of another kind: InterneNotiz reads the PREISLISTE
				// list and Versandart reads the SPRACHE list. As a result,
				// this[KonstanteKennung.Versandart] and the Versandart property return different
				// lists.
				case KonstanteKennung.InterneNotiz:				return PREISLISTE;
				case KonstanteKennung.BIC:						return VERSANDART;
				case KonstanteKennung.Versandart:				return SPRACHE;
				case KonstanteKennung.Waehrung:					return WAEHRUNG;
				case KonstanteKennung.Warengruppen:
				case KonstanteKennung.ArtikelObjekt:
					return WARENGRUPPE;
				case KonstanteKennung.Zahlungsart:				return BRANCHE;
				case KonstanteKennung.FremdsystemNr:			return VERKAUFSGEBIET;
				case KonstanteKennung.Liefersperre:				return LIEFERBEDINGUNG;
				case KonstanteKennung.Preisgruppe:				return ZAHLUNGSBED;
				case KonstanteKennung.Kostenstelle:				return RECHNUNGSART;
				case KonstanteKennung.Zugangsdatum:				return USTGRUPPE;
				case KonstanteKennung.Abgangsdatum:				return USTBEFREIUNG;
				case KonstanteKennung.Preisliste:				return WARENEINKKTOGRP;
				// These codes have no named constant above and appear only as literals here. For
				// example, Preisberechnungsmethode yields "UMSATZSTEUER".
				case KonstanteKennung.Preisberechnungsmethode:	return "UMSATZSTEUER";
				case KonstanteKennung.Losegroesse:				return "ERLOESKONTO";
				case KonstanteKennung.Auftragsnummernstamm:		return "ETIKETT";
				case KonstanteKennung.Intrastatnummer:
				case KonstanteKennung.preis_Preiscode_standard:
					return "PREISCODE";
				case KonstanteKennung.BUCHUNGSJAHR:
				case KonstanteKennung.konst_REPORT_18:
					return "BUCHUNGSJAHR";
				case KonstanteKennung.FIBUPFADE:
				case KonstanteKennung.konst_REPORT_20:
					return "FIBUPFADE";
				case KonstanteKennung.FIBU:						return "FIBU";
				case KonstanteKennung.konst_REPORT_17:			return "FIBUVERSION";
				case KonstanteKennung.konst_REPORT_19:			return "FIBUMELDUNG";
				case KonstanteKennung.Letzteeingabeparameter:	return "LETZTEEINGABE";
				case KonstanteKennung.PCKasse:					return "PCKASSE";
				// Any member not listed falls back to its own enum name in upper case, so that
				// name must match the stored code letter for letter.
				default:
					return Art.ToString().ToUpper();
			}
		}
		#endregion

		/// <summary>
		/// Maps each code to its cached KonstanteViewList, with the all-constants list stored under
		/// the empty-string key.
		/// </summary>
		private readonly KonstanteViewDataAdapter _DataAdapter;
		private readonly Hashtable _Listen = new Hashtable();

		public Konstanten(KonstanteViewDataAdapter DataAdapter)
		{
			_DataAdapter = DataAdapter;
		}

		// Die Liste einer Kennung (null: alle Konstanten)
		internal KonstanteViewList Liste(string Kennung)
		{
			// Hashtable rejects null keys, so a request for all constants (Kennung null) is stored
			// under "". The list itself is still built with null.
			string Schlüssel = Kennung == null ? "" : Kennung;
			KonstanteViewList l = (KonstanteViewList)_Listen[Schlüssel];
			if(l == null)
			{
				// The list is created only on the first request for this code, and every later
				// call returns this same instance.
				l = new KonstanteViewList(_DataAdapter, Kennung);
				_Listen[Schlüssel] = l;
			}
			return l;
		}

		// Die Konstante einer Kennung mit der Nummer; KonstanteItemView.Leer, wenn es sie nicht gibt
		internal KonstanteItemView Konstante(string Kennung, int Nummer)
		{
			KonstanteViewList l = Liste(Kennung);
			// Searches the code's list on the Nummer column. For example,
			// Konstante(PROJEKTSCHALTER, 3) finds the PRJSCHALTER entry numbered 3, or returns
			// Leer when no entry has that number.
			int Index = l.IndexOf("Nummer", Nummer, true);
			if(Index == -1)
				return KonstanteItemView.Leer;
			return l[Index];
		}

		public KonstanteViewList this[KonstanteKennung Art]
		{
			// Goes through Kennung, unlike the named properties below, which pass their code to
			// Liste directly.
			get { return Liste(Kennung(Art)); }
		}

		#region Listen
		/// <summary>
		/// Each property passes its code straight to Liste, so repeated reads return the cached
		/// list. Lagerbewegung reads the SATZART code and Lagernummer reads the LAGER code.
		/// </summary>
		public KonstanteViewList Alle						{ get { return Liste(null); } }
		public KonstanteViewList Auftragsart				{ get { return Liste(AUFTRAGSART); } }
		public KonstanteViewList Bankverbindungstext		{ get { return Liste(BANKVERBINDUNG); } }
		public KonstanteViewList Bestellart					{ get { return Liste(BESTELLART); } }
		public KonstanteViewList Branche					{ get { return Liste(BRANCHE); } }
		public KonstanteViewList Erlöskontogruppe			{ get { return Liste(ERLOESKTOGRP); } }
		public KonstanteViewList Kundengruppe				{ get { return Liste(KUNDENGRUPPE); } }
		public KonstanteViewList Lagerbewegung				{ get { return Liste(SATZART); } }
		public KonstanteViewList Lagernummer				{ get { return Liste(LAGER); } }
		public KonstanteViewList Leitkennziffer				{ get { return Liste(LEITKENNZIFFER); } }
		public KonstanteViewList Lieferantengruppe			{ get { return Liste(LIEFERANTENGRP); } }
		public KonstanteViewList Lieferbedingung			{ get { return Liste(LIEFERBEDINGUNG); } }
		public KonstanteViewList Mahnkopf					{ get { return Liste(MAHNKOPF); } }
		public KonstanteViewList Mahnspesen					{ get { return Liste(MAHNSPESEN); } }
		public KonstanteViewList Mahnüberschrift			{ get { return Liste(MAHNUEBERSCHR); } }
		public KonstanteViewList Mengeneinheit				{ get { return Liste(MENGENEINHEIT); } }
		public KonstanteViewList Nationen					{ get { return Liste(NATION); } }
		public KonstanteViewList Preisliste					{ get { return Liste(PREISLISTE); } }
		public KonstanteViewList Rechnungsart				{ get { return Liste(RECHNUNGSART); } }
		public KonstanteViewList Sprache					{ get { return Liste(SPRACHE); } }
		public KonstanteViewList Statistik					{ get { return Liste(STATISTIK); } }
		public KonstanteViewList Umsatzsteuerbefreiungstext	{ get { return Liste(USTBEFREIUNG); } }
		public KonstanteViewList Umsatzsteuergruppe			{ get { return Liste(USTGRUPPE); } }
		public KonstanteViewList Verkaufsgebiet				{ get { return Liste(VERKAUFSGEBIET); } }
		public KonstanteViewList Versandart					{ get { return Liste(VERSANDART); } }
		public KonstanteViewList Wareneinkaufskontogruppe	{ get { return Liste(WARENEINKKTOGRP); } }
		public KonstanteViewList Warengruppen				{ get { return Liste(WARENGRUPPE); } }
		public KonstanteViewList Währung					{ get { return Liste(WAEHRUNG); } }
		public KonstanteViewList Zahlungsbedingung			{ get { return Liste(ZAHLUNGSBED); } }
		#endregion

		// Die Überschrift eines Gegenscheins (Lieferschein-Kopie), Kennung 'BELEG_PDF' Nummer 1
		public KonstanteItemView BELEG_PDF_GEGENSCHEIN
		{
			// Looks up number 1 within the BELEG_PDF code. When no such entry exists, the result
			// is KonstanteItemView.Leer rather than null.
			get { return Konstante(BELEG_PDF, 1); }
		}
	}
}
