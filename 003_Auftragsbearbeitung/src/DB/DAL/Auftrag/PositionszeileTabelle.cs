/*
 * Represents one line of an order or document as a typed wrapper over a DataRow, with column
 * values read and written through the base class indexer. A loading constructor resolves stored
 * keys into lookup views for rows already in a table. Two other constructors build detached rows
 * for a new stock-article line or a text-block line, sharing defaults from a private constructor.
 * Prices come from UpdatePreisKondition, which picks a source from the conditions held by the
 * `_Artikel` helper. The Bestellmenge setter rounds the quantity, resets backlog and delivery
 * quantities and reprices, and the value methods pass price and quantity to the static Position
 * helpers.
 */
using System;
using System.Diagnostics;
using System.Data;
using DAL.Artikel;
using DAL.Kontakt;
using DAL.Konstante;
using DAL.Verkaufskondition;
using DAL.Einkaufskondition;
using DAL.Stammdaten;
using DAL.Textbaustein;
using DAL.Lagerbuchhaltung;
using DAL.Vertreterprovision;
using DAL.Common;

namespace DAL.Auftrag
{
	#region PositionszeileItem
	public class PositionszeileItem : DALItemRow, IComparable
	{
		public int CompareTo(object obj)
		{
			return Positionsnummer-((PositionszeileItem)obj).Positionsnummer; 
		}

		#region Members

		/// <summary>
		/// Price sources for sales lines. In UpdatePreisKondition each later check overrides the
		/// earlier one, so a fixed condition price beats a scale price, which beats a price list
		/// entry, which beats the article's own price.
		/// </summary>
		private enum VERKAUFS_PREISINFO_POSITION {Verkaufskonditionen_Fixpreis, Staffelpreis, Preislisteneintrag, Artikeldaten}
		/// <summary>
		/// Price sources for purchase lines, checked in the same override order: a condition price
		/// beats a purchase price entry, which beats the article's own purchase price.
		/// </summary>
		private enum EINKAUFS_PREISINFO_POSITION {Einkaufskonditionen_Fixpreis, Einkaufspreiseintrag, Artikeldaten}
		
		/// <summary>
		/// Delivery note number and date are kept in plain fields rather than in the row, so
		/// nothing here writes them to the row.
		/// </summary>
		private	int			lieferscheinnummer = 0;
		private	DateTime	lieferscheindatum = new DateTime(1901,1,1);

		/// <summary>
		/// Translated name and unit, filled by UpdateArtikelfremdsprachen and kept outside the row.
		/// </summary>
		public	string FremdSprachenBezeichnung = "";
		public	string FremdSprachenMengenEinheit = "";
		/// <summary>
		/// Left at 1.0, this means no price-code quantity. The stock-article constructor uses any
		/// other value as Verrechnungsmenge, and the Bestellmenge setter rounds to pack multiples
		/// only while this is 1.0.
		/// </summary>
		public	double PreiscodeVerrechnungsmenge = 1.0;
		public	bool   PreiscodeFixpreis = false;


		/// <summary>
		/// Backs BruttoNetto. When true, Preis is read and written gross of Umsatzsteuer while the
		/// row column keeps the net value.
		/// </summary>
		private bool bruttonettopreise = false;
		/// <summary>
		/// Copied from FirmenStammdaten in every constructor. When true, an unforced
		/// UpdatePreisKondition keeps an existing nonzero price.
		/// </summary>
		private bool positionsPreisNichtNeuBerechnen = false;

		/// <summary>
		/// Pricing helper holding the article's current sale or purchase conditions. It is null for
		/// text blocks and for rows loaded under ÜbernahmebeleghalbReparaturauftrag, and the update
		/// methods return early in that case.
		/// </summary>
		private readonly DAL.Artikel.Artikel _Artikel =	null;
		/// <summary>
		/// Order currency. Article prices and scale prices are used only when the article's
		/// currency ID equals this one's ID.
		/// </summary>
		private KonstanteItemView _Währung = null;
		#endregion

		#region Constructor

