/*
 * Loads one article row through ArtikelDataAdapter. Laden then fills five sub-adapters into the
 * same DataSet ds by article ID and wraps the rows as the items and lists that the properties hand
 * out. Each Refresh variant starts with Clear, so nothing from an earlier article survives a
 * failed fetch. RefreshVerkauf and RefreshEinkauf then look up the conditions that apply to a
 * customer or supplier at a date, using short-lived adapters or the lists already loaded. New
 * Einkaufspreis and Preisliste rows are built from the ds tables without being added to them.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Artikel.DBAL;
using DAL.Einkaufskondition;
using DAL.Einkaufskondition.DBAL;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Stammdaten;
using DAL.Verkaufskondition;
using DAL.Verkaufskondition.DBAL;
using DAL.Vertreterprovision;
using DBAL.SQL.Client;

namespace DAL.Artikel
{
	/// <summary>
	/// Ein Artikel mit seinen Untertabellen (Zusatzdaten, Staffelpreise, Fremdsprachen, Einkaufspreise,
	/// Preislisteneinträge). RefreshVerkauf und RefreshEinkauf lesen ihn für eine Position und suchen
	/// dazu die geltenden Konditionen (Verkaufs- bzw. Einkaufskondition, Preislisteneintrag,
	/// Vertreterprovision, Einkaufspreis des Lieferanten). Update schreibt die Preise des Artikels,
	/// die Staffelpreise, Einkaufspreise und Preislisteneinträge.
	/// </summary>
	public class Artikel : DALItem
	{
		#region Felder
		/// <summary>
		/// Supplies the connection and table names for every adapter and query in this class.
		/// </summary>
		private readonly FirmenStammdaten _FirmenStammdaten;
		private readonly ArtikelzusatzdatenDataAdapter _ZusatzdatenDataAdapter;
		private readonly ArtikelstaffelpreiseDataAdapter _StaffelpreiseDataAdapter;
		private readonly ArtikelfremdspracheDataAdapter _FremdspracheDataAdapter;
		private readonly EinkaufspreisDataAdapter _EinkaufspreisDataAdapter;
		private readonly PreislisteDataAdapter _PreislisteDataAdapter;

		private bool _Verkauf = true;
		private ArtikelzusatzdatenItem _Artikelzusatzdaten = null;
		private ArtikelstaffelpreiseItem _Artikelstaffelpreise = null;
		private ArtikelDatenListe _FremdSprachen = null;
		private ArtikelDatenListe _Einkaufspreise = null;
		private ArtikelDatenListe _Preislisten = null;

		/// <summary>
		/// Set only by RefreshVerkauf or RefreshEinkauf. They are null after Refresh and after
		/// Clear.
		/// </summary>
		private VerkaufskonditionItem _AktuelleVerkaufskondition = null;
		private PreislisteItem _AktuellePreisliste = null;
		private VertreterprovisionItem _AktuelleVertreterprovision = null;
		private EinkaufskonditionItem _AktuelleEinkaufskondition = null;
		private EinkaufspreisItem _AktuellerEinkaufspreis = null;
		#endregion

		/// <summary>
		/// All sub-adapters share one connection and one set of table names. They are created once
		/// and reused by every Laden.
		/// </summary>
		public Artikel(FirmenStammdaten FirmenStammdaten)
			: base(new ArtikelDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
		{
			_FirmenStammdaten = FirmenStammdaten;
			IDbConnection Verbindung = FirmenStammdaten.Database.ServerConnection;
			Tabellennamen Tabellennamen = FirmenStammdaten.Tabellennamen;
			_ZusatzdatenDataAdapter = new ArtikelzusatzdatenDataAdapter(Verbindung, Tabellennamen);
			_StaffelpreiseDataAdapter = new ArtikelstaffelpreiseDataAdapter(Verbindung, Tabellennamen);
			_FremdspracheDataAdapter = new ArtikelfremdspracheDataAdapter(Verbindung, Tabellennamen);
			_EinkaufspreisDataAdapter = new EinkaufspreisDataAdapter(Verbindung, Tabellennamen);
			_PreislisteDataAdapter = new PreislisteDataAdapter(Verbindung, Tabellennamen);
		}

		#region Lesen
		public void Refresh(ArtikelItemView Artikel)
		{
			Clear();
			((ArtikelDataAdapter)da).SetupFetch(IDvon(Artikel));
			Laden();
		}

		// Der Artikel mit der Nummer (wie in der Datenbank), FetchDirection wie ArtikelDataAdapter.SetupFetch
		public void Refresh(string Artikelnummer, FetchDirection FetchDir)
		{
			Clear();
			((ArtikelDataAdapter)da).SetupFetch(Artikelnummer, FetchDir);
			Laden();
		}

		// Für eine Verkaufsposition: die Verkaufskondition des Kunden, der Preislisteneintrag und die Provision des Vertreters am Datum
		public void RefreshVerkauf(ArtikelItemView Artikel, KontaktItemView Kunde, KontaktItemView Vertreter, KonstanteItemView Preisliste, DateTime Datum)
		{
			// IDvon turns a null view into Guid.Empty, so a missing customer, representative or
			// price list is passed on as Guid.Empty.
			RefreshVerkauf(IDvon(Artikel), IDvon(Kunde), IDvon(Vertreter), IDvon(Preisliste), Datum);
		}

		public void RefreshVerkauf(Guid ArtikelID, Guid KundeID, Guid VertreterID, Guid PreislisteID, DateTime Datum)
		{
			Clear();
			((ArtikelDataAdapter)da).SetupFetch(ArtikelID);
			Laden();
			_Verkauf = true;
			// Empty after Laden means no article row was found. The condition fields then stay
			// null from Clear.
			if(Empty)
				return;

			// A new adapter is used per call, and ErsteZeile keeps only the first row, so the
			// adapter's row order decides between several matches.
			VerkaufskonditionDataAdapter vda = new VerkaufskonditionDataAdapter(_FirmenStammdaten.Database.ServerConnection, _FirmenStammdaten.Tabellennamen);
			vda.SetupFetch(KundeID, PreislisteID, ArtikelID, Datum);
			DataRow dr = ErsteZeile(vda);
			if(dr != null)
				_AktuelleVerkaufskondition = new VerkaufskonditionItem(dr);

			// Picks the latest entry that is not after the date. With entries valid from 1 Jan and
			// 1 Mar, Datum 15 Feb takes 1 Jan and Datum 15 Mar takes 1 Mar. With Guid.Empty there
			// is no search and the field stays null.
			if(PreislisteID != Guid.Empty)
			{
				foreach(PreislisteItem p in _Preislisten)
					if(p.Preisliste.ID == PreislisteID && p.GültikkeitAb <= Datum
						&& (_AktuellePreisliste == null || p.GültikkeitAb > _AktuellePreisliste.GültikkeitAb))
						_AktuellePreisliste = p;
			}

			// The provision object is stored whatever Refresh finds, including when VertreterID is
			// Guid.Empty.
			Vertreterprovision.Vertreterprovision Provision = new Vertreterprovision.Vertreterprovision(_FirmenStammdaten);
			Provision.Refresh(VertreterID, KundeID, PreislisteID, ArtikelID, Datum);
			_AktuelleVertreterprovision = Provision;
		}

		// Für eine Einkaufsposition: die Einkaufskondition und der Einkaufspreis des Lieferanten am Datum
		public void RefreshEinkauf(ArtikelItemView Artikel, KontaktItemView Lieferant, KonstanteItemView Preisliste, DateTime Datum)
		{
			Guid ArtikelID = IDvon(Artikel);
			Guid LieferantID = IDvon(Lieferant);
			Clear();
			((ArtikelDataAdapter)da).SetupFetch(ArtikelID);
			Laden();
			_Verkauf = false;
			if(Empty)
				return;

			EinkaufskonditionDataAdapter eda = new EinkaufskonditionDataAdapter(_FirmenStammdaten.Database.ServerConnection, _FirmenStammdaten.Tabellennamen);
			// The price list ID also goes into the supplier condition lookup; it is Guid.Empty
			// when there is none.
			eda.SetupFetch(LieferantID, IDvon(Preisliste), ArtikelID, Datum);
			DataRow dr = ErsteZeile(eda);
			if(dr != null)
				_AktuelleEinkaufskondition = new EinkaufskonditionItem(dr);

			// No date is compared here: the last entry for the supplier in list order wins. With
			// no entry, the field stays null.
			foreach(EinkaufspreisItem e in _Einkaufspreise)
				if(e.Lieferant.ID == LieferantID)
					_AktuellerEinkaufspreis = e;
		}

		/// <summary>
		/// When Fill finds no row, nothing else is loaded and every sub-item and list stays null.
		/// The sub-adapters must create the tables Zusatzdaten, Staffelpreise, Fremdsprachen,
		/// Einkaufspreise and Preislisten that are read below.
		/// </summary>
		private void Laden()
		{
			if(!Fill())
				return;
			DataRow drArtikel = DefaultTable.Rows[0];
			Guid ArtikelID = (Guid)drArtikel["ID"];

			_ZusatzdatenDataAdapter.SetupFetch(ArtikelID);
			_ZusatzdatenDataAdapter.Fill(ds);
			_StaffelpreiseDataAdapter.SetupFetch(ArtikelID);
			_StaffelpreiseDataAdapter.Fill(ds);
			_FremdspracheDataAdapter.SetupFetch(ArtikelID);
			_FremdspracheDataAdapter.Fill(ds);
			_EinkaufspreisDataAdapter.SetupFetch(ArtikelID);
			_EinkaufspreisDataAdapter.Fill(ds);
			_PreislisteDataAdapter.SetupFetch(ArtikelID);
			_PreislisteDataAdapter.Fill(ds);

			Attach(new ArtikelItem(drArtikel, _FirmenStammdaten));

			// Ohne Zusatzdaten oder Staffelpreise: eine leere Zeile, die nicht in der Tabelle steht
			DataTable t = ds.Tables["Zusatzdaten"];
			DataRow dr;
			if(t.Rows.Count > 0)
				dr = t.Rows[0];
			else
			{
				// The new row follows the table's schema but is not added to it. It gets a fresh
				// ID, the article ID and a net price of 0.
				dr = t.NewRow();
				dr["ID"] = Guid.NewGuid();
				dr["ArtikelID"] = ArtikelID;
				dr["Nettopreis"] = 0.0;
			}
			_Artikelzusatzdaten = new ArtikelzusatzdatenItem(dr);

			t = ds.Tables["Staffelpreise"];
			if(t.Rows.Count > 0)
				dr = t.Rows[0];
			else
			{
				dr = t.NewRow();
				dr["ID"] = Guid.NewGuid();
				dr["ArtikelID"] = ArtikelID;
				// Zeroes all ten tiers, Ab_Menge1 to Ab_Menge10 and Preis1 to Preis10.
				for(int i = 1; i <= 10; i++)
				{
					dr["Ab_Menge" + i.ToString()] = 0.0;
					dr["Preis" + i.ToString()] = 0.0;
				}
			}
			_Artikelstaffelpreise = new ArtikelstaffelpreiseItem(dr);
			// Only a new detached row needs the handler; a row read from the database is already
			// in its table.
			if(dr.RowState == DataRowState.Detached)
				_Artikelstaffelpreise.Changed += new EventHandler(Staffelpreise_Changed);

			_FremdSprachen = new ArtikelDatenListe();
			foreach(DataRow drFremdsprache in ds.Tables["Fremdsprachen"].Rows)
				_FremdSprachen.Add(new FremdSpracheItem(drFremdsprache, _FirmenStammdaten));

			_Einkaufspreise = new ArtikelDatenListe();
			foreach(DataRow drEinkaufspreis in ds.Tables["Einkaufspreise"].Rows)
				_Einkaufspreise.Add(new EinkaufspreisItem(drEinkaufspreis, _FirmenStammdaten));

			_Preislisten = new ArtikelDatenListe();
			foreach(DataRow drPreisliste in ds.Tables["Preislisten"].Rows)
				_Preislisten.Add(new PreislisteItem(drPreisliste, _FirmenStammdaten));
		}

		// Die leere Staffel kommt in die Tabelle, sobald ein Wert gesetzt wird
		private void Staffelpreise_Changed(object sender, EventArgs e)
		{
			// On the first change the row joins its table, so the Staffelpreise adapter inserts it
			// on Update. Later changes find it attached and do not add it again.
			DataRow dr = _Artikelstaffelpreise.Row;
			if(dr.RowState == DataRowState.Detached)
				dr.Table.Rows.Add(dr);
		}

		/// <summary>
		/// Uses a fresh DataSet and returns null when Fill reports no rows or the first table is
		/// empty.
		/// </summary>
		private static DataRow ErsteZeile(DataAdapterBase Adapter)
		{
			DataSet Daten = new DataSet();
			if(Adapter.Fill(Daten) <= 0 || Daten.Tables[0].Rows.Count == 0)
				return null;
			return Daten.Tables[0].Rows[0];
		}

		private static Guid IDvon(DALItemView View)
		{
			// The cast to object compares the reference itself, so no == operator defined for the
			// view types is used.
			return (object)View == null ? Guid.Empty : View.ID;
		}

		/// <summary>
		/// Resets _Verkauf to true, so after a plain Refresh the article counts as read for sales.
		/// </summary>
		public override void Clear()
		{
			_Verkauf = true;
			_Artikelzusatzdaten = null;
			_Artikelstaffelpreise = null;
			_FremdSprachen = null;
			_Einkaufspreise = null;
			_Preislisten = null;
			_AktuelleVerkaufskondition = null;
			_AktuellePreisliste = null;
			_AktuelleVertreterprovision = null;
			_AktuelleEinkaufskondition = null;
			_AktuellerEinkaufspreis = null;
			base.Clear();
		}
		#endregion

		#region Schreiben
		/// <summary>
		/// Does nothing for an empty article. The three sub-adapters write their tables before
		/// base.Update.
		/// </summary>
		public override void Update()
		{
			if(Empty)
				return;
			_StaffelpreiseDataAdapter.Update(ds);
			_EinkaufspreisDataAdapter.Update(ds);
			_PreislisteDataAdapter.Update(ds);
			base.Update();
		}
		#endregion

		#region Artikel
		public Guid ID
		{
			// Guid.Empty when no article is loaded.
			get { return Empty ? Guid.Empty : (Guid)_DALItem["ID"]; }
		}

		// Mit RefreshVerkauf (und Refresh) gelesen: true, mit RefreshEinkauf: false
		public bool Verkauf
		{
			get { return _Verkauf; }
		}

		// Der Lagerbestand über alle Lager ($LAGERMENGEN$)
		public double Bestand
		{
			get
			{
				if(Empty)
					return 0;
				// Runs a query on every read. Stock of 5 in one store and -2 in another gives 3.
				// With no rows, SUM yields NULL, which arrives as DBNull and returns 0.
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = _FirmenStammdaten.Database.ServerConnection;
				cmd.CommandText = _FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT SUM(Bestand) FROM $LAGERMENGEN$ WHERE ArtikelID = @ArtikelID");
				cmd.Parameters.Add(new SqlParameter("@ArtikelID", ID));
				object Summe = cmd.ExecuteScalar();
				if(Summe == null || Summe == DBNull.Value)
					return 0;
				return Convert.ToDouble(Summe);
			}
		}

		public double Einstandspreis
		{
			// The cast goes through the implicit operator at the end of this class.
			get { return Empty ? 0 : ((ArtikelItem)this).Einstandspreis; }
		}

		public double Verpackungsmenge
		{
			get { return Empty ? 0 : ((ArtikelItem)this).Verpackungsmenge; }
		}

		public bool Lagerartikel
		{
			get { return !Empty && ((ArtikelItem)this).Lagerartikel; }
		}

		public string Bemerkung
		{
			get { return Empty ? "" : (string)_DALItem["Bemerkung"]; }
		}

		// Die Bemerkung wird bei der Erfassung einer Position angezeigt
		public bool WichtigeBemerkung
		{
			get { return !Empty && (bool)_DALItem["WichtigeBemerkung"]; }
		}
		#endregion

		#region Untertabellen
		public ArtikelzusatzdatenItem Artikelzusatzdaten
		{
			get { return _Artikelzusatzdaten; }
		}

		public ArtikelstaffelpreiseItem Artikelstaffelpreise
		{
			get { return _Artikelstaffelpreise; }
		}

		public ArtikelDatenListe FremdSprachen
		{
			get { return _FremdSprachen; }
		}

		public ArtikelDatenListe Einkaufspreise
		{
			get { return _Einkaufspreise; }
		}

		public ArtikelDatenListe Preislisten
		{
			get { return _Preislisten; }
		}

		// Der Einkaufspreis des Lieferanten; ohne einen ein neuer, der mit Einkaufspreise.Add aufgenommen wird
		public EinkaufspreisItem Einkaufspreis(KontaktItemView Lieferant)
		{
			// Lieferant must not be null, because its ID is read for every entry. The first entry
			// for the supplier is returned.
			foreach(EinkaufspreisItem e in _Einkaufspreise)
				if(e.Lieferant.ID == Lieferant.ID)
					return e;
			DataRow dr = ds.Tables["Einkaufspreise"].NewRow();
			dr["ID"] = Guid.NewGuid();
			dr["ArtikelID"] = ID;
			dr["LieferantID"] = Lieferant.ID;
			dr["Lieferant_Artikelnummer"] = "";
			// A new entry starts with the article's Bezeichnung, a factor and quantity of 1, and
			// the current time as its date.
			dr["Lieferant_Bezeichnung"] = ((ArtikelItem)this).Bezeichnung;
			dr["Einkaufspreis"] = 0.0;
			dr["Währung"] = Guid.Empty;
			dr["Verrechnungsmenge"] = 1.0;
			dr["VerrechnungsmengeEinheit"] = Guid.Empty;
			dr["Einkaufsfaktor"] = 1.0;
			dr["Datum"] = DateTime.Now;
			return new EinkaufspreisItem(dr, _FirmenStammdaten);
		}

		// Der jüngste Eintrag der Preisliste; ohne einen mit Anlegen ein neuer (Detached, ab heute),
		// der mit Preislisten.Add aufgenommen wird, sonst null
		public PreislisteItem Preisliste(KonstanteItemView Preisliste, bool Anlegen)
		{
			// A null price list becomes Guid.Empty and matches only entries stored with
			// Guid.Empty. No date limit applies here, so an entry valid from next month is chosen
			// over one valid today.
			Guid PreislisteID = IDvon(Preisliste);
			PreislisteItem Eintrag = null;
			foreach(PreislisteItem p in _Preislisten)
				if(p.Preisliste.ID == PreislisteID && (Eintrag == null || p.GültikkeitAb > Eintrag.GültikkeitAb))
					Eintrag = p;
			if(Eintrag != null || !Anlegen)
				return Eintrag;
			ArtikelItem Item = this;
			DataRow dr = ds.Tables["Preislisten"].NewRow();
			dr["ID"] = Guid.NewGuid();
			dr["ArtikelID"] = ID;
			dr["Preisliste"] = PreislisteID;
			dr["GültikkeitAb"] = DateTime.Today;
			// The new entry takes the article's current billing quantity and unit.
			dr["Verrechnungsmenge"] = Item.Verrechnungsmenge;
			dr["VerrechnungsmengeEinheit"] = Item.VerrechnungsmengeEinheit.ID;
			dr["Verkaufspreis"] = 0.0;
			return new PreislisteItem(dr, _FirmenStammdaten);
		}
		#endregion

		#region Geltende Konditionen
		public VerkaufskonditionItem AktuelleVerkaufskondition
		{
			get { return _AktuelleVerkaufskondition; }
		}

		public PreislisteItem AktuellePreisliste
		{
			get { return _AktuellePreisliste; }
		}

		public VertreterprovisionItem AktuelleVertreterprovision
		{
			get { return _AktuelleVertreterprovision; }
		}

		public EinkaufskonditionItem AktuelleEinkaufskondition
		{
			get { return _AktuelleEinkaufskondition; }
		}

		public EinkaufspreisItem AktuellerEinkaufspreis
		{
			get { return _AktuellerEinkaufspreis; }
		}
		#endregion

		/// <summary>
		/// A null Artikel gives null. Otherwise the result is whatever item _DALItem holds,
		/// including when the article is empty.
		/// </summary>
		public static implicit operator ArtikelItem(Artikel obj)
		{
			return obj == null ? null : (ArtikelItem)obj._DALItem;
		}
	}
}
