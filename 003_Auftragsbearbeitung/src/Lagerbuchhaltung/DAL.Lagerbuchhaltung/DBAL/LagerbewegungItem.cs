/*
 * Wraps one stock movement row for editing and builds read-only display views of stock movements.
 * When the LagerbewegungItem constructor gets a detached row, it fills it with company defaults;
 * otherwise it replaces the row's stored keys with lookup views from the company data. SetArtikel
 * and SetLieferant then fill prices and the goods account from the chosen article and supplier.
 * The landed cost is computed from purchase price, factor, discount, surcharge and quantity.
 * LagerbewegungItemView has two sources: a live item, which keeps the item and computes the landed
 * cost, or a plain data row, which reads the stored ES_Preis column and optional Matchcode and
 * Adressnummer columns.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.OleDb;

using DAL.Common;
using DAL.Common.DBAL;
using DAL.Lagerbuchhaltung.DBAL;

#endregion

namespace DAL.Lagerbuchhaltung
{
	/// <summary>
	/// Editable stock movement that reads and writes its columns through the base class indexer;
	/// lookup columns hold view objects, while the LieferantID property reads the raw Guid from
	/// _Row.
	/// </summary>
	public class LagerbewegungItem : DALItemRow
	{
		/// <summary>
		/// Kept from the company data in the constructor but not read anywhere else in this class.
		/// </summary>
		private DAL.Stammdaten.Programmsteuerkonstanten _Programmsteuerkonstanten;
		/// <summary>
		/// Read by Einstandpreis as the target currency of the conversion and by
		/// EinstandpreisWährung for the currency label.
		/// </summary>
		public readonly DAL.Konstante.KonstanteItemView StandardWährung;

		/// <summary>
		/// Set by SetArtikel from the article's goods account data and later indexed by the
		/// supplier's account group to pick Wareneinkaufskonto.
		/// </summary>
		internal DAL.Konstante.WareneingangskontoView _WareneinganteskontoView=null;
		/// <summary>
		/// Set by SetLieferant; whichever of SetArtikel or SetLieferant runs second finds the other
		/// field filled and writes Wareneinkaufskonto, so calling them in either order gives the
		/// same account.
		/// </summary>
		internal DAL.Konstante.KonstanteItemView _Wareneinkaufskontogruppe=null;

		/// <summary>
		/// The row state decides the path: a detached row is a new record and gets defaults, and
		/// any other row is loaded by mapping its stored keys to views.
		/// </summary>
		public LagerbewegungItem(System.Data.DataRow drLagerbewegung, DAL.Stammdaten.FirmenStammdaten fsd)
			:base(drLagerbewegung)
		{
			DAL.Stammdaten.Standardwerte sw=fsd.Standardwerte;
			this._Programmsteuerkonstanten=fsd.Programmsteuerkonstanten;

			this.StandardWährung=sw.StandardWährung;

			// New record: lookup fields take the company Standardwerte, texts become empty,
			// numbers become 0. The factors Verrechnungsmenge and Einkaufsfaktor become 1, so
			// later divisions by Verrechnungsmenge do not hit zero.
			if(drLagerbewegung.RowState==System.Data.DataRowState.Detached)
			{
				this.Satzart=sw[Konstante.KonstanteKennung.LagerbewegungSatzart];
				this.Datum=DateTime.Today;
				this.Lager=sw[Konstante.KonstanteKennung.Lager];
				this.ZusatzID="";
				this.Lagerplatz="";
				this.Auftragsnummer=0;
				this.Warengruppe=sw[Konstante.KonstanteKennung.Warengruppen];
				this.Artikel=DAL.Artikel.ArtikelItemView.KeinArtikel;
				this.ArtikelBezeichnung="";
				this.Teilenummer="";
				this.Währungskurs=sw.StandardWährung.Wert;
				this.VerrechnungsmengeEinheit=sw[Konstante.KonstanteKennung.Prompte_Mengeneinheit];
				this.Verrechnungsmenge=1;
				this.Menge=0;
				this.Auftragsart=sw[Konstante.KonstanteKennung.Prompte_Auftragsart];
				this.ProduktionsID="";
				this.Belegnummer=0;
				this.VerwaltungsID=System.Guid.Empty;
				this["LieferantID"]=Kontakt.KontaktItemView.KeineAdresse;
				this.Einkaufspreis=0;
				this.Einkaufsfaktor=1;
				this.Nachschlag=0;
				this.Zuschlag=0;
				this.Wareneinkaufskonto=0;
				this.Kundenauftrag=0;
				this.ES_Preis=0;
				this.VK_Preis=0;
				this.Konditionenrabatt=0;
				this.Sonderrabatt=0;
				this.DKZ=0;
			}
			else
			{
				// Existing record: each Guid column is looked up in its constant list and written
				// back as a view object, which the typed getters below cast to; the plain columns
				// are re-assigned with their own values.
				this.Satzart=fsd.Konstanten.Lagerbewegung[(System.Guid)this["Satzart"]];
				this.Datum=(DateTime)this["Datum"];
				this.Lager=fsd.Konstanten.Lagernummer[(System.Guid)this["Lager"]];
				this.Lagerplatz=(string)this["Lagerplatz"];
				this.Auftragsnummer=(int)this["Auftragsnummer"];
				this.Warengruppe=fsd.Konstanten.Warengruppen[(System.Guid)this["Warengruppe"]];
				this.ArtikelBezeichnung=(string)this["ArtikelBezeichnung"];
				this.Teilenummer=(string)this["Teilenummer"];
				this.Menge=(double)this["Menge"];
				this.Einkaufspreis=(double)this["EK_Preis"];
				this.Währungskurs=(string)this["Währungskurs"];
				this.VerrechnungsmengeEinheit=fsd.Konstanten.Mengeneinheit[(System.Guid)this["VerrechnungsmengeEinheit"]];
				this.Verrechnungsmenge=(double)this["Verrechnungsmenge"];
				this.Einkaufsfaktor=(double)this["EK_Faktor"];
				this.Nachschlag=(double)this["Nachschlag"];
				this.Zuschlag=(double)this["Zuschlag"];
				this.VK_Preis=(double)this["VK_Preis"];
				this.Konditionenrabatt=(double)this["Konditionenrabatt"];
				this.Sonderrabatt=(double)this["Sonderrabatt"];
				this.Wareneinkaufskonto=(int)this["Wareneinkaufskonto"];
				this.Kundenauftrag=(int)this["Kundenauftrag"];
				this.ZusatzID=(string)this["ZusatzID"];
				this.Belegnummer=(int)this["Belegnummer"];
				this.Auftragsart=fsd.Konstanten.Auftragsart[(System.Guid)this["Auftragsart"]];
				this.ProduktionsID=(string)this["ProduktionsID"];
				// The article and supplier views come from the company-wide lists, so both IDs
				// must exist there for the lookup to succeed.
				this.Artikel=fsd.ArtikelViewList(false, false)[(System.Guid)this["ArtikelID"]];
				this.LieferantView=fsd.KontaktViewList[(System.Guid)this["LieferantID"]];
				this.VerwaltungsID=(System.Guid)this["VerwaltungsID"];
				this.ES_Preis=(double)this["ES_Preis"];
				this.DKZ=(int)this["DKZ"];
			}

			// Comes last so that every default or lookup assigned above is treated as the row's
			// starting state, not as a pending edit.
			base.AcceptChanges();
		}

		#region Fields
		public DAL.Konstante.KonstanteItemView Satzart
		{
			get{return (Konstante.KonstanteItemView)this["Satzart"];}
			set{this["Satzart"]=value;}
		}
		public DateTime Datum
		{
			get{return(DateTime)this["Datum"];}
			set{this["Datum"]=value;}
		}
		public DAL.Konstante.KonstanteItemView Lager
		{
			get{return (Konstante.KonstanteItemView)this["Lager"];}
			set{this["Lager"]=value;}
		}
		public string ZusatzID
		{
			get{return this["ZusatzID"].ToString();}
			set{this["ZusatzID"]=value;}
		}
		public string Lagerplatz
		{
			get{return this["Lagerplatz"].ToString();}
			set{this["Lagerplatz"]=value;}
		}


		public Kontakt.KontaktItemView LieferantView
		{
			get{return (Kontakt.KontaktItemView)this["LieferantID"];}
			set{this["LieferantID"]=value;}
		}
		/// <summary>
		/// Unlike LieferantView, the getter reads _Row directly and returns the Guid, not the view
		/// object.
		/// </summary>
		public System.Guid LieferantID
		{
			get{return (Guid)_Row["LieferantID"];}
			set{this["LieferantID"]=value;}
		}

		public double Menge
		{
			get{return(double)this["Menge"];}
			set{this["Menge"]=value;}
		}
		public double Einkaufspreis
		{
			get{return (double)this["EK_Preis"];}
			set{this["EK_Preis"]=value;}
		}
		public double Einkaufsfaktor
		{
			get{return (double)this["EK_Faktor"];}
			set{this["EK_Faktor"]=value;}
		}
		public double Nachschlag
		{
			get{return(double)this["Nachschlag"];}
			set{this["Nachschlag"]=value;}
		}
		public double Zuschlag
		{
			get{return (double)this["Zuschlag"];}
			set{this["Zuschlag"]=value;}
		}
		public int Wareneinkaufskonto
		{
			get{return (int)this["Wareneinkaufskonto"];}
			set{this["Wareneinkaufskonto"]=value;}
		}
		public double VK_Preis
		{
			get{return (double)this["VK_Preis"];}
			set{this["VK_Preis"]=value;}
		}
		public double ES_Preis
		{
			get{return(double)this["ES_Preis"];}
			set{this["ES_Preis"]=value;}
		}
		public double Konditionenrabatt
		{
			get{return(double)this["Konditionenrabatt"];}
			set{this["Konditionenrabatt"]=value;}
		}
		public double Sonderrabatt
		{
			get{return(double)this["Sonderrabatt"];}
			set{this["Sonderrabatt"]=value;}
		}
		public int Kundenauftrag
		{
			get{return (int)this["Kundenauftrag"];}
			set{this["Kundenauftrag"]=value;}
		}
		public int Auftragsnummer
		{
			get{return (int)this["Auftragsnummer"];}
			set{this["Auftragsnummer"]=value;}
		}
		public int Belegnummer
		{
			get{return (int)this["Belegnummer"];}
			set{this["Belegnummer"]=value;}
		}
		public int DKZ
		{
			get{return (int)this["DKZ"];}
			set{this["DKZ"]=value;}
		}
		public DAL.Konstante.KonstanteItemView Auftragsart
		{
			get{return (DAL.Konstante.KonstanteItemView)this["Auftragsart"];}
			set{this["Auftragsart"]=value;}
		}
		public string ProduktionsID
		{
			get{return this["ProduktionsID"].ToString();}
			set{this["ProduktionsID"]=value;}
		}
		public System.Guid VerwaltungsID
		{
			get{return (System.Guid)this["VerwaltungsID"];}
			set{this["VerwaltungsID"]=value;}
		}

		public DAL.Konstante.KonstanteItemView Warengruppe
		{
			get{return (Konstante.KonstanteItemView)this["Warengruppe"];}
			set{this["Warengruppe"]=value;}
		}
		public DAL.Artikel.ArtikelItemView Artikel
		{
			get{return (Artikel.ArtikelItemView)this["ArtikelID"];}
			set{this["ArtikelID"]=value;}
		}
		public string ArtikelBezeichnung
		{
			get{return (string)this["ArtikelBezeichnung"];}
			set{this["ArtikelBezeichnung"]=value;}
		}
		public string Teilenummer
		{
			get{return (string)this["Teilenummer"];}
			set{this["Teilenummer"]=value;}
		}
		public string Währungskurs
		{
			get{return (string)this["Währungskurs"];}
			set{this["Währungskurs"]=value;}
		}
		public DAL.Konstante.KonstanteItemView VerrechnungsmengeEinheit
		{
			get{return (Konstante.KonstanteItemView)this["VerrechnungsmengeEinheit"];}
			set{this["VerrechnungsmengeEinheit"]=value;}
		}
		public double Verrechnungsmenge
		{
			get{return (double)this["Verrechnungsmenge"];}
			set{this["Verrechnungsmenge"]=value;}
		}
		#endregion

		/// <summary>
		///		Übernimmt die Felder Artikel / Warengruppe / Bezeichnung / Teilenummer / EK_Preis / VerrechnungsmengeEinheit / Verrechnungsmenge aus Artikel
		/// </summary>
		public void SetArtikel(DAL.Artikel.Artikel a)
		{
			// Copies the article's stock location, group, texts and packaging unit. The purchase
			// price starts as the unit cost times the packaging quantity, e.g. 2.50 × 10 = 25.00
			// per pack.
			DAL.Artikel.ArtikelItem ai=(DAL.Artikel.ArtikelItem)a;
			this.Artikel=new DAL.Artikel.ArtikelItemView(ai);
			this.Lager=ai.Lager;
			this.Lagerplatz=ai.Lagerplatz;
			this.Warengruppe=ai.Warengruppe;
			this.ArtikelBezeichnung=ai.Bezeichnung;
			this.Teilenummer=ai.Teilenummer;
			this.VerrechnungsmengeEinheit=ai.VerpackungsmengeEinheit;
			this.Verrechnungsmenge=ai.Verpackungsmenge;
			this.Einkaufspreis=ai.Einstandspreis*this.Verrechnungsmenge;

			// The account view is always rebuilt from the new article, but the account number is
			// only chosen if SetLieferant has already supplied a group.
			_WareneinganteskontoView=new Konstante.WareneingangskontoView(ai.Wareneinkaufskonto);
			if(_Wareneinkaufskontogruppe!=null)
				this.Wareneinkaufskonto=_WareneinganteskontoView[_Wareneinkaufskontogruppe];


			Artikel.EinkaufspreisItem eip=null;
			Artikel.EinkaufspreisItem eiap=null;
			// Scans all purchase prices; because later matches overwrite earlier ones, the last
			// entry for the current supplier and the last entry with no address are kept.
			foreach(Artikel.EinkaufspreisItem aei in a.Einkaufspreise)
			{
				if(aei.Lieferant==this.LieferantView)
					eip=aei;
				if(aei.Lieferant==DAL.Kontakt.KontaktItemView.KeineAdresse)
					eiap=aei;
			}

			// A supplier-specific price wins over the generic article price. If neither exists,
			// the article defaults set above remain and Einkaufsfaktor is left as it was.
			if(eip!=null)
			{//Preis laut Artikellieferent
				this.Einkaufspreis=eip.Einkaufspreis;
				this.Einkaufsfaktor=eip.Einkaufsfaktor;
				this.Verrechnungsmenge=eip.Verrechnungsmenge;
				this.VerrechnungsmengeEinheit=eip.VerrechnungsmengeEinheit;
			}
			else if(eiap!=null)
			{//Preis aus Artikel
				this.Einkaufspreis=eiap.Einkaufspreis;
				this.Einkaufsfaktor=eiap.Einkaufsfaktor;
				this.Verrechnungsmenge=eiap.Verrechnungsmenge;
				this.VerrechnungsmengeEinheit=eiap.VerrechnungsmengeEinheit;
			}
		}
		/// <summary>
		/// Sets the supplier and then, for a non-null, non-empty article, refreshes the prices with
		/// the same precedence as SetArtikel. For a null or empty article, only the supplier and
		/// account are updated.
		/// </summary>
		public void SetLieferant(DAL.Kontakt.Kontakt Lieferant, Artikel.Artikel _Artikel)
		{
			this["LieferantID"]=new Kontakt.KontaktItemView((Kontakt.KontaktItem)Lieferant);
			// The group is stored even when no account view exists yet, so a later SetArtikel can
			// resolve the account.
			_Wareneinkaufskontogruppe=Lieferant.Lieferantenzusatzdaten.Wareneingangskontogruppe;
			if(_WareneinganteskontoView!=null)
				this.Wareneinkaufskonto=_WareneinganteskontoView[_Wareneinkaufskontogruppe];

			if(_Artikel!=null)
			{
				if(_Artikel.Empty==false)
				{
					Artikel.EinkaufspreisItem eip=null;
					Artikel.EinkaufspreisItem eiap=null;
					foreach(Artikel.EinkaufspreisItem aei in _Artikel.Einkaufspreise)
					{
						if(aei.Lieferant==this.LieferantView)
							eip=aei;
						if(aei.Lieferant==DAL.Kontakt.KontaktItemView.KeineAdresse)
							eiap=aei;
					}

					if(eip!=null)
					{//Preis laut Artikellieferent
						this.Einkaufspreis=eip.Einkaufspreis;
						this.Einkaufsfaktor=eip.Einkaufsfaktor;
						this.Verrechnungsmenge=eip.Verrechnungsmenge;
						this.VerrechnungsmengeEinheit=eip.VerrechnungsmengeEinheit;
					}
					else if(eiap!=null)
					{//Preis aus Artikel
						this.Einkaufspreis=eiap.Einkaufspreis;
						this.Einkaufsfaktor=eiap.Einkaufsfaktor;
						this.Verrechnungsmenge=eiap.Verrechnungsmenge;
						this.VerrechnungsmengeEinheit=eiap.VerrechnungsmengeEinheit;
					}
					else
					{//Preis aus Artikeldefaults
						// Unlike SetArtikel, this fallback also takes the article's EK_Faktor, so
						// the factor is reset to the article default.
						Artikel.ArtikelItem ai=(Artikel.ArtikelItem)_Artikel;
						this.VerrechnungsmengeEinheit=ai.VerpackungsmengeEinheit;
						this.Verrechnungsmenge=ai.Verpackungsmenge;
						this.Einkaufspreis=ai.Einstandspreis*this.Verrechnungsmenge;
						this.Einkaufsfaktor=ai.EK_Faktor;
					}
				}
			}
		}

		#region Derived Fields
		/// <summary>
		/// Delegates to the static Einstandspreis with the row's current values, so the result
		/// always reflects the latest edits.
		/// </summary>
		public double Einstandpreis
		{
			get
			{
				return Einstandspreis(this.StandardWährung, this.Währungskurs, this.Einkaufspreis, this.Einkaufsfaktor, this.Nachschlag, this.Zuschlag, this.Menge, this.Verrechnungsmenge);
			}
		}
		public string EinstandpreisWährung
		{
			get
			{
				// A new row has Menge 0 and Zuschlag 0, and 0/0 in the surcharge step gives NaN;
				// the display shows that as 0.00.
				double preis=Einstandpreis;
				if(double.IsNaN(preis))
					preis=0;
				return preis.ToString("#0.00")+" "+this.StandardWährung.Bezeichnung;
			}
		}
		#endregion

		#region Static			
		/// <summary>
		/// Landed cost per unit in the standard currency, rounded to 2 places. For example,
		/// EK_Preis 40 for Verrechnungsmenge 10 gives 4.00 (if the exchange leaves it unchanged);
		/// factor 1 keeps 4.00; Nachschlag 10 gives 3.60; Zuschlag 5 over Menge 100 × 1 adds 0.05,
		/// giving 3.65.
		/// </summary>
		internal static double Einstandspreis(DAL.Konstante.KonstanteItemView StandardWährung, string Währungskurs, double EK_Preis, double EK_Faktor, double Nachschlag, double Zuschlag, double Menge, double _Verrechnungsmenge)
		{
			// The price is divided by Verrechnungsmenge first, so the conversion works on the
			// price of one unit.
			double erg=(new Konstante.WährungsView(Währungskurs)).Umrechnen(EK_Preis/_Verrechnungsmenge,StandardWährung.Bezeichnung);
			//In "neutraler" Währung
			erg=erg*EK_Faktor;
			// Nachschlag is a percentage taken off, e.g. 10 multiplies by 90/100.
			erg=erg*(100-Nachschlag)/100;
			// Zuschlag is a total amount spread over all units, Menge × Verrechnungsmenge; a zero
			// quantity makes this term infinite or NaN.
			erg=erg+Zuschlag/(Menge*_Verrechnungsmenge);
			return DAL.Auftrag.Betrag.Round(erg, 2);
		}
		#endregion
	}
	/// <summary>
	/// Read-only snapshot for lists. The item constructor keeps the item in LgItem, while the row
	/// constructor sets LgItem to null and reads every value from the columns.
	/// </summary>
	public class LagerbewegungItemView : DALItemView
	{
		public readonly string Artikelnummer;
		public readonly string ArtikelBezeichnung;
		public readonly double Menge;
		public readonly double EK_Preis;
		public readonly double EK_Faktor;
		public readonly double Einstandspreis;
		public readonly double Konditionenrabatt;
		public readonly double Sonderrabatt;
		public readonly double Zuschlag;
		public readonly double Nachschlag;
		public readonly System.Int32 Auftragsnummer;
		public readonly System.DateTime Datum;
		public readonly string Satzart;
		public readonly string Währungskurs;
		public readonly string Auftragsart;
		public readonly int Belegnummer;
		public readonly string ProdutionsID;
		public readonly Guid VerwaltungsID;
		public readonly LagerbewegungItem LgItem;
		public readonly string Matchcode;
		public readonly string Adressnummer;
		public readonly double Verkaufspreis;

		public LagerbewegungItemView(LagerbewegungItem obj)
			:base(obj.ID)
		{
			this.LgItem=obj;
			this.Artikelnummer=obj.Artikel.ArtikelnummerView;
			this.ArtikelBezeichnung=obj.ArtikelBezeichnung;
			this.Menge=obj.Menge;
			this.EK_Preis=obj.Einkaufspreis;
			this.EK_Faktor=obj.Einkaufsfaktor;
			// Computed from the item's current values rather than taken from its stored ES_Preis
			// column.
			this.Einstandspreis=obj.Einstandpreis;
			this.Konditionenrabatt=obj.Konditionenrabatt;
			this.Sonderrabatt=obj.Sonderrabatt;
			this.Zuschlag=obj.Zuschlag;
			this.Nachschlag=obj.Nachschlag;
			this.Auftragsnummer=obj.Auftragsnummer;
			this.Datum=obj.Datum;
			this.Satzart=obj.Satzart.Bezeichnung;
			this.Währungskurs=obj.Währungskurs;
			this.Auftragsart=obj.Auftragsart.Bezeichnung;
			this.Belegnummer=obj.Belegnummer;
			this.ProdutionsID=obj.ProduktionsID;
			this.VerwaltungsID=obj.VerwaltungsID;
			this.Verkaufspreis=obj.VK_Preis;
			// A live item has no customer columns, so these two fields are always empty on this
			// path.
			this.Matchcode="";
			this.Adressnummer="";
		}

		/// <summary>
		/// Every column read here without a check must exist and be non-null, or the casts fail.
		/// Only Matchcode and Adressnummer are optional.
		/// </summary>
		public LagerbewegungItemView(System.Data.DataRow drLagerbewegung)
			:base(drLagerbewegung)
		{
			this.LgItem=null;
			// The stored article number is converted to its display form.
			this.Artikelnummer=Artikel.ArtikelnummerConverter.ToView((string)drLagerbewegung["Artikelnummer"]);
			this.ArtikelBezeichnung=(string)drLagerbewegung["ArtikelBezeichnung"];
			this.Menge=(double)drLagerbewegung["Menge"];
			this.EK_Preis=(double)drLagerbewegung["EK_Preis"];
			this.EK_Faktor=(double)drLagerbewegung["EK_Faktor"];
			this.Verkaufspreis=(double)drLagerbewegung["VK_Preis"];
			// Unlike the item constructor, the landed cost comes from the stored ES_Preis column
			// and is not recomputed.
			this.Einstandspreis=(double)drLagerbewegung["ES_Preis"];
			this.Nachschlag=(double)drLagerbewegung["Nachschlag"];
			this.Konditionenrabatt=(double)drLagerbewegung["Konditionenrabatt"];
			this.Sonderrabatt=(double)drLagerbewegung["Sonderrabatt"];
			this.Zuschlag=(double)drLagerbewegung["Zuschlag"];
			this.Auftragsnummer=(int)drLagerbewegung["Auftragsnummer"];
			this.Datum=(DateTime)drLagerbewegung["Datum"];
			this.Satzart=(string)drLagerbewegung["Satzart"];
			this.Währungskurs=(string)drLagerbewegung["Währungskurs"];
			this.Auftragsart=(string)drLagerbewegung["Auftragsart"];
			this.Belegnummer=(int)drLagerbewegung["Belegnummer"];
			this.ProdutionsID=(string)drLagerbewegung["ProduktionsID"];
			this.VerwaltungsID=(Guid)drLagerbewegung["VerwaltungsID"];
			
			// The column may be absent from the query, or present but DBNull; both cases give an
			// empty string.
			if(drLagerbewegung.Table.Columns.IndexOf ("Matchcode") != -1)
			{
				if (drLagerbewegung["Matchcode"]!= System.DBNull.Value)
				{
					this.Matchcode = (string) drLagerbewegung["Matchcode"];
				}
				else
				{
					this.Matchcode = "";
				}
			}
			else
			{
				this.Matchcode = "";
			}
			if(drLagerbewegung.Table.Columns.IndexOf ("Adressnummer") != -1)
			{
				if (drLagerbewegung["Adressnummer"]!= System.DBNull.Value)
				{
					// An address number of 0 means no address and is shown as empty, e.g. 0 gives
					// "", while 50001 gives "50001".
					this.Adressnummer = System.Convert.ToString((int) drLagerbewegung["Adressnummer"]);
					if (this.Adressnummer == "0") {this.Adressnummer = "";}
				}
				else
				{
					this.Adressnummer = "";
				}
			}
			else
			{
				this.Adressnummer = "";
			}
		}
	}
		/// <summary>
		/// List of all stock movement views; the reader over the given adapter creates one
		/// LagerbewegungItemView per row.
		/// </summary>
		public class LagerbewegungViewList : DALItemViewList
		{
				public LagerbewegungViewList(LagerbewegungViewDataAdapter da):base(new DALItemViewReader(da), typeof(LagerbewegungItemView))
				{
						this.Description="Lagerbewegungen - Alle Einträge";
				}
		}
}