		/// <summary>
		/// Loads a line that already sits in a table. It reads each key column as a Guid and
		/// assigns the looked-up view through the matching property. Prices are not recomputed, so
		/// the stored Preis stays as it is. AcceptChanges comes last so that it follows every
		/// assignment made here.
		/// </summary>
		public PositionszeileItem(DataRow drPositionszeileItem,
			KontaktItemView Vertreter1,
			KontaktItemView Vertreter2,
			KontaktItemView Lieferant,
			KonstanteViewList Konstanten,
			ArtikelViewList Artikel,
			TextbausteinViewList Textbausteine,
			StücklängenItemView Stücklängen,
			FirmenStammdaten fd,
			KonstanteItemView Waehrung,
			KontaktItemView Kunde,
			KonstanteItemView Preisliste,
			DateTime Datum,
			Kopfzeilenart KopfzeileArt,
			bool BruttoNettoPreise): base(drPositionszeileItem)
		{
			// These asserts run only in debug builds. Release builds accept any row state.
			Debug.Assert(drPositionszeileItem.RowState != DataRowState.Detached);
			Debug.Assert(drPositionszeileItem.RowState != DataRowState.Added);
			Debug.Assert(drPositionszeileItem.RowState != DataRowState.Deleted);

			positionsPreisNichtNeuBerechnen = fd.PositionsPreisNichtNeuBerechnen;

			LKZ = Konstanten[(Guid) this["LKZ"]];
			// An empty Guid for the unit means the line has no unit, so it gets
			// KonstanteItemView.Leer and a blank translated unit instead of a lookup.
			if ((Guid) this["VerrechnungsmengeEinheit"] != Guid.Empty)
			{
				VerrechnungsmengeEinheit = Konstanten[(Guid) this["VerrechnungsmengeEinheit"]];
				FremdSprachenMengenEinheit = VerrechnungsmengeEinheit.Bezeichnung;
			}
			else
			{
				VerrechnungsmengeEinheit = KonstanteItemView.Leer;
				FremdSprachenMengenEinheit = "";
			}
			_Währung = Waehrung;
			Warengruppe = Konstanten[(Guid) this["Warengruppe"]];
			
			Preiscode = Konstanten[(Guid) this["Preiscode"]];

			Textbaustein = Textbausteine[(Guid)this["Textbaustein"]];
			
			// Resolved before the branch below, because both Refresh calls receive this.Artikel.
			this.Artikel = Artikel[(Guid)this["ArtikelID"]];

			BruttoNetto = BruttoNettoPreise;
			// Wird der Artikel gerade nur für einen Reperaturauftrag gebraucht?
			if (KopfzeileArt!= Kopfzeilenart.ÜbernahmebeleghalbReparaturauftrag)
			{
				_Artikel = new DAL.Artikel.Artikel(fd);
				// Verkaufsauftrag, Verkaufsrechnung and Materialschein load sales conditions,
				// including Vertreter1. Every other document type loads purchase prices, with
				// Kunde passed as the partner.
				if ((KopfzeileArt==Kopfzeilenart.Verkaufsauftrag) ||
					(KopfzeileArt==Kopfzeilenart.Verkaufsrechnung) ||
					(KopfzeileArt==Kopfzeilenart.Materialschein) ||
					(KopfzeileArt==Kopfzeilenart.ÜbernahmebeleghalbReparaturauftrag))
				{
					_Artikel.RefreshVerkauf(this.Artikel,Kunde,Vertreter1,Preisliste,Datum);
				}
				else
					_Artikel.RefreshEinkauf(this.Artikel,Kunde,Preisliste,Datum);
			}
			// These are assigned after the helper was refreshed. Nothing here triggers a reprice.
			this.Vertreter1 = Vertreter1;
			this.Vertreter2 = Vertreter2;
			this.Lieferant = Lieferant;
			this.Stücklängen = Stücklängen;
			Lager = Konstanten[(Guid) this["Lager"]];
			// Starts as the base-language article name. No foreign language is applied in this
			// constructor.
			FremdSprachenBezeichnung = this.Artikel.Bezeichnung;
			FibuJN = false;

			base.AcceptChanges();
		}

