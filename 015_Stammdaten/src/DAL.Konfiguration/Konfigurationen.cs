/*
 * Answers each settings question the program asks by finding one row of the settings table through
 * the shared data adapter, then falling back step by step. Settings per order type try that order
 * type's number and then number 0; texts try the requested language and then language 0. Company
 * settings go straight to number 0 and language 0. Every path ends in the internal
 * Einstellung(Art, Nummer, Sprache): it returns the table row if there is one, otherwise the
 * default from KonfigurationItemView.StandardKonfigurationen. Typed results are built by wrapping
 * that view in BelegKonfigurationItemView or BoolKonfigurationItemView.
 */
using System;
using System.Data;
using DAL.Konfiguration.DBAL;
using DAL.Konstante;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Die Programmeinstellungen einer Firma (Tabelle $PROGRAMMEINSTELLUNGEN$), gelesen einmal für alle.
	/// Hat die Firma eine Einstellung nicht, gilt die für alle Auftragsarten (Nummer 0) bzw. die der
	/// Sprache 0 und sonst die Standardeinstellung (KonfigurationItemView.StandardKonfigurationen).
	/// </summary>
	public class Konfigurationen
	{
		/// <summary>
		/// Shared by every lookup; its table is loaded on the first lookup (Zeile), not here, and
		/// is read afterwards without reloading.
		/// </summary>
		private readonly KonfigurationViewDataAdapter _DataAdapter;

		public Konfigurationen(KonfigurationViewDataAdapter DataAdapter)
		{
			_DataAdapter = DataAdapter;
		}

		#region Texte
		// Ein Text der Belege (Nummer des Textes) in der Sprache
		public KonfigurationItemView Formulartext(int Nummer, int Sprache)
		{
			return Text(KonfigurationKennung.Formulartext, Nummer, Sprache);
		}

		// Der Einleitungs- bzw. Abschlusstext einer Belegart in der Sprache
		public KonfigurationItemView Formulartext(Belegart Belegart, int Sprache)
		{
			return Text(KonfigurationKennung.Belegtext, (int)Belegart, Sprache);
		}

		public KonfigurationItemView Werbetext(int Sprache)
		{
			return Text(KonfigurationKennung.Werbetext, 0, Sprache);
		}
		#endregion

		#region Belegeinstellungen je Auftragsart
		public BelegKonfigurationItemView Angebot(KonstanteItemView Auftragsart)
		{
			return new BelegKonfigurationItemView(Einstellung(KonfigurationKennung.ABAngebotKonfig, Auftragsart));
		}

		// Auftragsbestätigung und Angebot haben eine Einstellung (wie beim Druck, Standard_IXDANIA)
		public BelegKonfigurationItemView Auftragsbestätigung(KonstanteItemView Auftragsart)
		{
			return new BelegKonfigurationItemView(Einstellung(KonfigurationKennung.ABAngebotKonfig, Auftragsart));
		}

		public BelegKonfigurationItemView Bestellung(KonstanteItemView Auftragsart)
		{
			return new BelegKonfigurationItemView(Einstellung(KonfigurationKennung.ABBestellKonfig, Auftragsart));
		}

		public BelegKonfigurationItemView Lieferschein(KonstanteItemView Auftragsart)
		{
			return new BelegKonfigurationItemView(Einstellung(KonfigurationKennung.ABLieferscheinKonfig, Auftragsart));
		}

		public BelegKonfigurationItemView Rechnung(KonstanteItemView Auftragsart)
		{
			return new BelegKonfigurationItemView(Einstellung(KonfigurationKennung.ABRechnungKonfig, Auftragsart));
		}
		#endregion

		#region Einstellungen je Auftragsart
		// Welche Belege gedruckt werden: 'J'/'N' für Auftragsbestätigung, Lieferschein, Rechnung
		public KonfigurationItemView Belege(KonstanteItemView Auftragsart)
		{
			return Einstellung(KonfigurationKennung.Belege, Auftragsart);
		}

		public BoolKonfigurationItemView Valutadatum(KonstanteItemView Auftragsart)
		{
			return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.Valutadatum, Auftragsart));
		}

		public BoolKonfigurationItemView Sofortdruck(KonstanteItemView Auftragsart)
		{
			return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.Sofortdruck, Auftragsart));
		}

		public BoolKonfigurationItemView VertreterAndrucken(KonstanteItemView Auftragsart)
		{
			return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.VertreterAndrucken, Auftragsart));
		}

		public BoolKonfigurationItemView GedruckteRechnungÄnderbar(KonstanteItemView Auftragsart)
		{
			return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.GedruckteRechnungÄnderbar, Auftragsart));
		}
		#endregion

		#region Einstellungen der Firma
		public BoolKonfigurationItemView PreisAnfangPos
		{
			// Each read runs a new lookup and wraps the result in a new object, so callers see a
			// row only once it is in the loaded table.
			get { return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.PreisAnfangPos, 0, 0)); }
		}

		public BoolKonfigurationItemView LagerabbuchungBeiLSDruck
		{
			get { return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.LagerabbuchungBeiLSDruck, 0, 0)); }
		}

		public BoolKonfigurationItemView Einzelstückverwaltung
		{
			get { return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.Einzelstückverwaltung, 0, 0)); }
		}

		public BoolKonfigurationItemView ResetRückstandsmengen
		{
			get { return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.ResetRückstandsmengen, 0, 0)); }
		}

		public BoolKonfigurationItemView DeleteIndividualtexte
		{
			get { return new BoolKonfigurationItemView(Einstellung(KonfigurationKennung.DeleteIndividualtexte, 0, 0)); }
		}
		#endregion

		#region Suche
		// Die Einstellung der Auftragsart, sonst die für alle Auftragsarten (Nummer 0), sonst die Standardeinstellung
		private KonfigurationItemView Einstellung(KonfigurationKennung Art, KonstanteItemView Auftragsart)
		{
			// Order type number 0 already means "all order types", so it skips the specific lookup
			// and goes straight to the general row.
			if(Auftragsart.Nummer != 0)
			{
				DataRow dr = Zeile(Art, Auftragsart.Nummer, 0);
				if(dr != null)
					return new KonfigurationItemView(dr);
			}
			// Example: order type 3 with no row for (Kennung, 3, 0) falls back to (Kennung, 0, 0),
			// and then to the default.
			return Einstellung(Art, 0, 0);
		}

		// Der Text in der Sprache, sonst in Sprache 0, sonst der Standardtext ("")
		private KonfigurationItemView Text(KonfigurationKennung Art, int Nummer, int Sprache)
		{
			// Language 0 is the fallback language itself, so it needs no separate first attempt.
			if(Sprache != 0)
			{
				DataRow dr = Zeile(Art, Nummer, Sprache);
				if(dr != null)
					return new KonfigurationItemView(dr);
			}
			// The fallback keeps Nummer and drops only the language. Example: Belegtext for
			// Belegart 5 in language 2 tries (5, 2), then (5, 0), then the default text.
			return Einstellung(Art, Nummer, 0);
		}

		// Die Einstellung mit Nummer und Sprache, sonst die Standardeinstellung
		internal KonfigurationItemView Einstellung(KonfigurationKennung Art, int Nummer, int Sprache)
		{
			DataRow dr = Zeile(Art, Nummer, Sprache);
			if(dr != null)
				return new KonfigurationItemView(dr);
			// The default table is keyed by the enum value, so aliases with the same value, such
			// as Rechnung and ABRechnungKonfig, share one default.
			return (KonfigurationItemView)KonfigurationItemView.StandardKonfigurationen[Art];
		}

		private DataRow Zeile(KonfigurationKennung Art, int Nummer, int Sprache)
		{
			// Loads the table only if it is still empty. A lookup on a table that is already
			// filled does not reread the database.
			_DataAdapter.RefreshIfEmpty();
			// The filter uses the table's Kennung for the enum value, not the enum number; Nummer
			// and Sprache are compared as numbers.
			DataRow[] Zeilen = _DataAdapter.dt.Select("Kennung = '" + KonfigurationItemView.Tabellenkennung(Art)
				+ "' AND Nummer = " + Nummer.ToString() + " AND Sprache = " + Sprache.ToString());
			// If several rows match, only the first is used.
			return Zeilen.Length == 0 ? null : Zeilen[0];
		}
		#endregion
	}
}
