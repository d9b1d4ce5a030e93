/*
 * Turns order line items into display rows and sorts line items. PositionszeileItemView copies a
 * PositionszeileItem's values once, in its constructor. It then exposes quantity, price and line
 * value as formatted strings through MLReport. MaterialerfassungPositionszeileComparer orders
 * views, items or a mix of both by group number, then text, then date. PositionszeileComparer
 * orders items by article number view, then by delivered quantity.
 */
using System;
using System.Collections;
using System.Xml.XPath;
using System.Xml.Schema;

using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Reports;
using DAL.Stammdaten;
using DAL.Auftrag.DBAL;

using DBAL.SQL.Client;
using DBAL.SQL.Common;

using Symetix.Common.DirMan;


namespace DAL.Auftrag {
/// <summary>
/// Datenstruktur für die Darstellung der Zeilen in der Kopfzeilenverwaltung
/// </summary>
	public class PositionszeileItemView {
		public Guid ID = Guid.Empty;
		public string	 Artikelnummer;
		public string	 Positionsnummer,
										 Text;
		public string	 Mengeneinheit;
		public double	 _Positionswert,
										 _Bestellmenge,
										 _Preis;
		/// <summary>
		/// Decimal places passed to MengenString when formatting the order quantity; copied from
		/// the item in the constructor.
		/// </summary>
		private int		 Nachkommastellen=0;
		public DateTime	 Datum;
		public int 	     Warengruppe;
		public double	 Konditionenrabatt;
		public double	 Sonderrabatt;
		/// <summary>
		/// Kept so the Preis and Positionswert getters can show nothing for pure text lines.
		/// </summary>
		private PositionszeilenTyp Typ;


		public string Bestellmenge {
			get { return MLReport.MengenString( _Bestellmenge, Nachkommastellen ); }
		}

		public string Positionswert {
			// For Textposition rows both Positionswert and Preis return an empty string, so a
			// text-only line shows no amounts.
			get { return Typ == PositionszeilenTyp.Textposition ? "" : MLReport.BetragString( _Positionswert ); }
		}

		public string Preis {
			get { return Typ == PositionszeilenTyp.Textposition ? "" : MLReport.BetragString( _Preis ); }
		}
		
		// Konstruktor
		public PositionszeileItemView( PositionszeileItem pzi ) {
			ID = pzi.ID;
			Positionsnummer	   = pzi.Positionsnummer.ToString();
			Text					   = pzi.Text;
			_Preis					 = pzi.Preis;
			_Bestellmenge		   = pzi.Bestellmenge;
			Datum				     = pzi.Datum;
			Warengruppe		     = pzi.Warengruppe.Nummer;
			Nachkommastellen	 = pzi.Nachkommastellen;
			Sonderrabatt		   = pzi.Sonderrabatt;
			Konditionenrabatt	 = pzi.Konditionenrabatt;
			Typ                  = pzi.Typ;
			// Only article and text block lines fill Artikelnummer, Mengeneinheit and
			// _Positionswert, the line value being computed on the order quantity basis; any other
			// type, Textposition included, leaves them null and 0.
			switch ( pzi.Typ ) {
				case PositionszeilenTyp.Artikelposition:
					Artikelnummer			 = pzi.Artikel.ArtikelnummerView;
					Mengeneinheit			 = pzi.VerrechnungsmengeEinheit.Bezeichnung;
					_Positionswert		 = pzi.Positionswert( Berechnungsgrundlage.Bestellmenge );
					break;
				case PositionszeilenTyp.Textbausteinposition:
					Artikelnummer			 = pzi.Textbaustein.Kennung;
					Mengeneinheit			 = pzi.VerrechnungsmengeEinheit.Bezeichnung;
					_Positionswert		 = pzi.Positionswert( Berechnungsgrundlage.Bestellmenge );
					break;
			}
		}
	}


	//------------------------------------------------------------------------------------------------------------
	// Comparer zum Sortieren nach Warengruppe
	public class MaterialerfassungPositionszeileComparer : IComparer {
		public MaterialerfassungPositionszeileComparer() {}

		/// <summary>
		/// Vergleicht zwei PositionszeilenItems oder PositionszeilenItemViews nach Warengruppe, Text und Datum.
		/// </summary>
		public int Compare( object x, object y ) {
			// Each argument must be a PositionszeileItemView or a PositionszeileItem; the as casts
			// let both kinds be mixed in one list, while any other object leaves both casts null
			// and the member access below throws.
			PositionszeileItemView pzv1 = x as PositionszeileItemView;
			PositionszeileItemView pzv2 = y as PositionszeileItemView;
			PositionszeileItem     pz1  = x as PositionszeileItem;
			PositionszeileItem	   pz2	= y as PositionszeileItem;
			int wgNr1 = pzv1 != null ? pzv1.Warengruppe : pz1.Warengruppe.Nummer;
			int wgNr2 = pzv2 != null ? pzv2.Warengruppe : pz2.Warengruppe.Nummer;
			// wenn Parameter x und y unterschiedlichen Warengruppen haben
			if ( wgNr1 != wgNr2 ) {
				// E.g. groups 3 and 5 give -1, so the lower group number sorts first.
				return wgNr1 < wgNr2 ? -1 : 1;
			} else {
				// gleiche Waregruppe; Case-Sensitiver Vergleich nach Text
				string txt1 = pzv1 != null ? pzv1.Text : pz1.Text;
				string txt2 = pzv2 != null ? pzv2.Text : pz2.Text;
				if ( txt1 != txt2 ) {
					return txt1.CompareTo( txt2 );
				} else {
					// Beim Positionsvergleich IMMER nach dem Datum sortieren
					// (mit zunehmendem Datum -> gleiche Texte werden nebeneinander dargestellt
					DateTime d1 = pzv1 != null ? pzv1.Datum : pz1.Datum;
					DateTime d2 = pzv2 != null ? pzv2.Datum : pz2.Datum;
					// With equal group and text the earlier date comes first, so repeated texts
					// sit next to each other in date order.
					return DateTime.Compare( d1, d2 );
				}
			}
		}
	}

	public class PositionszeileComparer : IComparer {
		public PositionszeileComparer() {}
		public int Compare( object x, object y ) {
			PositionszeileItem pz1 = x as PositionszeileItem;
			PositionszeileItem pz2 = y as PositionszeileItem;
			// Every item compared needs an Artikel; ties on the article number view are broken by
			// ascending Liefermenge.
			int result = pz1.Artikel.ArtikelnummerView.CompareTo( pz2.Artikel.ArtikelnummerView );
			if ( result != 0 )
				return result;
			else {
				result = pz1.Liefermenge.CompareTo( pz2.Liefermenge );
				return result;
			}
		}
	}
}