		// Ein bestehender Lagerartikel
		public PositionszeileItem(DataRow drPositionszeileItem,
			int Positionsnummer, 
			DAL.Kontakt.Kontakt Kunde,
			KopfzeileItem Auftrag,
			DAL.Artikel.Artikel Artikel, DateTime Datum, KonstanteItemView lager, FirmenStammdaten fd, KonstanteItemView Preisliste): 
			this(drPositionszeileItem,Positionsnummer, Kunde, Auftrag, Datum, fd)
		{
			Debug.Assert(drPositionszeileItem.RowState == DataRowState.Detached);

			positionsPreisNichtNeuBerechnen = fd.PositionsPreisNichtNeuBerechnen;
			
			// The caller's article object becomes the pricing helper. For sales articles this
			// constructor does not refresh its conditions, so UpdatePreisKondition uses whatever
			// conditions the object already holds.
			_Artikel = Artikel;
			_Währung = Auftrag.Währung;
			this.Artikel = new ArtikelItemView((ArtikelItem)Artikel);
			ArtikelItem ArtikelI = (ArtikelItem)Artikel;
			
			Warengruppe = ArtikelI.Warengruppe;
			VerrechnungsmengeEinheit = ArtikelI.VerrechnungsmengeEinheit;
			FremdSprachenMengenEinheit = VerrechnungsmengeEinheit.Bezeichnung;

			Preiscode = ArtikelI.Preiscode;

			// Maps the article's tax key to a rate using the order's Umsatzsteuergruppe value.
			UmsatzsteuerschlüsselView umswandeln = new UmsatzsteuerschlüsselView(ArtikelI.Umsatzsteuerschlüssel);
			Umsatzsteuer = umswandeln[Auftrag.Umsatzsteuergruppe.Wert];

			Rabattfähig = ArtikelI.Rabatt;
			Nachkommastellen = ArtikelI.Nachkommastellen;
			Lagerartikel = ArtikelI.Lagerartikel;

			PreiscodeVerrechnungsmenge	= ArtikelI.PreiscodeVerrechnungsmenge;
			PreiscodeFixpreis			= ArtikelI.PreiscodeFixpreis;

			// With PreiscodeVerrechnungsmenge 100 the line's Verrechnungsmenge becomes 100. With
			// 1.0 the article's own Verrechnungsmenge is used.
			if (!(PreiscodeVerrechnungsmenge==1.0))
				Verrechnungsmenge = PreiscodeVerrechnungsmenge;
			else
				Verrechnungsmenge = ArtikelI.Verrechnungsmenge;

			Verrechnungsamenge = ArtikelI.Verpackungsmenge;

			// Rückstandsmenge is set before Liefermenge because the Liefermenge setter caps the
			// value at Rückstandsmenge. Bestellmenge goes through its setter, which rounds and
			// reprices. For example, with Verrechnungsmenge 6 and PreiscodeVerrechnungsmenge 1.0,
			// floor(1/6) = 0, so all three quantities end up 0.
			Rückstandsmenge = 1.0;
			Liefermenge = 1.0;
			Bestellmenge = 1.0;
			Biersteuer = ArtikelI.Biersteuer;
			Lagerplatz = ArtikelI.Lagerplatz;
			Lager = lager;

			ProduktionsID ="";

			// Zero is always accepted by the Sonderrabatt setter. The forced reprice runs whatever
			// positionsPreisNichtNeuBerechnen says.
			Sonderrabatt = 0.0;
			UpdatePreisKondition(true);
			// Nettopreis is its own column, separate from PreisNetto, which reads the Preis
			// column.
			Nettopreis = Artikel.Artikelzusatzdaten.Nettopreis;
			Einstandspreis = ArtikelI.Einstandspreis;
			FibuJN = false;

			if (Artikel.Verkauf)
			{
				Textbaustein = ArtikelI.Text;
				UpdateArtikelfremdsprachen(Auftrag.Sprache);
				Text = FremdSprachenBezeichnung;

				// Commission applies only when the article has a current commission entry and the
				// line has a first representative with a nonzero Nummer. The rate depends on
				// Bestellmenge.
				VertreterprovisionItem vp = Artikel.AktuelleVertreterprovision;
				if ((vp!=null)  && (Vertreter1!=null) && (Vertreter1.Nummer!=0))
					Provision = vp.Provision(Bestellmenge);
				else
					Provision = 0.0;

				ErlöskontoView computebaw = new ErlöskontoView(ArtikelI.Erlöskonto);
				Erlöskonto = computebaw[Auftrag.Erlöskontogruppe.Wert];
			}
			else
			{
				Textbaustein = Standardwerte.KeinText;
				Provision = 0.0;
				
				// The purchase-account view is indexed with the Erlöskontogruppe itself, whereas
				// the sales branch uses its Wert.
				WareneingangskontoView computebaw = new WareneingangskontoView(ArtikelI.Wareneinkaufskonto);
				Erlöskonto = computebaw[Auftrag.Erlöskontogruppe];
				
				// The customer contact is used as the supplier. Purchase conditions are reloaded
				// and the line is priced again, because the earlier UpdatePreisKondition call ran
				// with the conditions the object held before.
				KontaktItemView WareSupplier = new KontaktItemView((KontaktItem)Kunde);
				_Artikel.RefreshEinkauf(this.Artikel,WareSupplier,Preisliste,Datum);
				UpdatePreisKondition(true);
				EinkaufspreisItem EKP = _Artikel.AktuellerEinkaufspreis;
				if (EKP!=null)
				{
					Text = EKP.Lieferant_Bezeichnung;
					if (EKP.Lieferant_Artikelnummer!="")
					{
						// Appends, on a new line, configured form text 178 in the order's language
						// followed by the supplier's article number. This happens only when that
						// number is not blank.
						Text += "\n"+fd.Konfigurationen.Formulartext(178,Auftrag.Sprache.Nummer).Wert.Trim()+" "+EKP.Lieferant_Artikelnummer;
					}
				}
				else
				{
					// Without a purchase price entry, the translated article name becomes the line
					// text.
					UpdateArtikelfremdsprachen(Auftrag.Sprache);
					Text = FremdSprachenBezeichnung;
				}
			}

			base.AcceptChanges();
		}

		// Ein beliebiger Textbaustein
		public PositionszeileItem(DataRow drPositionszeileItem,
			int Positionsnummer, 
			DAL.Kontakt.Kontakt Kunde,
			KopfzeileItem Auftrag,
			DAL.Textbaustein.Textbaustein Textbaustein, Standardwerte Standardwerte, DateTime Datum, FirmenStammdaten fd): this(drPositionszeileItem,Positionsnummer, Kunde, Auftrag, Datum, fd)
		{
			Debug.Assert(drPositionszeileItem.RowState == DataRowState.Detached);
			positionsPreisNichtNeuBerechnen = fd.PositionsPreisNichtNeuBerechnen;

			TextbausteinItem tbItem = (TextbausteinItem)Textbaustein;
			this.Textbaustein = new TextbausteinItemView(tbItem);
			Artikel = ArtikelItemView.KeinArtikel;
			_Artikel = null;   // => ein textbaustein kann nie mit einem Artikel verbundne sein..
			_Währung = null;
			VerrechnungsmengeEinheit	= tbItem.Mengeneinheit;
			Warengruppe					= tbItem.Warengruppe;
			// Text blocks always use the standard price code from Standardwerte.
			Preiscode					= Standardwerte[KonstanteKennung.preis_Preiscode_standard];

			Biersteuer = 0.0;
			FremdSprachenBezeichnung = "";
			FremdSprachenMengenEinheit = "";
			
			UmsatzsteuerschlüsselView umswandeln = new UmsatzsteuerschlüsselView(tbItem.Umsatzsteuerschlüssel);
			Umsatzsteuer = umswandeln[Auftrag.Umsatzsteuergruppe.Wert];

			Rabattfähig = true;
			Lagerartikel = false;
			Nachkommastellen = 2;
			// Verrechnungsmenge is set to 1.0 before Bestellmenge, so the Bestellmenge setter does
			// no pack rounding and stores 1. Its reprice returns at once because `_Artikel` is
			// null.
			Verrechnungsmenge = 1.0;
			Verrechnungsamenge = 1.0;
			Rückstandsmenge = 1.0;
			Liefermenge = 1.0;
			Bestellmenge = 1.0;
			// Zero gives a zero net price whichever BruttoNetto mode is set.
			Preis = 0.0;
			Nettopreis = 0.0;
			Einstandspreis = 0;
			Text = tbItem.Text;
			Lagerplatz = "";
			Konditionenrabatt = 0.0;
			Sonderrabatt = 0.0;
			Provision = 0.0;
			Lager = KonstanteItemView.Leer;
			ProduktionsID = "";

			ErlöskontoView computebaw = new ErlöskontoView(tbItem.Erlöskonto);
			Erlöskonto = computebaw[Auftrag.Erlöskontogruppe.Wert];
			FibuJN = false;
		}

