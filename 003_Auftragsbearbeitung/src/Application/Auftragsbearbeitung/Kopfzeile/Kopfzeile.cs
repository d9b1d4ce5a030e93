/*
 * Loads, creates, saves and copies a header record and its position lines for Auftrag, Angebot,
 * Bestellung, Materialbedarf and their Vorlage kinds. It also computes net, VAT and gross totals
 * and writes position data as XML for printed documents. The constructor picks the data adapters
 * for the header kind and resolves a warehouse number. A New overload or a Refresh overload must
 * run before Update, NewPosition or any total. Refresh fills the shared DataSet ds, and
 * SetupAuftrag turns its rows into the attached KopfzeileItem and the PositionszeileList. Update
 * writes the header through the base adapter and then syncs PositionszeileList back into the
 * "Positionszeilen" table.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Xml;
using DAL.Auftrag.DBAL;
using DAL.Common;
using Localsettings = DAL.Common.Localsettings;
using DAL.Common.DBAL;
using DAL.Common.Reports;
using DAL.Kontakt;
using DAL.Konfiguration;
using DAL.Konstante;
using DAL.Stammdaten;

namespace DAL.Auftrag
{
	/// <summary>
	/// Basisklasse für die Kopfzeilen von Aufträgen, Angeboten, Bestellungen und Materialbedarf.
	/// </summary>
	public abstract partial class Kopfzeile : DALItem
	{
		/// <summary>
		/// Set only in the constructor. It selects which tables the two adapters use and which
		/// "erfasst" status New and ResetState assign.
		/// </summary>
		private Kopfzeilenart _Kopfzeilenart;
		/// <summary>
		/// Kopfzeilenart
		/// </summary>
		public Kopfzeilenart Kopfzeilenart
		{
			get{return _Kopfzeilenart;}
		}

		/// <summary>
		/// Holds PositionszeileItem objects and is replaced by Clear, New and SetupPositionszeilen.
		/// UpdatePositionszeilen treats it as the full set of positions: a table row whose ID is
		/// not in this list gets deleted on save.
		/// </summary>
		public ArrayList PositionszeileList;

		/// <summary>
		/// Saves the "Positionszeilen" table separately from the header, which the base class
		/// adapter da writes.
		/// </summary>
		private PositionszeilenDataAdapter daPositionszeilen;
		
		protected FirmenStammdaten FirmenStammdaten;

		/// <summary>
		/// -1 means not yet resolved. The constructor, every New overload and SetupAuftrag replace
		/// it with a real warehouse number.
		/// </summary>
		public int Lagernummer = -1;
		/// <summary>
		/// Returns the configured warehouse whose Nummer matches Lagernummer. If none matches, it
		/// returns the first configured warehouse. If none is configured, it returns a new "Lager
		/// 0" view. Example: with Lagernummer 7 and configured warehouses 2 and 3, it returns
		/// warehouse 2 while Lagernummer stays 7.
		/// </summary>
		public KonstanteItemView Lager
		{
			get
			{
				foreach(KonstanteItemView kiv in FirmenStammdaten.Konstanten.Lagernummer)
					if(kiv.Nummer == Lagernummer) return kiv;

				if(FirmenStammdaten.Konstanten.Lagernummer.Count>0)
					return FirmenStammdaten.Konstanten.Lagernummer[0];
				return new KonstanteItemView("LAGERBEW","Lager 0", 0);
			}
			set
			{
				// Acts only on a real change. Every position is moved to the resolved warehouse,
				// and the positions are saved at once.
				if(Lagernummer != value.Nummer)
				{
					Lagernummer = value.Nummer;
					// Read back through the getter, so a number that matches no configured
					// warehouse assigns the fallback warehouse to the positions.
					KonstanteItemView aktuellesLager = Lager;
					foreach(PositionszeileItem pi in PositionszeileList)
						if(pi.Lager != aktuellesLager) pi.Lager = aktuellesLager;
					// UpdatePositionszeilen returns early while the header is Empty, so on an
					// unloaded header only the number changes.
					UpdatePositionszeilen();
				}
			}
		}
		public bool Spedition = false;
		/// <summary>
		/// Stays null unless Spedition is true, so every use is guarded by the flag.
		/// </summary>
		public SpeditionKopfDaten SpeditionKopfDaten = null;

		//****************************************************************************
		//Kopfzeile	
		//****************************************************************************
		public Kopfzeile(FirmenStammdaten FirmenStammdaten, Kopfzeilenart Art) : base(null)
		{
			// Sets the kind first, because the Spedition check and both adapters depend on it.
			this._Kopfzeilenart=Art;
			this.FirmenStammdaten = FirmenStammdaten;

			// Shipping data is enabled only for Auftrag and Vorlage, and only when the company's
			// Auftragserfassung2 project switch contains "SPEDITION".
			if((Art==Kopfzeilenart.Auftrag || Art==Kopfzeilenart.Vorlage) && FirmenStammdaten.Projektschalter(ProjektschalterID.Auftragserfassung2).IndexOf("SPEDITION") != -1 )
			{
				Spedition = true;
			}
			else Spedition = false;

			if(Spedition)
			{
				this.SpeditionKopfDaten = new SpeditionKopfDaten(FirmenStammdaten);
			}

			
			// Assigns the base class adapter. The Refresh overloads cast it back to
			// KopfzeileDataAdapter to set up their fetch.
			da = new KopfzeileDataAdapter(FirmenStammdaten.Database.ServerConnection,FirmenStammdaten.Tabellennamen,_Kopfzeilenart);
			daPositionszeilen = new PositionszeilenDataAdapter(FirmenStammdaten.Database.ServerConnection,FirmenStammdaten.Tabellennamen,_Kopfzeilenart);
			Localsettings.LocalSettings settings = new Localsettings.LocalSettings(this.FirmenStammdaten.Bezeichnung);

			// The per-company local setting gives the preferred warehouse. A negative value falls
			// back to the first configured warehouse, so at least one Lagernummer constant must
			// exist.
			Lagernummer = settings.Lagernummer;
			if(Lagernummer<0) Lagernummer = this.FirmenStammdaten.Konstanten.Lagernummer[0].Nummer;
		}

		/// <summary>
		/// Starts a new, unsaved header for a customer and a billing recipient. The initial status
		/// depends on the kind: Materialbedarf shares Auftrag_erfasst, and kinds outside the switch
		/// get a null status.
		/// </summary>
		public void New(KonstanteItemView Auftragsart, Kontakt.Kontakt Kunde, Rechnungsanschrift.RechnungsanschriftItemView Rechnungsempfänger, FirmenStammdaten FirmenStammdaten)
		{
			KonstanteItemView erfasst=null;
			switch(_Kopfzeilenart)
			{
				case Kopfzeilenart.Bestellung		: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Bestellung_erfasst;
					break;
				case Kopfzeilenart.Angebot			: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Angebot_erfasst;
					break;
				case Kopfzeilenart.Auftrag			: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Auftrag_erfasst;
					break;
				case Kopfzeilenart.Materialbedarf	: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Auftrag_erfasst;
					break;
			}

			// Order matters here. Clear drops the old list and data, FillSchema gives DefaultTable
			// its columns, and only then can NewRow build the row that Attach wraps.
			Clear();
			FillSchema();
			Attach(new KopfzeileItem(DefaultTable.NewRow(),Auftragsart, erfasst, Kunde, Rechnungsempfänger, FirmenStammdaten));
			PositionszeileList = new ArrayList();

			// A new header has no positions to take a warehouse from, so the number comes only
			// from the local setting or the first configured warehouse.
			Localsettings.LocalSettings settings = new Localsettings.LocalSettings(FirmenStammdaten.Bezeichnung);

			Lagernummer = settings.Lagernummer;
			if(Lagernummer<0) Lagernummer = FirmenStammdaten.Konstanten.Lagernummer[0].Nummer;

			if(Spedition)
			{
				// Loads the shipping data that belongs to the new header's Verwaltungsnummer.
				this.SpeditionKopfDaten.Refresh(((KopfzeileItem)(object)this._DALItem).Verwaltungsnummer);
			}
		}

		/// <summary>
		/// Same as the customer overload, but the header fields come from the existing
		/// KopfzeileItem kzi. Copy uses this overload when the customer stays the same.
		/// </summary>
		public void New(KonstanteItemView Auftragsart, KopfzeileItem kzi, FirmenStammdaten FirmenStammdaten)
		{
			KonstanteItemView erfasst=null;
			switch(_Kopfzeilenart)
			{
				case Kopfzeilenart.Bestellung		: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Bestellung_erfasst;
					break;
				case Kopfzeilenart.Angebot			: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Angebot_erfasst;
					break;
				case Kopfzeilenart.Auftrag			: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Auftrag_erfasst;
					break;
				case Kopfzeilenart.Materialbedarf	: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Auftrag_erfasst;
					break;
			}

			Clear();
			FillSchema();
			Attach(new KopfzeileItem(DefaultTable.NewRow(),Auftragsart, erfasst, kzi, FirmenStammdaten));
			PositionszeileList = new ArrayList();

			Localsettings.LocalSettings settings = new Localsettings.LocalSettings(FirmenStammdaten.Bezeichnung);

			Lagernummer = settings.Lagernummer;
			if(Lagernummer<0) Lagernummer = FirmenStammdaten.Konstanten.Lagernummer[0].Nummer;

			if(Spedition)
			{
				this.SpeditionKopfDaten.Refresh(((KopfzeileItem)(object)this._DALItem).Verwaltungsnummer);
			}

		}

		/// <summary>
		/// Same steps as the other New overloads, but the new header is built from a single
		/// Lieferant contact instead of a customer and billing recipient.
		/// </summary>
		public void New(KonstanteItemView Auftragsart, Kontakt.Kontakt Lieferant, FirmenStammdaten FirmenStammdaten)
		{
			KonstanteItemView erfasst=null;
			switch(_Kopfzeilenart)
			{
				case Kopfzeilenart.Bestellung		: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Bestellung_erfasst;
					break;
				case Kopfzeilenart.Angebot			: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Angebot_erfasst;
					break;
				case Kopfzeilenart.Auftrag			: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Auftrag_erfasst;
					break;
				case Kopfzeilenart.Materialbedarf	: erfasst = FirmenStammdaten.Programmsteuerkonstanten.Auftrag_erfasst;
					break;
			}

			Clear();
			FillSchema();
			Attach(new KopfzeileItem(DefaultTable.NewRow(),Auftragsart, erfasst, Lieferant, FirmenStammdaten));
			PositionszeileList = new ArrayList();

			Localsettings.LocalSettings settings = new Localsettings.LocalSettings(FirmenStammdaten.Bezeichnung);

			Lagernummer = settings.Lagernummer;
			if(Lagernummer<0) Lagernummer = FirmenStammdaten.Konstanten.Lagernummer[0].Nummer;

			if(Spedition)
			{
				this.SpeditionKopfDaten.Refresh(((KopfzeileItem)(object)this._DALItem).Verwaltungsnummer);
			}
		}

		/// <summary>
		/// Builds an article position from a new row of the "Positionszeilen" table, using the
		/// header's current Lager. It is not added to PositionszeileList. UpdatePositionszeilen
		/// saves only items in that list, so the caller must add it.
		/// </summary>
		public PositionszeileItem NewPosition(int Positionsnummer, Kontakt.Kontakt Kunde, Artikel.Artikel Artikel, FirmenStammdaten FirmenStammdaten, DateTime Datum, KonstanteItemView Preisliste)
		{
			DataTable table = ds.Tables["Positionszeilen"];
			return new PositionszeileItem(table.NewRow(), Positionsnummer, Kunde, (KopfzeileItem)this, Artikel, Datum, Lager, FirmenStammdaten, Preisliste);
		}

		/// <summary>
		/// Text-block variant. It takes defaults from FirmenStammdaten.Standardwerte and passes no
		/// warehouse or price list.
		/// </summary>
		public PositionszeileItem NewPosition(int Positionsnummer, Kontakt.Kontakt Kunde, Textbaustein.Textbaustein Textbaustein, FirmenStammdaten FirmenStammdaten, DateTime Datum)
		{
			DataTable table = ds.Tables["Positionszeilen"];
			return new PositionszeileItem(table.NewRow(), Positionsnummer, Kunde, (KopfzeileItem)this, Textbaustein, FirmenStammdaten.Standardwerte, Datum, FirmenStammdaten);
		}

		public override void Clear ()
		{
			// Reset before base.Clear so that a cleared header never keeps positions from the
			// record it held before.
			PositionszeileList =new ArrayList();
			base.Clear ();
		}

		/// <summary>
		/// Puts the in-memory status back to the kind's "erfasst" value without saving. For kinds
		/// outside the switch the status becomes null.
		/// </summary>
		public void ResetState()
		{
			KonstanteItemView hopErfasst=null;
			switch(_Kopfzeilenart)
			{
				case Kopfzeilenart.Bestellung		: hopErfasst = FirmenStammdaten.Programmsteuerkonstanten.Bestellung_erfasst;
					break;
				case Kopfzeilenart.Angebot			: hopErfasst = FirmenStammdaten.Programmsteuerkonstanten.Angebot_erfasst;
					break;
				case Kopfzeilenart.Auftrag			: hopErfasst = FirmenStammdaten.Programmsteuerkonstanten.Auftrag_erfasst;
					break;
				case Kopfzeilenart.Materialbedarf	: hopErfasst = FirmenStammdaten.Programmsteuerkonstanten.Auftrag_erfasst;
					break;
			}

			((KopfzeileItem)(object)this._DALItem).Status = hopErfasst;
		}

		public void Refresh(KontaktItemView Kunde, int Verwaltungsnummer, FetchDirection FetchDir, Konstanten Konstanten)
		{
			// Clearing first means a failed Fill leaves the object Empty instead of holding the
			// previous record.
			Clear();

			KopfzeileDataAdapter da = (KopfzeileDataAdapter)this.da;
			da.SetupFetch(Kunde.ID, Verwaltungsnummer, FetchDir);
			if(!Fill()) return;
			
			SetupAuftrag(Konstanten);
		}

		/// <summary>
		/// Shorthand for an exact lookup by Verwaltungsnummer with FetchDirection.Equal.
		/// </summary>
		public void Refresh(int Verwaltungsnummer, Konstanten Konstanten)
		{
			Refresh(Verwaltungsnummer, FetchDirection.Equal, Konstanten);
		}

		public void Refresh(int Verwaltungsnummer, FetchDirection FetchDir, Konstanten Konstanten)
		{
			Clear();

			KopfzeileDataAdapter da = (KopfzeileDataAdapter)this.da;
			da.SetupFetch(Verwaltungsnummer,FetchDir);
			if(!Fill()) return;
			
			SetupAuftrag(Konstanten);
		}

		/// <summary>
		/// Loads the header with the ID carried by the view.
		/// </summary>
		public void Refresh(KopfzeileItemView kiv, Konstanten Konstanten)
		{
			Clear();

			KopfzeileDataAdapter da = (KopfzeileDataAdapter)this.da;
			da.SetupFetch(kiv.ID);
			if(!Fill()) return;
			
			SetupAuftrag(Konstanten);
		}

		/// <summary>
		/// Expects the fetch to return a "Kunde" row. The billing recipient table may be empty, in
		/// which case RechnungsanschriftItemView.Leer is used.
		/// </summary>
		private void SetupAuftrag(Konstanten Konstanten)
		{
			KontaktItemView kunde = new KontaktItemView(ds.Tables["Kunde"].Rows[0]);

			Rechnungsanschrift.RechnungsanschriftItemView rechnungsanschrift =  Rechnungsanschrift.RechnungsanschriftItemView.Leer;
			if(ds.Tables["Rechnungsempfänger"].Rows.Count>0)
				rechnungsanschrift = new Rechnungsanschrift.RechnungsanschriftItemView(ds.Tables["Rechnungsempfänger"].Rows[0]);

			KopfzeileItem aki = new KopfzeileItem(DefaultTable.Rows[0],kunde,rechnungsanschrift, Konstanten);

			Attach(aki);
			// Positions are priced and valued with the header's currency, customer, price list and
			// order date.
			SetupPositionszeilen(aki.Währung, aki.Kunde, aki.Preisliste, aki.Auftragsdatum);

			// Reset so that a header without article positions does not keep the previous record's
			// warehouse. After sorting, the first article position decides. Example: a text line
			// followed by an article at warehouse 3 gives Lagernummer 3.
			Lagernummer = -1;
			foreach(PositionszeileItem pi in PositionszeileList)
				if(pi.Typ == PositionszeilenTyp.Artikelposition)
				{
					Lagernummer = pi.Lager.Nummer;
					break;
				}

			Localsettings.LocalSettings settings;
			if(Lagernummer < 0)
			{
				settings = new Localsettings.LocalSettings(FirmenStammdaten.Bezeichnung);
				Lagernummer = settings.Lagernummer;
				if(Lagernummer<0) Lagernummer = FirmenStammdaten.Konstanten.Lagernummer[0].Nummer;
			}

			if(Spedition)
			{
				this.SpeditionKopfDaten.Refresh(aki.Verwaltungsnummer);
			}

		}

		/// <summary>
		/// Rebuilds PositionszeileList from the "Positionszeilen" table. Vertreter1, Vertreter2,
		/// Lieferant and Stücklängen are read with the same index i, so the adapter must return
		/// them row-aligned with at least as many rows as Positionszeilen.
		/// </summary>
		private void SetupPositionszeilen(KonstanteItemView Waehrung, KontaktItemView Kunde, KonstanteItemView Preisliste, DateTime Datum)
		{
			PositionszeileList = new ArrayList();
			DataTable table = ds.Tables["Positionszeilen"];
			DataTable tVertreter1 = ds.Tables["Vertreter1"];
			DataTable tVertreter2 = ds.Tables["Vertreter2"];
			DataTable tLieferant = ds.Tables["Lieferant"];
			DataTable tStücklängen = ds.Tables["Stücklängen"];
			KonstanteViewList Konstanten = FirmenStammdaten.Konstanten.Alle;
			Textbaustein.TextbausteinViewList Textbausteine = FirmenStammdaten.Textbausteine;
			Artikel.ArtikelViewList Artikel = FirmenStammdaten.ArtikelViewList();
			// Uses the implicit operator to reach the attached header, whose BN_Preis flag each
			// position receives.
			KopfzeileItem kopfzeileItem = (KopfzeileItem)this;

			for(int i=0; i<table.Rows.Count; i++)
			{
				KontaktItemView vertreter1 = new KontaktItemView(tVertreter1.Rows[i]);
				KontaktItemView vertreter2 = new KontaktItemView(tVertreter2.Rows[i]);
				KontaktItemView lief = new KontaktItemView(tLieferant.Rows[i]);
				Lagerbuchhaltung.StücklängenItemView stückläng = new Lagerbuchhaltung.StücklängenItemView(tStücklängen.Rows[i]);
				PositionszeileItem pzi = new PositionszeileItem(table.Rows[i], vertreter1, vertreter2, lief,
								Konstanten, Artikel,Textbausteine,stückläng,FirmenStammdaten, Waehrung, Kunde, Preisliste, Datum, this.Kopfzeilenart, kopfzeileItem.BN_Preis);

				PositionszeileList.Add(pzi);
			}
			// Uses PositionszeileItem's own ordering. UpdatePositionszeilen sorts again after
			// every save.
			PositionszeileList.Sort();
		}

		/// <summary>
		/// Does nothing while Empty. Otherwise it recalculates the header values, writes the
		/// shipping data if enabled, saves the header and then the positions, which refer to the
		/// header by ID.
		/// </summary>
		public override void Update()
		{
			if(Empty) return;
			KopfzeileItem k = (KopfzeileItem)this;
			Debug.Assert(k.Verwaltungsnummer != 0);
			// USTPositionen can only apply a positive order discount to a single VAT group, so the
			// discount is dropped when several rates are present.
			if(VerschiedeneUSTSätze() && k.Auftragsrabatt>0 ) k.Auftragsrabatt = 0;
			// The stored order value is always the net total on ordered quantities, whatever basis
			// printing later uses.
			k.Auftragswert = NettoAuftragswert(Berechnungsgrundlage.Bestellmenge);
			k.LetztesSpeicherdatum = DateTime.Now;

			if(Spedition)
			{
				SpeditionKopfDatenItem spedition = (SpeditionKopfDatenItem)this.SpeditionKopfDaten;
				spedition.VerwaltungsNummer = k.Verwaltungsnummer;
				spedition.Lieferscheinnummer = k.Lieferscheinnummer;
				// The recipient text is built with SetupAnschrift from the header address fields,
				// in the header's language.
				spedition.Empfaenger = SetupAnschrift(FirmenStammdaten, "", k.Anrede, k.Zuname, k.Vorname, k.Name2, k.Name3, k.Strasse, k.Land, k.PLZ, k.Ort, k.Sprache.Nummer);

				this.SpeditionKopfDaten.Update();
			}

			base.Update();
			UpdatePositionszeilen();
		}

		/// <summary>
		/// Syncs PositionszeileList into the table and then writes inserts, updates and deletes in
		/// one adapter call.
		/// </summary>
		private void UpdatePositionszeilen()
		{
			if(Empty) return;
			try
			{
				System.Data.DataTable table = ds.Tables["Positionszeilen"];
				System.Collections.ArrayList ids = new System.Collections.ArrayList();

				foreach(PositionszeileItem pi in PositionszeileList)
				{
					// Only positions that are new or changed and not yet in the table get added.
					// Every ID is collected so that removed positions can be recognised.
					pi.AddToTableIfModifiedAndDetached(table);
					ids.Add(pi.ID);
				}

				foreach(System.Data.DataRow row in table.Rows)
				{
					// A row whose ID no longer appears in the list was removed by the user or by
					// Copy. Delete marks it so the adapter deletes it in the database.
					if(!ids.Contains((System.Guid)row["ID"]))// nicht mehr vorhanden
						row.Delete();
				}
				
				this.daPositionszeilen.Update(ds);
			}
			catch(Exception)
			{
				// On any failure the whole object is emptied before rethrowing, so the caller has
				// to Refresh before using it again.
				Clear();
				throw;
			}
			// Sorting and the state event happen only after a successful save.
			PositionszeileList.Sort();
			RaiseEventStateChanged();
		}

		/// <summary>
		/// Erzeugt eine Kopie der gegebenen Kopfzeile samt Positionszeilen für den übergebenen Kunden.
		/// Ist der Kunde ein anderer als im Original, wird keine Rechnungsanschrift übernommen,
		/// ansonsten werden die Daten der originalen Kopfzeile übernommen.
		/// </summary>
		/// <param name="Auftrag"></param>
		public static KopfzeileItemView Copy(FirmenStammdaten FirmenStammdaten, KopfzeileItemView Auftrag, Kopfzeilenart ArtVon, DAL.Kontakt.KontaktItemView NeuerKunde, Kopfzeilenart ArtNach, bool CompressPositions)
		{
			// Only a contact whose Art is "K" can receive the copy; otherwise null is returned.
			// The source is reloaded from the database by ID, so the copy is built from the saved
			// data.
			if(NeuerKunde == null || NeuerKunde.Art != "K") return null;
			Kopfzeile von = null;
			switch(ArtVon)
			{
				case Kopfzeilenart.Angebot			: von = new AngebotKopfzeile(FirmenStammdaten, false);
					break;
				case Kopfzeilenart.Angebotsvorlage	: von = new AngebotKopfzeile(FirmenStammdaten, true);
					break;
				case Kopfzeilenart.Auftrag			: von = new AuftragKopfzeile(FirmenStammdaten, false);
					break;
				case Kopfzeilenart.Vorlage			: von = new AuftragKopfzeile(FirmenStammdaten, true);
					break;
				case Kopfzeilenart.Materialbedarf	: von = new MaterialerfassungKopfzeile(FirmenStammdaten);
					break;
			}
			von.Refresh(Auftrag, FirmenStammdaten.Konstanten);
			// Returns null when no source record is found.
			if(von.Empty) return null;

			// Loads the target customer by number with FetchDirection.Next.
			DAL.Kontakt.Kontakt Kunde = new DAL.Kontakt.Kontakt(FirmenStammdaten);
			Kunde.Refresh(NeuerKunde.Nummer, FetchDirection.Next);

			Kopfzeile nach = null;
			switch(ArtNach)
			{
				case Kopfzeilenart.Angebot			: nach = new AngebotKopfzeile(FirmenStammdaten, false);
					break;
				case Kopfzeilenart.Angebotsvorlage	: nach = new AngebotKopfzeile(FirmenStammdaten, true);
					break;
				case Kopfzeilenart.Auftrag			: nach = new AuftragKopfzeile(FirmenStammdaten, false);
					break;
				case Kopfzeilenart.Vorlage			: nach = new AuftragKopfzeile(FirmenStammdaten, true);
					break;
				case Kopfzeilenart.Materialbedarf	: nach = new MaterialerfassungKopfzeile(FirmenStammdaten);
					break;
			}

			KopfzeileItem kzv = (KopfzeileItem)von;

			DAL.Rechnungsanschrift.RechnungsanschriftItemView empfänger = kzv.Rechnungsempfänger;

			// For a different customer the new header starts with no billing address. For the same
			// customer all header fields are taken from the source.
			if(kzv.Kunde.ID != ((KontaktItem)Kunde).ID)
			{
				empfänger = Standardwerte.KeineRechnungsanschrift;
				nach.New(kzv.Auftragsart, Kunde, empfänger, FirmenStammdaten);
			}
			else 
			{
				nach.New(kzv.Auftragsart, kzv, FirmenStammdaten);
			}

			// Saves the new header so that it exists in the database before position rows pointing
			// at it are inserted. PositionszeileList is still empty at this point.
			nach.Update();

			// True when the target is an Auftrag or Vorlage. Then text-block positions with
			// Kennung "ANGE" are dropped below.
			bool ANGE_in_Ange_umwandeln = (ArtNach == Kopfzeilenart.Auftrag || ArtNach == Kopfzeilenart.Vorlage);

			/*
			 * Es gibt je ein oder mehrere Positionszeilendatensätze, die auf den nach-Kopfzeilendatensatz verweisen
			 */
			DataTable tblNach = nach.ds.Tables["Positionszeilen"];
			// Copies the raw position rows column by column by index, without building
			// PositionszeileItem objects. This keeps every stored field, including ones the item
			// class may not expose.
			foreach(DataRow row in von.ds.Tables["Positionszeilen"].Rows)
			{
				DataRow newRow = tblNach.NewRow();
				int n = tblNach.Columns.Count, i=0;
				// Also true when neither table has FibuJN, since both IndexOf calls then return
				// -1. In that case the column layouts are taken as equal.
				if(row.Table.Columns.IndexOf("FibuJN") == newRow.Table.Columns.IndexOf("FibuJN"))//neu sind alle Columns vorhanden
				{
					for(int j = 0; j<n; j++) newRow[j] = row[j];
				}
				else// row aus einer Tabelle, die noch nicht aufs neue Format umgestellt wurde
				{
					// The source is wider by its FibuJN column. i walks the source columns and
					// jumps over FibuJN. Example: with FibuJN at source index 5, target columns 0
					// to 4 get source columns 0 to 4, and target column 5 gets source column 6.
					if(newRow.ItemArray.Length < row.ItemArray.Length)
					{
						// Werte kopieren
						n = newRow.ItemArray.Length;
						for(int j = 0; j<n; j++)
						{
							
							if(row.Table.Columns.IndexOf("FibuJN") == i) i++; // Columns ermitteln
							newRow[j] = row[i];
							i++;
						}
					}
					else // umgekehrt (wird hoffentlich nie eintreten)
					{
						// Here the target has the extra FibuJN column, so the index i that skips
						// it is used on the target side.
						n = row.ItemArray.Length;
						for(int j = 0; j<n; j++)
						{
							
							if(newRow.Table.Columns.IndexOf("FibuJN") == i) i++; // Columns ermitteln
							newRow[i] = row[j];
							i++;
						}
					}
				}
				// id allocieren
				newRow["ID"] = System.Guid.NewGuid();
				newRow["Auftrag"] = ((KopfzeileItem)nach).ID;
				if(newRow.Table.Columns.IndexOf("FibuJN") > -1 )newRow["FibuJN"] = false;
				
				if(newRow.Table.Columns.IndexOf("HogastJN") > -1 )newRow["HogastJN"] = false;

				// und hinzufügen
				tblNach.Rows.Add(newRow);
			}

			// Writes the copied rows directly through the target's position adapter.
			nach.daPositionszeilen.Update(nach.ds);
			string q;
			// For an Auftrag target, the flags are also reset in the database on the header and
			// all of its positions. ReplaceTablenames swaps the $...$ placeholders for the
			// company's table names.
			if(ArtNach == Kopfzeilenart.Auftrag)
			{
				q="UPDATE $AUFTRÄGE$ SET FibuJN=0, HogastJN=0 WHERE ID = '" + (nach).ID + "'";
				q = FirmenStammdaten.Tabellennamen.ReplaceTablenames(q);
				FirmenStammdaten.Database.ExecuteSQLQuery(q);

				q="UPDATE $AUFTRAGSPOSITIONEN$ SET FIBUJN=0 WHERE Auftrag = '" + (nach).ID + "'";
				q = FirmenStammdaten.Tabellennamen.ReplaceTablenames(q);
				FirmenStammdaten.Database.ExecuteSQLQuery(q);
			}

			//Kopf + Positionen jetzt aus der DB holen
			Kopfzeile auftrag = null;
			switch(ArtNach)
			{
				case Kopfzeilenart.Angebot			: auftrag = new AngebotKopfzeile(FirmenStammdaten, false);
					break;
				case Kopfzeilenart.Angebotsvorlage	: auftrag = new AngebotKopfzeile(FirmenStammdaten, true);
					break;
				case Kopfzeilenart.Auftrag			: auftrag = new AuftragKopfzeile(FirmenStammdaten, false);
					break;
				case Kopfzeilenart.Vorlage			: auftrag = new AuftragKopfzeile(FirmenStammdaten, true);
					break;
				case Kopfzeilenart.Materialbedarf	: auftrag = new MaterialerfassungKopfzeile(FirmenStammdaten);
					break;
			}
			auftrag.Refresh(new DAL.Auftrag.KopfzeileItemView((KopfzeileItem)nach), FirmenStammdaten.Konstanten);

			// Collects the positions to drop. Removing them from the list causes
			// UpdatePositionszeilen to delete their rows.
			ArrayList removenda = new ArrayList();
			foreach(PositionszeileItem pi in auftrag.PositionszeileList)
			{
				if(ANGE_in_Ange_umwandeln && pi.Typ == PositionszeilenTyp.Textbausteinposition && pi.Textbaustein.Kennung == "ANGE") removenda.Add(pi);
			}
			// A Materialbedarf source is compressed. Later positions with the same
			// ArtikelnummerDB, Preis and Text are added onto the first one and then dropped.
			// Example: A 2, B 1, A 3 becomes A 5, B 1.
			if(ArtVon == Kopfzeilenart.Materialbedarf)
			{
				for(int i = 0; i<auftrag.PositionszeileList.Count; i++)
				{
					PositionszeileItem pi = (PositionszeileItem)auftrag.PositionszeileList[i];
					// Skips positions that are already dropped, so a merged duplicate does not
					// absorb others a second time.
					if(removenda.Contains(pi)) continue;
					for(int j = i+1; j<auftrag.PositionszeileList.Count; j++)
					{
						PositionszeileItem pi2 = (PositionszeileItem)auftrag.PositionszeileList[j];
						if(pi2.Artikel.ArtikelnummerDB == pi.Artikel.ArtikelnummerDB && pi2.Preis == pi.Preis && pi2.Text == pi.Text)
						{
							pi.Bestellmenge += pi2.Bestellmenge;
							removenda.Add(pi2);
						}
					}
				}
				// After merging, any position whose ordered quantity is zero is dropped as well.
				foreach(PositionszeileItem pi in auftrag.PositionszeileList)
					if(pi.Bestellmenge == 0) removenda.Add(pi);
			}
			foreach(PositionszeileItem pi in removenda)
				auftrag.PositionszeileList.Remove ( pi );
			if(ArtVon == Kopfzeilenart.Materialbedarf)
			{
				// Merged Materialbedarf lists are sorted with
				// MaterialerfassungPositionszeileComparer and numbered in steps of ten. Example:
				// the third position (i=2) gets number 30.
				auftrag.PositionszeileList.Sort(new MaterialerfassungPositionszeileComparer());
				for(int i = 0; i<auftrag.PositionszeileList.Count; i++)
				{
					PositionszeileItem pi = (PositionszeileItem)auftrag.PositionszeileList[i];
					pi.Positionsnummer = 10+i*10;
				}
			}
			// Saves the removals and the new numbers first. Update then stores the header with an
			// Auftragswert recomputed from the remaining positions.
			auftrag.UpdatePositionszeilen();
			auftrag.Update();
			return new KopfzeileItemView((KopfzeileItem) auftrag);
		}

		/// <summary>
		/// Runs the archive command for the header's ID and kind, and returns its scalar result as
		/// an int.
		/// </summary>
		public static int Archivieren(IDbConnection DbConnection, Tabellennamen Tabellennamen, KopfzeileItemView Kopfzeile, Kopfzeilenart Art)
		{
			ArchiviereAuftragCommand cmd = new ArchiviereAuftragCommand(DbConnection, Tabellennamen, Kopfzeile.ID, Art);
			return (int)cmd.ExecuteScalar();
		}

		public KopfzeileItemView Copy(KontaktItemView NeuerKunde, Kopfzeilenart Art, bool CompressPositions, FirmenStammdaten FirmenStammdaten)
		{
			// Uses this header's kind as the source kind. The static Copy reloads from the
			// database, so unsaved changes are not copied.
			if(Empty) return null;
			return Copy(FirmenStammdaten, new KopfzeileItemView((KopfzeileItem)this), _Kopfzeilenart, NeuerKunde, Art, CompressPositions);
		}

		/// <summary>
		/// Null-safe conversion that exposes the attached data item as a KopfzeileItem. The rest of
		/// the class relies on it through casts such as (KopfzeileItem)this.
		/// </summary>
		public static implicit operator KopfzeileItem(Kopfzeile obj)
		{
			return obj == null ? null : (KopfzeileItem)(object)obj._DALItem;
		}

		/// <summary>
		/// Adds up each position's net value for the given basis. An empty list gives 0.
		/// </summary>
		public double NettoAuftragswert(Berechnungsgrundlage b)
		{
			double ret = 0;
			foreach(PositionszeileItem pzi in PositionszeileList) ret += pzi.PositionswertNetto(b);
			return ret;
		}

		public double USTBetrag(Berechnungsgrundlage b)
		{
			// Returns 0 while Empty, because USTPositionen returns null in that state.
			if(Empty) return 0;
			double ret = 0;
			foreach(USTPosition up in USTPositionen(b)) ret += up.Umsatzsteuerbetrag;
			return ret;
		}

		public double BruttoAuftragswert(Berechnungsgrundlage b)
		{
			return NettoAuftragswert(b) + USTBetrag(b);
		}

		/// <summary>
		/// Keys are currencies from the header's Währungskurs. The first currency gets the
		/// unrounded gross amount, and each other one gets gross times its rate, rounded by
		/// Betrag.Round. Example: gross 100 at rate 1.1 gives 110.
		/// </summary>
		public SortedList BruttoAuftragswerte(Berechnungsgrundlage b)
		{
			double brutto = BruttoAuftragswert(b);
			WährungsView währungen = new WährungsView(((KopfzeileItem)(object)_DALItem).Währungskurs);
			SortedList ret = new SortedList();
			for(int i=0; i<währungen.Währungen.Count; i++)
				ret[währungen.Währungen[i]] = i==0 ? brutto : Betrag.Round(brutto * (double)währungen.Umrechnungskurse[i]);
			return ret;
		}

		/// <summary>
		/// Builds a multi-line address block. It has a salutation line if one is given, a "Vorname
		/// Zuname" line, Name2 and Name3 if non-empty, a street line that is always present, and a
		/// "Land PLZ Ort" line. Example: Land "AT", PLZ "1010", Ort "Wien" with no matching nation
		/// constant gives "AT 1010 Wien".
		/// </summary>
		public static string SetupAnschrift(FirmenStammdaten FirmenStammdaten, string UIDNr, string Anrede, string Zuname, string Vorname, string Name2, string Name3, string Strasse, string Land, string PLZ, string Ort, int Sprache)
		{
			string ret = "";
			Anrede = Anrede.Trim();
			UIDNr = "";
			string uidText = FirmenStammdaten.Konfigurationen.Formulartext(125, Sprache).Wert.Trim();
			if(uidText != "") uidText += " ";
			ret += UIDNr == "" ? "" : uidText + UIDNr + "\n\n";
			ret += Anrede == "" ? "" : Anrede + "\n";
			string name = Vorname.Trim() + " " + Zuname.Trim();
			ret += name.Trim() + "\n";
			Name2 = Name2.Trim();
			Name3 = Name3.Trim();
			Strasse = Strasse.Trim();
			Land = Land.Trim();
			PLZ = PLZ.Trim();
			Ort = Ort.Trim();

			// When Land matches a Nationen constant by Bezeichnung, ignoring case, the country is
			// left off the PLZ line and the constant's Wert is added in upper case on its own last
			// line. If several match, the last one wins.
			string nation = null;
			foreach(KonstanteItemView kiv in FirmenStammdaten.Konstanten.Nationen)
				if(kiv.Bezeichnung.ToLower() == Land.ToLower()) nation = kiv.Wert;

			ret += Name2 == "" ? "" : Name2 + "\n";
			ret += Name3 == "" ? "" : Name3 + "\n";
			ret += Strasse + "\n";
			if(nation == null) ret += Land == "" ? "" : Land + " ";
			ret += PLZ == "" ? "" : PLZ + " ";
			ret += Ort;
			if(nation != null) ret += "\n" + nation.ToUpper();
			return ret;
		}

		/// <summary>
		/// Reports whether non-text positions carry more than one VAT rate. -1 marks that no rate
		/// has been seen yet. Example: rates 20, 20, 10 give true, and an empty list gives false.
		/// </summary>
		public bool VerschiedeneUSTSätze()
		{
			if(PositionszeileList.Count == 0) return false;
			double ust = -1;
			foreach(PositionszeileItem pi in PositionszeileList)
			{
				if(pi.Typ == PositionszeilenTyp.Textposition) continue;
				if(ust == -1) ust = pi.Umsatzsteuer;
				if(pi.Umsatzsteuer != ust) return true;
			}
			return false;
		}

		/// <summary>
		/// Groups net values by VAT rate, skipping text positions and positions worth zero.
		/// SortedList orders the groups by ascending rate, and one USTPosition is built per group.
		/// </summary>
		public USTPosition[] USTPositionen(Berechnungsgrundlage b)
		{
			if(Empty) return null;
			SortedList sätze = new SortedList();
			foreach(PositionszeileItem pi in PositionszeileList)
			{
				if(pi.Typ == PositionszeilenTyp.Textposition) continue;
				if(pi.PositionswertNetto(b) == 0) continue;
				if(!sätze.ContainsKey(pi.Umsatzsteuer)) sätze[pi.Umsatzsteuer] = 0d;
				sätze[pi.Umsatzsteuer] = (double)sätze[pi.Umsatzsteuer] + pi.PositionswertNetto(b);
			}

			double rabatt = ((KopfzeileItem)(object)_DALItem).Auftragsrabatt;
			bool bnPreis = ((KopfzeileItem)(object)_DALItem).BN_Preis;
			// A positive discount is expected only with a single rate, which Update enforces
			// before saving.
			if(rabatt > 0) Debug.Assert(sätze.Count == 1);

			USTPosition[] ret = new USTPosition[sätze.Keys.Count];
			int k = 0;
			foreach(DictionaryEntry de in sätze)
			{
				double satz = (double)de.Key;
				double netto = (double)de.Value;
				// A positive Auftragsrabatt is an amount subtracted once, from the first group
				// only. With BN_Preis, only its part without tax is taken off. Example: a discount
				// of 12 at 20 percent reduces the net by 12*100/120 = 10.
				if(bnPreis)
				{
					if(rabatt > 0)
					{
						netto -= rabatt * 100 / (100 + satz);
						rabatt = 0;
					}
				}
				else
				{
					if(rabatt > 0)
					{
						netto -= rabatt;
						rabatt = 0;
					}
				}
				// A negative Auftragsrabatt acts as a percentage on every group. Example: -5 turns
				// a net of 200 into 200*95/100 = 190.
				if(rabatt < 0) netto = netto * (100 + rabatt) / 100;
				ret[k++] = new USTPosition(netto, satz);
			}
			return ret;
		}

		public static int GetBelegnummer(FirmenStammdaten FirmenStammdaten, Belegart Belegart)
		{
			return GetBelegnummer((IDbConnection)FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen, Belegart);
		}

		/// <summary>
		/// Loads the number configuration for this Belegart, or creates it from the standard
		/// configuration if missing. The command receives the stored value and returns the number
		/// to use, which is stored back. A failed save is ignored, so the number is still returned.
		/// </summary>
		public static int GetBelegnummer(IDbConnection DbConnection, Tabellennamen Tabellennamen, Belegart Belegart)
		{
			Konfiguration.Konfiguration konfiguration = new Konfiguration.Konfiguration(DbConnection, Tabellennamen);
			konfiguration.Refresh(KonfigurationKennung.Belegnummer, (int)Belegart);
			if(konfiguration.Empty) konfiguration.New((KonfigurationItemView)KonfigurationItemView.StandardKonfigurationen[KonfigurationKennung.Belegnummer], (int)Belegart);

			IntegerKonfigurationItem nummer = new IntegerKonfigurationItem((KonfigurationItem)konfiguration);
			GetBelegNummerCommand cmd = new GetBelegNummerCommand(DbConnection, Tabellennamen, Belegart, nummer.Value);
			nummer.Value = (int)cmd.ExecuteScalar();
			try
			{
				konfiguration.Update();
			}
			catch(Exception)
			{
			}
			return nummer.Value;
		}

		/// <summary>
		/// Returns a new DataSet filled with everything the Beleg adapter fetches for the given ID
		/// and Belegart.
		/// </summary>
		public static DataSet Beleg(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid BelegID, Belegart _Belegart)
		{
			BelegDataAdapter adapter = new BelegDataAdapter(DbConnection, Tabellennamen, _Belegart);
			adapter.SetupFetch(BelegID);
			DataSet dataSet = new DataSet();
			adapter.Fill(dataSet);
			return dataSet;
		}

		/// <summary>
		/// Same as Beleg, but uses the Sammelbeleg adapter.
		/// </summary>
		public static DataSet SammelBeleg(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid BelegID, Belegart _Belegart)
		{
			SammelBelegDataAdapter adapter = new SammelBelegDataAdapter(DbConnection, Tabellennamen, _Belegart);
			adapter.SetupFetch(BelegID);
			DataSet dataSet = new DataSet();
			adapter.Fill(dataSet);
			return dataSet;
		}

		/// <summary>
		/// Returns the per-company window envelope margin, the spacing before the heading and the
		/// advertising text in the given language, for report layout.
		/// </summary>
		protected static void GetCommonBelegInfo(FirmenStammdaten FirmenStammdaten, int Sprache, out string Werbetext, out double AbstandVorÜberschrift, out double FensterkuvertPosX, out double FensterkuvertPosY)
		{
			Point margin = StorablePageSettings.GetFensterkuvertMargin(FirmenStammdaten.Bezeichnung);
			Werbetext = FirmenStammdaten.Konfigurationen.Werbetext(Sprache).Wert;
			FensterkuvertPosX = margin.X;
			FensterkuvertPosY = margin.Y;
			AbstandVorÜberschrift = StorablePageSettings.GetAbstandVorÜberschrift(FirmenStammdaten.Bezeichnung);
		}

		/// <summary>
		/// Uses the header's own bank text if it is set. Otherwise it uses the customer's
		/// additional data, and then the company default. Each read reloads the customer, so
		/// GetCommonZusatztext may load it twice.
		/// </summary>
		protected string Bankverbindungstext
		{
			get
			{
				KopfzeileItem k = (KopfzeileItem)this;
				if(k.Bankverbindungstext != KonstanteItemView.Leer) return k.Bankverbindungstext.Wert;

				Kontakt.Kontakt kunde = new Kontakt.Kontakt(FirmenStammdaten);
				kunde.Refresh(k.Kunde.Nummer, FetchDirection.Next);
				KundenzusatzdatenItem zusatzdaten = kunde.Kundenzusatzdaten;
				if(zusatzdaten != null) return zusatzdaten.Bankverbindungstext.Wert;
				return FirmenStammdaten.Standardwerte[KonstanteKennung.Bankverbindungstext].Wert;
			}
		}

		/// <summary>
		/// Adds one line per item enabled in the Beleg configuration and non-empty on the header.
		/// Each line starts with its configured label plus a space when that label is non-empty.
		/// The leading newline is cut. Example: only Versandart "Post" with the label "Versand:"
		/// gives "Versand: Post".
		/// </summary>
		protected string GetCommonZusatztext(BelegKonfigurationItemView Beleg, string Formulartext)
		{
			KopfzeileItem k = (KopfzeileItem)this;
			string ret = "";
			string zahlungText = FirmenStammdaten.Konfigurationen.Formulartext(122, k.Sprache.Nummer).Wert.Trim();
			string lieferText = FirmenStammdaten.Konfigurationen.Formulartext(123, k.Sprache.Nummer).Wert.Trim();
			string versandText = FirmenStammdaten.Konfigurationen.Formulartext(124, k.Sprache.Nummer).Wert.Trim();
			string zahlungSprachtext1 = FirmenStammdaten.Konfigurationen.Formulartext(176, k.Sprache.Nummer).Wert.Trim();
			string zahlungSprachtext2 = FirmenStammdaten.Konfigurationen.Formulartext(177, k.Sprache.Nummer).Wert.Trim();
			if(zahlungText != "") zahlungText += " ";
			if(lieferText != "") lieferText += " ";
			if(versandText != "") versandText += " ";

			if(Beleg[BelegKonfigId.Zahlungsbedingung] && k.Zahlungsbedingung.Bezeichnung.Trim() != "")
			{
				ZahlungsbedingungItemView zahlungsbedingung = new ZahlungsbedingungItemView(k.Zahlungsbedingung);
				ret += "\n" + zahlungText + zahlungsbedingung.ToStringSprache(zahlungSprachtext1, zahlungSprachtext2);
			}
			if(Beleg[BelegKonfigId.Lieferbedingung] && k.Lieferbedingung.Bezeichnung.Trim() != "") ret += "\n" + lieferText + k.Lieferbedingung.Bezeichnung;
			if(Beleg[BelegKonfigId.Versandart] && k.Versandart.Bezeichnung.Trim() != "") ret += "\n" + versandText + k.Versandart.Bezeichnung;
			if(Beleg[BelegKonfigId.Bankverbindung] && Bankverbindungstext.Trim() != "") ret += "\n" + Bankverbindungstext;
			if(Formulartext.Trim() != "") ret += "\n" + Formulartext;
			if(ret.StartsWith("\n")) ret = ret.Substring(1);
			return ret;
		}

		/// <summary>
		/// Produces a &lt;Root&gt; document with one Pos element per position that applies to the
		/// Belegart.
		/// </summary>
		protected string GetPositionszeilenXML(Belegart _Belegart, Berechnungsgrundlage _Berechnungsgrundlage, KonstanteItemView _Sprache)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Root/>");
			SetupPositionszeilenXML(doc, _Belegart, _Berechnungsgrundlage, _Sprache);
			return doc.InnerXml;
		}

		protected void SetupPositionszeilenXML(XmlDocument doc, Belegart _Belegart, Berechnungsgrundlage _Berechnungsgrundlage, KonstanteItemView _Sprache)
		{
			foreach(PositionszeileItem pi in PositionszeileList)
				SetupPositionszeileXML(doc, pi, _Belegart, _Berechnungsgrundlage, FirmenStammdaten, _Sprache);
		}

		/// <summary>
		/// A text block with Kennung AUFB, ANGE, LIEF, RECH or BEST is printed only on the matching
		/// Belegart and is skipped on all others. Numbers go through the current culture's
		/// ToString, and commas become dots so the XML gets a dot decimal separator.
		/// </summary>
		protected static void SetupPositionszeileXML(XmlDocument doc, PositionszeileItem pi, Belegart _Belegart, Berechnungsgrundlage _Berechnungsgrundlage, FirmenStammdaten FirmenStammdaten, KonstanteItemView _Sprache)
		{
			switch(pi.Textbaustein.Kennung)
			{
				case "AUFB"	: if(_Belegart != Belegart.Auftragsbestätigung) return;
					break;
				case "ANGE"	: if(_Belegart != Belegart.Angebot) return;
					break;
				case "LIEF"	: if(_Belegart != Belegart.Lieferschein) return;
					break;
				case "RECH"	: if(_Belegart != Belegart.Rechnung) return;
					break;
				case "BEST"	: if(_Belegart != Belegart.Bestellung) return;
					break;
			}

			// Loads the foreign-language texts before FremdSprachenMengenEinheit is read. An empty
			// unit is written as a single space.
			pi.UpdateArtikelfremdsprachen(_Sprache);
			XmlElement pos = doc.CreateElement("Pos");
			double menge = _Berechnungsgrundlage == Berechnungsgrundlage.Bestellmenge ? pi.Bestellmenge : pi.Liefermenge;
			string kennung = pi.Textbaustein.Kennung;
			// The marker Kennungen and "POS" always get quantity 0. Every other position gets its
			// ordered or delivered quantity, depending on the basis.
			if(kennung == "AUFB" || kennung == "ANGE" || kennung == "LIEF" || kennung == "RECH" || kennung == "BEST" || kennung == "POS") pos.SetAttribute("m", "0");
			else pos.SetAttribute("m", menge.ToString().Replace(",", "."));
			pos.SetAttribute("nks", pi.Nachkommastellen.ToString().Replace(",", "."));
			pos.SetAttribute("me", pi.FremdSprachenMengenEinheit == "" ? " " : pi.FremdSprachenMengenEinheit);
			// PAGE, POS and ZWISU positions get marker strings instead of an article number.
			if(kennung == "PAGE") pos.SetAttribute("an", "__PAGE__BREAK__");
			else if(kennung == "POS") pos.SetAttribute("an", "__POS__");
			else if(kennung == "ZWISU") pos.SetAttribute("an", "__ZWISU__");
			else pos.SetAttribute("an", pi.Artikel.ArtikelnummerDB);
			pos.SetAttribute("p", pi.Preis.ToString().Replace(",", "."));
			pos.SetAttribute("pp", pi.Positionspreis(_Berechnungsgrundlage).ToString().Replace(",", "."));
			pos.SetAttribute("vm", pi.Verrechnungsmenge.ToString().Replace(",", "."));
			pos.SetAttribute("ID", pi.ID.ToString());
			pos.SetAttribute("sl", "");
			// "sl" holds the piece-length text when lengths are recorded, otherwise the trimmed
			// ProduktionsID, otherwise an empty string.
			if(pi.Stücklängen.GesamtMenge != 0)
			{
				Lagerbuchhaltung.Stücklängen stücklängen = new Lagerbuchhaltung.Stücklängen(FirmenStammdaten);
				stücklängen.Refresh(pi.Stücklängen);
				if(!stücklängen.Empty) pos.SetAttribute("sl", ((Lagerbuchhaltung.StücklängenItem)stücklängen).Text);
			}
			else if(pi.ProduktionsID.Trim() != "") pos.SetAttribute("sl", pi.ProduktionsID.Trim());
			pos.SetAttribute("sr", pi.Sonderrabatt.ToString().Replace(",", "."));
			pos.SetAttribute("srw", pi.SonderrabattWert(_Berechnungsgrundlage).ToString().Replace(",", "."));
			pos.SetAttribute("kr", pi.Konditionenrabatt.ToString().Replace(",", "."));
			pos.SetAttribute("krw", pi.KonditionenrabattWert(_Berechnungsgrundlage).ToString().Replace(",", "."));
			pos.SetAttribute("bs", pi.BiersteuerWert(_Berechnungsgrundlage).ToString().Replace(",", "."));
			if(pi.Artikel != null && pi.Artikel.Warengruppe != null) pos.SetAttribute("wg", pi.Artikel.Warengruppe);
			else pos.SetAttribute("wg", "");

			// Teilprojekt is read as a date. If it cannot be converted, 1901-01-01 is written
			// instead.
			DateTime lieferdatum;
			try
			{
				lieferdatum = Convert.ToDateTime(pi.Teilprojekt);
			}
			catch
			{
				lieferdatum = new DateTime(1901, 1, 1);
			}
			pos.SetAttribute("lsnd", lieferdatum.ToString("yyyy-MM-dd"));
			doc.DocumentElement.AppendChild(pos);
		}

		/// <summary>
		/// Same output as SetupPositionszeileXML, but the quantities come from the caller. Position
		/// price, discounts and beer tax are recomputed from that quantity with the static Position
		/// helpers, and the delivery note number and date-time are added.
		/// </summary>
		protected static void SetupSammelrechnungPositionszeileXML(XmlDocument doc, PositionszeileItem pi, double Bestellmenge, double Liefermenge, Belegart _Belegart, Berechnungsgrundlage _Berechnungsgrundlage, FirmenStammdaten FirmenStammdaten, int Lieferscheinnummer, DateTime Lieferscheindatum, KonstanteItemView _Sprache)
		{
			switch(pi.Textbaustein.Kennung)
			{
				case "AUFB"	: if(_Belegart != Belegart.Auftragsbestätigung) return;
					break;
				case "ANGE"	: if(_Belegart != Belegart.Angebot) return;
					break;
				case "LIEF"	: if(_Belegart != Belegart.Lieferschein) return;
					break;
				case "RECH"	: if(_Belegart != Belegart.Rechnung) return;
					break;
				case "BEST"	: if(_Belegart != Belegart.Bestellung) return;
					break;
			}

			pi.UpdateArtikelfremdsprachen(_Sprache);
			XmlElement pos = doc.CreateElement("Pos");
			double menge = _Berechnungsgrundlage == Berechnungsgrundlage.Bestellmenge ? Bestellmenge : Liefermenge;
			string kennung = pi.Textbaustein.Kennung;
			if(kennung == "AUFB" || kennung == "ANGE" || kennung == "LIEF" || kennung == "RECH" || kennung == "BEST" || kennung == "POS") pos.SetAttribute("m", "0");
			else pos.SetAttribute("m", menge.ToString().Replace(",", "."));
			pos.SetAttribute("nks", pi.Nachkommastellen.ToString().Replace(",", "."));
			pos.SetAttribute("me", pi.FremdSprachenMengenEinheit == "" ? " " : pi.FremdSprachenMengenEinheit);
			if(kennung == "PAGE") pos.SetAttribute("an", "__PAGE__BREAK__");
			else if(kennung == "POS") pos.SetAttribute("an", "__POS__");
			else if(kennung == "ZWISU") pos.SetAttribute("an", "__ZWISU__");
			else pos.SetAttribute("an", pi.Artikel.ArtikelnummerDB);
			pos.SetAttribute("p", pi.Preis.ToString().Replace(",", "."));

			double positionspreis = Position.Positionspreis(pi.Preis, menge, pi.Verrechnungsmenge);
			double konditionenrabattWert = Position.KonditionenrabattWert(positionspreis, pi.Konditionenrabatt);
			double sonderrabattWert = Position.SonderrabattWert(positionspreis, konditionenrabattWert, pi.Sonderrabatt);
			double biersteuerWert = Position.BiersteuerWert(positionspreis, menge, pi.Biersteuer);

			pos.SetAttribute("pp", positionspreis.ToString().Replace(",", "."));
			pos.SetAttribute("vm", pi.Verrechnungsmenge.ToString().Replace(",", "."));
			pos.SetAttribute("ID", pi.ID.ToString());
			pos.SetAttribute("sl", "");
			if(pi.Stücklängen.GesamtMenge != 0)
			{
				Lagerbuchhaltung.Stücklängen stücklängen = new Lagerbuchhaltung.Stücklängen(FirmenStammdaten);
				stücklängen.Refresh(pi.Stücklängen);
				if(!stücklängen.Empty) pos.SetAttribute("sl", ((Lagerbuchhaltung.StücklängenItem)stücklängen).Text);
			}
			else if(pi.ProduktionsID.Trim() != "") pos.SetAttribute("sl", pi.ProduktionsID.Trim());
			pos.SetAttribute("sr", pi.Sonderrabatt.ToString().Replace(",", "."));
			pos.SetAttribute("srw", sonderrabattWert.ToString().Replace(",", "."));
			pos.SetAttribute("kr", pi.Konditionenrabatt.ToString().Replace(",", "."));
			pos.SetAttribute("krw", konditionenrabattWert.ToString().Replace(",", "."));
			pos.SetAttribute("bs", biersteuerWert.ToString().Replace(",", "."));
			if(pi.Artikel != null && pi.Artikel.Warengruppe != null) pos.SetAttribute("wg", pi.Artikel.Warengruppe);
			else pos.SetAttribute("wg", "");
			pos.SetAttribute("lsn", Convert.ToString(Lieferscheinnummer));
			pos.SetAttribute("lsnd", Lieferscheindatum.ToString("yyyy-MM-dd HH:mm:ss"));
			doc.DocumentElement.AppendChild(pos);
		}

		/// <summary>
		/// Wraps each position in a view. It keeps list order unless sorting by article number is
		/// requested.
		/// </summary>
		public PositionszeileItemView[] PositionszeileItemViewList(bool SortiertNachArtikelnummer)
		{
			ArrayList list = new ArrayList();
			foreach(PositionszeileItem pi in PositionszeileList) list.Add(new PositionszeileItemView(pi));
			if(SortiertNachArtikelnummer) list.Sort(new MaterialerfassungPositionszeileComparer());
			return (PositionszeileItemView[])list.ToArray(typeof(PositionszeileItemView));
		}

		/// <summary>
		/// Merges views with equal Artikelnummer, _Preis and Text by adding up quantity and value.
		/// A merged view has its ID set to Guid.Empty, no Positionsnummer and DateTime.MinValue as
		/// its date, so GetPositionszeile cannot map it back.
		/// </summary>
		public PositionszeileItemView[] CompressedPositionszeileItemViewList(bool SortiertNachArtikelnummer)
		{
			ArrayList list = new ArrayList();
			foreach(PositionszeileItem pi in PositionszeileList)
			{
				bool neu = true;
				PositionszeileItemView piv = new PositionszeileItemView(pi);
				foreach(PositionszeileItemView vorhanden in list)
				{
					if(piv.Artikelnummer == vorhanden.Artikelnummer && piv._Preis == vorhanden._Preis && piv.Text == vorhanden.Text)
					{
						vorhanden._Bestellmenge += piv._Bestellmenge;
						vorhanden._Positionswert += piv._Positionswert;
						vorhanden.ID = Guid.Empty;
						vorhanden.Positionsnummer = null;
						vorhanden.Datum = DateTime.MinValue;
						neu = false;
						break;
					}
				}
				if(neu) list.Add(piv);
			}
			if(SortiertNachArtikelnummer) list.Sort(new MaterialerfassungPositionszeileComparer());
			return (PositionszeileItemView[])list.ToArray(typeof(PositionszeileItemView));
		}

		/// <summary>
		/// Linear search by ID. It returns null when no position matches.
		/// </summary>
		public PositionszeileItem GetPositionszeile(PositionszeileItemView pziv)
		{
			foreach(PositionszeileItem pi in PositionszeileList)
				if(pi.ID == pziv.ID) return pi;
			return null;
		}

		/// <summary>
		/// Joins Zuname, Vorname, Name2 and Name3 with spaces, then adds the address on a new line.
		/// Adresse always holds at least one character, so the line break is always added.
		/// </summary>
		public string Kundenname
		{
			get
			{
				KopfzeileItem k = (KopfzeileItem)(object)_DALItem;
				string ret = k.Zuname;
				if(k.Vorname.Length > 0) ret += " " + k.Vorname;
				if(k.Name2.Length > 0) ret += " " + k.Name2;
				if(k.Name3.Length > 0) ret += " " + k.Name3;
				if(Adresse.Length > 0) ret += "\n" + Adresse;
				return ret;
			}
		}

		/// <summary>
		/// Builds "Land PLZ Ort, Strasse". Empty Land is left out, and Ort is always preceded by a
		/// space. Example: only Ort "Graz" gives " Graz".
		/// </summary>
		public string Adresse
		{
			get
			{
				KopfzeileItem k = (KopfzeileItem)(object)_DALItem;
				string ret = "";
				if(k.Land != "") ret += k.Land + " ";
				if(k.PLZ != "") ret += k.PLZ;
				ret += " " + k.Ort;
				if(k.Strasse.Length > 0) ret += ", " + k.Strasse;
				return ret;
			}
		}

		/// <summary>
		/// Typed access to the attached header item, the same object the implicit operator returns.
		/// </summary>
		public KopfzeileItem KopfzeileItem
		{
			get{return (KopfzeileItem)(object)_DALItem;}
		}
	}
}