		/// <summary>
		/// Holds the defaults shared by both new-line constructors. It binds the line to its order,
		/// takes the order's status as LKZ and the order's gross/net mode, and zeroes counters and
		/// texts.
		/// </summary>
		private PositionszeileItem(DataRow drPositionszeileItem, int Positionsnummer, DAL.Kontakt.Kontakt Kunde,
			KopfzeileItem Auftrag,
			DateTime Datum, FirmenStammdaten fd) : base(drPositionszeileItem)
		{
			Debug.Assert(drPositionszeileItem.RowState == DataRowState.Detached);
			positionsPreisNichtNeuBerechnen = fd.PositionsPreisNichtNeuBerechnen;


			this["Auftrag"] = new KopfzeileItemView(Auftrag);
			this.Positionsnummer = Positionsnummer;
			
			_Währung = Auftrag.Währung;
			LKZ = Auftrag.Status;
			
			BruttoNetto = Auftrag.BN_Preis;
			// If the customer has no Kundenzusatzdaten, both representatives become KeineAdresse.
			Vertreter1 = Kunde.Kundenzusatzdaten==null? KontaktItemView.KeineAdresse: Kunde.Kundenzusatzdaten.Vertreter1;
			Vertreter2 = Kunde.Kundenzusatzdaten==null? KontaktItemView.KeineAdresse: Kunde.Kundenzusatzdaten.Vertreter2;
			Lieferant = KontaktItemView.KeineAdresse;
			 
			Stücklängen = StücklängenItemView.Empty;
			Konditionenrabatt = 0.0; 
			MWST_BETR = 0.0;
			RÜCK_ST = false;
			// Erfassungsdatum is the local creation time, while Datum is the document date passed
			// in.
			Erfassungsdatum = DateTime.Now;
			this.Datum = Datum; 
			Rechnungsnummer = 0;
			Batchnummer = 0;
			Teilprojekt = "";
			Regieleistung = false;
			Bemerkung = "";
			ProduktionsID = "";
			Lager = KonstanteItemView.Leer;
			FremdSprachenMengenEinheit = "";
			FibuJN = false;
		}

		#endregion 
		#region Functions

		/// <summary>
		/// Sets the translated unit to the base unit first, so this runs even for text blocks. The
		/// name is then reset to the base name unless there is no article or the language is null.
		/// Language Nummer 0 keeps the base texts. For any other language, matching FremdSprachen
		/// entries override name and unit only where they are non-blank, so with several matches
		/// the last non-blank entry wins.
		/// </summary>
		public void UpdateArtikelfremdsprachen(KonstanteItemView FremdSprache)
		{
			FremdSprachenMengenEinheit = VerrechnungsmengeEinheit.Bezeichnung;
			if ((_Artikel==null) || _Artikel.Empty)
				return;    // Handelt es sich um einen Textbaustein?
			if (FremdSprache==null)
				return;
			FremdSprachenBezeichnung = Artikel.Bezeichnung;
			if (FremdSprache.Nummer==0)
				return;
			foreach (FremdSpracheItem fsi in _Artikel.FremdSprachen)
				if (fsi.Sprache==FremdSprache)
				{
					if (fsi.Bezeichnung.Trim() !="") FremdSprachenBezeichnung = fsi.Bezeichnung;
					if (fsi.VerrechnungsmengeEinheit.Trim() !="")  FremdSprachenMengenEinheit	= fsi.VerrechnungsmengeEinheit;
				}
		}

		// Update anhand Bestellmenge
		private void UpdatePreisKondition()
		{
			UpdatePreisKondition(true);
		}
		/// <summary>
		/// Chooses the line price and condition discount. It takes the sales or purchase path
		/// according to `_Artikel.Verkauf`. A rule at the end clears the discount when the line is
		/// not discountable.
		/// </summary>
		private void UpdatePreisKondition(bool force)
		{
			if ((_Artikel==null) || _Artikel.Empty) return;   // Handelt es sich um einen Textbaustein?
			// An existing price is kept only when it is nonzero, the company setting forbids
			// recalculation and the call is not forced. For example, Preis 12.50 with the setting
			// on and force false is left unchanged. Preis 0 is always recomputed.
			if ((Preis!=0) && (positionsPreisNichtNeuBerechnen) && !force) return;
			ArtikelItem ArtikelI = (ArtikelItem) _Artikel;
			if (_Artikel.Verkauf)
			{
				VerkaufskonditionItem VK	= _Artikel.AktuelleVerkaufskondition;
				PreislisteItem		  PLI	= _Artikel.AktuellePreisliste;
				ArtikelstaffelpreiseItem ASP= _Artikel.Artikelstaffelpreise;

				// Example: a price list entry exists, the currencies match, the scale price for
				// Bestellmenge 10 is 4.20 and the condition price is 0, so pos ends as
				// Staffelpreis and Preis becomes 4.20.
				VERKAUFS_PREISINFO_POSITION pos = VERKAUFS_PREISINFO_POSITION.Artikeldaten;
				if (PLI!=null)
					pos = VERKAUFS_PREISINFO_POSITION.Preislisteneintrag;
				if ((ArtikelI).Währung.ID == (_Währung).ID)
				{
					if (ASP.Verkaufspreis(Bestellmenge)!=0)
						pos = VERKAUFS_PREISINFO_POSITION.Staffelpreis;
				}
				if ((VK!=null) && (VK.Verkaufspreis(Bestellmenge)!=0))
					pos = VERKAUFS_PREISINFO_POSITION.Verkaufskonditionen_Fixpreis;

				switch (pos)
				{
					case VERKAUFS_PREISINFO_POSITION.Verkaufskonditionen_Fixpreis: 
						Preis	    = VK.Verkaufspreis(Bestellmenge);
						// In every branch the condition discount comes from VK when one exists,
						// whichever source supplied the price.
						Konditionenrabatt = (VK!=null) ? VK.Rabatt(Bestellmenge) : 0.0;
						break;
					case VERKAUFS_PREISINFO_POSITION.Staffelpreis: 
						Preis	    = ASP.Verkaufspreis(Bestellmenge);
						Konditionenrabatt = (VK!=null) ? VK.Rabatt(Bestellmenge) : 0.0;
						break;
					case VERKAUFS_PREISINFO_POSITION.Preislisteneintrag: 
						Preis	    = PLI.Verkaufspreis;
						Konditionenrabatt = (VK!=null) ? VK.Rabatt(Bestellmenge) : 0.0;
						break;
					default: 
						Debug.Assert(pos==VERKAUFS_PREISINFO_POSITION.Artikeldaten);
						// If the article's currency differs from the order's, price and discount
						// are 0. A gross article price is reduced to net: with Umsatzsteuer 19,
						// 119 × 100/119 = 100. That value is written straight to PreisNetto,
						// bypassing BruttoNetto.
						if ((ArtikelI).Währung.ID == (_Währung).ID)
						{
							if (ArtikelI.BN_Verkaufspreis)  
								PreisNetto = ArtikelI.Verkaufspreis * (100.0 / (100.0 + Umsatzsteuer));
							else
								PreisNetto = ArtikelI.Verkaufspreis;
							Konditionenrabatt = (VK!=null) ? VK.Rabatt(Bestellmenge) : 0;
						}
						else
						{
							Preis		= 0.0;
							Konditionenrabatt = 0.0;
						}
						break;
				}
			}
			else
			{
				// Purchase side: a nonzero condition price beats the price entry, which beats
				// article data. Only the price entry also replaces the unit and
				// Verrechnungsamenge.
				EinkaufskonditionItem  EK	= _Artikel.AktuelleEinkaufskondition;
				EinkaufspreisItem	  EKP	= _Artikel.AktuellerEinkaufspreis;
				
				EINKAUFS_PREISINFO_POSITION pos = EINKAUFS_PREISINFO_POSITION.Artikeldaten;
				if (EKP!=null)
					pos = EINKAUFS_PREISINFO_POSITION.Einkaufspreiseintrag;
				if ((EK!=null) && (EK.Einkaufspreis(Bestellmenge)!=0))
					pos = EINKAUFS_PREISINFO_POSITION.Einkaufskonditionen_Fixpreis;

				switch (pos)
				{
					case EINKAUFS_PREISINFO_POSITION.Einkaufskonditionen_Fixpreis: 
						Preis	    = EK.Einkaufspreis(Bestellmenge);
						Konditionenrabatt = (EK!=null) ? EK.Rabatt(Bestellmenge) : 0.0;
						break;
					case EINKAUFS_PREISINFO_POSITION.Einkaufspreiseintrag: 
						Preis	    = EKP.Einkaufspreis;
						VerrechnungsmengeEinheit = EKP.VerrechnungsmengeEinheit;
						Verrechnungsamenge	 = EKP.Verrechnungsmenge;
						Konditionenrabatt = (EK!=null) ? EK.Rabatt(Bestellmenge) : 0.0;
						break;
					default: 
						Debug.Assert(pos==EINKAUFS_PREISINFO_POSITION.Artikeldaten);
						if ((ArtikelI).Währung.ID == (_Währung).ID)
						{
							// Values here go through the Preis setter, which applies BruttoNetto.
							// For example, with Umsatzsteuer 19, a net article price of 100 on a
							// gross line is stored as 100 × 100/119 ≈ 84.03 net.
							if (ArtikelI.BN_Einkaufspreis && !BruttoNetto)  
								Preis = ArtikelI.Einkaufspreis * (100.0 / (100.0 + Umsatzsteuer));
							else
								Preis = ArtikelI.Einkaufspreis;
							Konditionenrabatt = (EK!=null) ? EK.Rabatt(Bestellmenge) : 0;
						}
						else
						{
							Preis		= 0.0;
							Konditionenrabatt = 0.0;
						}
						break;
				}

			}

			// Sets the stored discount to 0, which the Konditionenrabatt setter always accepts.
			if (!Rabattfähig)
				Konditionenrabatt = 0.0;

		}

		/// <summary>
		/// Writes the line's price and cost back to the article master. The net price becomes gross
		/// when the article keeps gross prices (100 at 19% becomes 119). Update is called only when
		/// either value differs by exact comparison.
		/// </summary>
		public void UpdateArtikelzusatzdaten()
		{
			if ((_Artikel==null) || _Artikel.Empty) return;   // Handelt es sich um einen Textbaustein?
			ArtikelItem ArtikelI = (ArtikelItem)_Artikel;
			double verwendeterVerkaufspreis = 0;
			if (ArtikelI.BN_Verkaufspreis)  
				verwendeterVerkaufspreis = PreisNetto * ((100.0 + Umsatzsteuer)/100.0);
			else
				verwendeterVerkaufspreis = PreisNetto;
			if ((ArtikelI.Verkaufspreis == verwendeterVerkaufspreis) &&
				(ArtikelI.Einstandspreis ==	Einstandspreis))
				return;
			ArtikelI.Verkaufspreis = verwendeterVerkaufspreis;
			ArtikelI.Einstandspreis = Einstandspreis;
			_Artikel.Update();
		}

		#endregion 

		#region Properties

		public KonstanteItemView LKZ						{ get {return (KonstanteItemView) this["LKZ"];	} set { this["LKZ"]		      = value;} }

		public int						Positionsnummer		{ get {return (int)			this["Positionsnummer"];	} set { this["Positionsnummer"]	= value;} }

		public TextbausteinItemView		Textbaustein		{ get {return (TextbausteinItemView)	this["Textbaustein"];	} set { this["Textbaustein"]	= value;} }
		public ArtikelItemView			Artikel				{ get {return (ArtikelItemView)		this["ArtikelID"];	} set { this["ArtikelID"]	= value;} }

		public bool				Lagerartikel		{ get {return (bool)		this["Lagerartikel"];	} set { this["Lagerartikel"]	= value;} }


		/// <summary>
		/// Any failed cast, for instance of an unset column, reads as 0.
		/// </summary>
		public double Bestellmenge		{ get
											   {
												   try
												   {
													   return (double)this["Bestellmenge"];
												   }
												   catch 
												   {
													   return 0;
												   }
											   } 
											   set
											   {
												   try  
												   {
													   // Setting the current value does nothing. Exceptions
													   // from the comparison are ignored and the set
													   // proceeds.
													   if (Bestellmenge == value) return;
												   } 
													   catch
												   {
												   }
													   
				
												   double bestellmenge_alt = Bestellmenge;
				
												   // The suspend flag is set before the several writes
												   // below and cleared after them, followed by a single
												   // RaiseEventStateChanged.
												   SuspendEventStateChanged=true;
											
												   // Erzeugt den der Verrechnungsmenge entsprechenden Wert für die Menge
												   double verrechneterWert=0;
												   int signOfVal = Math.Sign(value);
												
												   // Rounds the amount down to whole multiples of
												   // Verrechnungsmenge and keeps the sign: with
												   // Verrechnungsmenge 6, -14 gives floor(14/6) = 2, so
												   // -12. The rounding is skipped for Verrechnungsmenge
												   // 1 or 0, or when a price-code quantity is active.
												   // Betrag.Round to Nachkommastellen follows.
												   if ((Verrechnungsmenge!=1.0) && 
													   (Verrechnungsmenge!=0) &&
													   (PreiscodeVerrechnungsmenge==1.0))
												   {
													   double Stück = Math.Floor(Math.Abs(value) / Verrechnungsmenge);
													   value = Verrechnungsmenge * Stück;

													   verrechneterWert = value *signOfVal;
												   }
												   else
													   verrechneterWert = value;
												   this["Bestellmenge"] = Betrag.Round(verrechneterWert,Nachkommastellen);
												   //Eine neue Bestellmenge überschreibt die bisherigen Mengen und setzt sie auf die neu gewünschte Menge.
												   Rückstandsmenge		= Bestellmenge;
												   Liefermenge			= Bestellmenge;
												   // Clearing to Empty does not re-enter this setter,
												   // because the Stücklängen setter only pushes a total
												   // for non-empty values.
												   if (Bestellmenge != Stücklängen.GesamtMenge)
													   Stücklängen = StücklängenItemView.Empty; 

												   // With the setting off, the price is always
												   // recomputed. With it on, force is false, so the
												   // price is recomputed only while Preis is 0.
												   UpdatePreisKondition(bestellmenge_alt==0 && !positionsPreisNichtNeuBerechnen);
											
												   SuspendEventStateChanged	= false;
												   RaiseEventStateChanged();
										 
											   
											   }
									   }

		/// <summary>
		/// Delivery is capped at the backlog, so with a backlog of 5, setting 8 stores 5. Values
		/// below the backlog, negative ones included, are stored as given.
		/// </summary>
		public double Liefermenge		{ get {return (double)		this["Liefermenge"];	} 
											   set
											   {
												   if (value > Rückstandsmenge) 
													   value = Rückstandsmenge;
												   this["Liefermenge"] = value;
											   }
									   }
		public double Rückstandsmenge	{ get {return (double)		this["Rückstandsmenge"];} set { this["Rückstandsmenge"]	= value;} }

		/// <summary>
		/// Ordered minus backlog, plus the current delivery: 10 ordered with 4 outstanding and 4
		/// being delivered gives 10.
		/// </summary>
		public double GelieferteMenge		{ get { return Bestellmenge - Rückstandsmenge + Liefermenge;}}

		/// <summary>
		/// The price in the line's gross/net mode, while the row keeps net. At 19%, a net 100 reads
		/// as 119, and setting 119 stores 100.
		/// </summary>
		public double Preis				{ get { 	
													if (BruttoNetto)
														return PreisNetto*(100.0+Umsatzsteuer)/100.0;
													else
														return PreisNetto;
											} 
											set {
												if (BruttoNetto)
													PreisNetto = value *100.0/(100.0+Umsatzsteuer);
												else
													PreisNetto = value;
											}	
				}

		/// <summary>
		/// Reads the Preis column, which always holds the net value. An unreadable value returns 0.
		/// </summary>
		public double PreisNetto		{ get { 
												try
												{
													return (double)this["Preis"];
												} 
												catch
												{
													return 0;
												}
											} 
											set {
												this["Preis"] = value;
											}	
						}
		public bool BruttoNetto			{get {return bruttonettopreise;} set {bruttonettopreise = value;}}

		public double Einstandspreis	{ get {return (double)		this["Einstandspreis"];	} set { this["Einstandspreis"]	= value;} }
		public double Nettopreis		{ get {return (double)		this["Nettopreis"];		} set { this["Nettopreis"]		= value;} }


		public double Verrechnungsmenge		{ get {return (double)	this["Verrechnungsmenge"];	} set { this["Verrechnungsmenge"] = value;} }
		public double Verrechnungsamenge	{ get {return (double)	this["Verrechnungsamenge"];	} set { this["Verrechnungsamenge"]= value;} }
		public KonstanteItemView VerrechnungsmengeEinheit 
											{ get {return (KonstanteItemView)	this["VerrechnungsmengeEinheit"];} set { this["VerrechnungsmengeEinheit"]= value;} }
		/// <summary>
		/// A nonzero discount is silently dropped while Rabattfähig is false, so Rabattfähig must
		/// be set before any discount. Zero is always stored.
		/// </summary>
		public double Konditionenrabatt		{ get {return (double)	this["Konditionenrabatt"];	} 
												   set	{
														if ((value != 0) && !Rabattfähig)
														{
															return;
														}
														this["Konditionenrabatt"] = value;
												   }
											}
		/// <summary>
		/// Follows the same Rabattfähig rule as Konditionenrabatt.
		/// </summary>
		public double Sonderrabatt			{ get {return (double)	this["Sonderrabatt"];		} 
												   set	{
														if ((value != 0) && !Rabattfähig)
														{
															return;
														}
														this["Sonderrabatt"] = value;
												   } 
											}
		public double Biersteuer			{ get 
														{
															double BST = (double) this["Biersteuer"];
															return BST;}
												   set { this["Biersteuer"]		= value;} }

		public int Lieferscheinnummer			{ get {return lieferscheinnummer;	} set {lieferscheinnummer = value;} }
		public DateTime Lieferscheindatum		{ get {return lieferscheindatum;	} set {lieferscheindatum = value;} }

		public DAL.Kontakt.KontaktItemView	Vertreter1	{ get {return (KontaktItemView)	this["Vertreter1"];	} set { this["Vertreter1"]	= value;} }
		public DAL.Kontakt.KontaktItemView	Vertreter2	{ get {return (KontaktItemView)	this["Vertreter2"];	} set { this["Vertreter2"]	= value;} }
		public DAL.Kontakt.KontaktItemView	Lieferant	{ get {return (KontaktItemView)	this["LieferantID"];} set { this["LieferantID"]	= value;} }
		/// <summary>
		/// A non-empty set whose total differs drives Bestellmenge, which then rounds, resets the
		/// quantities and reprices. If rounding changes the total (GesamtMenge 10 with
		/// Verrechnungsmenge 6 gives 6), the Bestellmenge setter clears Stücklängen again.
		/// </summary>
		public StücklängenItemView	Stücklängen	{ get {return (StücklängenItemView)	this["Stücklängen"];} 
													 set { this["Stücklängen"]	= value;
															if ((value!=StücklängenItemView.Empty) && 
																(Bestellmenge != value.GesamtMenge))
															Bestellmenge = value.GesamtMenge;} }


		public double Provision			{ get {return (double)	this["Provision"];} set { this["Provision"]= value;} }
		public double Umsatzsteuer		{ get {return (double)	this["Umsatzsteuer"];} set { this["Umsatzsteuer"]= value;} }
		public int Erlöskonto			{ get {return (int)this["Erlöskonto"];   } set { this["Erlöskonto"] = value;} }
		public KonstanteItemView Warengruppe
										{ get {return (KonstanteItemView)	this["Warengruppe"];} set { this["Warengruppe"]	= value;} }
		public double MWST_BETR			{ get {
												double value = (double)this["MWST_BETR"];	
												return value;
											}
										set { this["MWST_BETR"]	= value;}}
		public string							Text	{ get {return (string)this["Text"];		} set { this["Text"]	= value;} }
		public bool						Rabattfähig	{ get {return (bool)  this["Rabattfähig"];} set { this["Rabattfähig"]	= value;} }
		public int						Nachkommastellen
														{ get {return (int)this["Nachkommastellen"];} 
														  set { this["Nachkommastellen"]	= value;}}

		public bool						RÜCK_ST			{ get {return (bool)  this["RÜCK_ST"];} 
														  set { this["RÜCK_ST"]	= value;}}

		public DateTime					Erfassungsdatum	{ get {return (DateTime)		this["Erfassungsdatum"];} 
														  set { this["Erfassungsdatum"]	= value;}}




		public DateTime					Datum { get {return (DateTime)	this["Datum"];} 
												 set 
												 { 
													 this["Datum"]	= value;
											 	}
											     }
		
		public string					Lagerplatz		{ get {return (string)this["Lagerplatz"];} 
															set { this["Lagerplatz"]	= value;}}

		public int						Rechnungsnummer		{ get {return (int)	this["Rechnungsnummer"];} 
															  set { this["Rechnungsnummer"]	= value;}}
		public KonstanteItemView		Preiscode			{ get {return (KonstanteItemView)	this["Preiscode"];} 
															  set { this["Preiscode"]	= value;}}

		public int							Batchnummer		{ get {return (int)this["Batchnummer"];} 
															  set { this["Batchnummer"]	= value;}}
		public string						Teilprojekt		{ get {return (string)	this["Teilprojekt"];  } 
															  set { this["Teilprojekt"]	= value;} }

		public string						Bemerkung		{ get {return (string) this["Bemerkung"];} 
															set { this["Bemerkung"]	= value;} }
		public string						ProduktionsID	{ get {return (string)this["ProduktionsID"];} 
															set { this["ProduktionsID"]	= value;}}

		public bool							Regieleistung	{ get {return (bool) this["Regieleistung"];} 
															set { this["Regieleistung"]	= value;}}

		public bool							FibuJN			{ get {return (bool) this["FibuJN"];} 
															set { this["FibuJN"]	= value;}}


		public KonstanteItemView			Lager			{ get {return (KonstanteItemView) this["Lager"];} 
															set { this["Lager"]	= value;}}
		/// <summary>
		/// The line type is derived from the article and text-block IDs by Position.Typ.
		/// </summary>
		public PositionszeilenTyp			Typ { get {return Position.Typ(this.Artikel.ID,this.Textbaustein.ID);}}

		/// <summary>
		/// Any Berechnungsgrundlage other than Bestellmenge uses Liefermenge. The same choice is
		/// made in BiersteuerWert and both Positionswert methods.
		/// </summary>
		public double Positionspreis(Berechnungsgrundlage b)
		{
			return Position.Positionspreis(this.Preis, (int) b == (int) Berechnungsgrundlage.Bestellmenge ? Bestellmenge : Liefermenge, this.Verrechnungsmenge);	
		}
		public double KonditionenrabattWert(Berechnungsgrundlage b)
		{
			return Position.KonditionenrabattWert(this.Positionspreis(b), this.Konditionenrabatt);	
		}
		public double BiersteuerWert(Berechnungsgrundlage b)
		{
			return Position.BiersteuerWert(this.Positionspreis(b), (int) b == (int) Berechnungsgrundlage.Bestellmenge ? Bestellmenge : Liefermenge, this.Biersteuer);	
		}
		public double SonderrabattWert(Berechnungsgrundlage b)
		{
			// The special discount is computed from the position price and also receives the
			// condition discount amount.
			return Position.SonderrabattWert(this.Positionspreis(b), this.KonditionenrabattWert(b), this.Sonderrabatt);	
		}
		/// <summary>
		/// Uses Preis, so the value is gross on gross lines. PositionswertNetto passes PreisNetto
		/// instead.
		/// </summary>
		public double Positionswert(Berechnungsgrundlage b)
		{
			return Position.Positionswert(this.Preis, (int) b == (int) Berechnungsgrundlage.Bestellmenge ? Bestellmenge : Liefermenge, this.Verrechnungsmenge, this.Konditionenrabatt, this.Sonderrabatt, this.Biersteuer);	
		}
		public double PositionswertNetto(Berechnungsgrundlage b)
		{
			return Position.Positionswert(this.PreisNetto, (int) b == (int) Berechnungsgrundlage.Bestellmenge ? Bestellmenge : Liefermenge, this.Verrechnungsmenge, this.Konditionenrabatt, this.Sonderrabatt, this.Biersteuer);	
		}

		/// <summary>
		/// Shorthands for the position value on ordered and on delivered quantity.
		/// </summary>
		public double						Bestellwert		{get { return this.Positionswert(Berechnungsgrundlage.Bestellmenge);	} }
		public double						Lieferwert		{get { return this.Positionswert(Berechnungsgrundlage.Liefermenge);	} }
		#endregion 

		public override string ToString()
		{
			// A two-line label made of the position number and the line text.
			return "Pos.Nr. "+Positionsnummer.ToString()+"\n"+Text;
		}
	}

	#endregion 


}
