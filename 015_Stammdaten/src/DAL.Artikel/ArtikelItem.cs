/*
 * Wraps one article row and hands its columns out as typed properties. The constructor swaps each
 * column that holds a Guid reference for the matching object from the company's master data: nine
 * come from the constants list and Text comes from the text blocks. It then calls AcceptChanges.
 * The Konstante and Textbaustein getters cast to those view types, so they rely on that swap
 * having been done. Only Verkaufspreis and Einstandspreis can be set. The two Preiscode properties
 * read the constant's Wert: a positive number becomes the quantity the price applies to, and a
 * leading F marks a fixed price.
 */
using System;
using System.Data;
using System.Globalization;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;
using DAL.Textbaustein;

namespace DAL.Artikel
{
	/// <summary>
	/// Die Daten eines Artikels (eine Zeile von $ARTIKEL$). Spalten mit der ID einer Konstante
	/// (Warengruppe, Lager, Mengeneinheiten, Umsatzsteuerschlüssel, Konten, Währung, Preiscode)
	/// geben die Konstante zurück, die Spalte Text den Textbaustein des Artikels.
	/// </summary>
	public class ArtikelItem : DALItemRow
	{
		public ArtikelItem(DataRow drArtikel, FirmenStammdaten FirmenStammdaten) : base(drArtikel)
		{
			// The constants list is fetched once and reused for all nine lookups below.
			KonstanteViewList Alle = FirmenStammdaten.Konstanten.Alle;
			// Each cast to Guid needs the column to still hold the raw ID, so these lookups can
			// only run while the column has not yet been replaced.
			this["Warengruppe"] = Alle[(Guid)this["Warengruppe"]];
			this["Lager"] = Alle[(Guid)this["Lager"]];
			this["VerpackungsmengeEinheit"] = Alle[(Guid)this["VerpackungsmengeEinheit"]];
			this["VerrechnungsmengeEinheit"] = Alle[(Guid)this["VerrechnungsmengeEinheit"]];
			this["Umsatzsteuerschlüssel"] = Alle[(Guid)this["Umsatzsteuerschlüssel"]];
			this["Erlöskonto"] = Alle[(Guid)this["Erlöskonto"]];
			this["Wareneinkaufskonto"] = Alle[(Guid)this["Wareneinkaufskonto"]];
			this["Währung"] = Alle[(Guid)this["Währung"]];
			this["Preiscode"] = Alle[(Guid)this["Preiscode"]];
			this["Text"] = FirmenStammdaten.Textbausteine[(Guid)this["Text"]];
			AcceptChanges();
		}

		#region Artikel
		public string ArtikelnummerView
		{
			// Leading zeros are dropped from the stored 20-character number, so
			// 00000000000000000123 gives 123.
			get { return ArtikelnummerConverter.ToView((string)this["Artikelnummer"]); }
		}

		public string Bezeichnung
		{
			get { return (string)this["Bezeichnung"]; }
		}

		public string Teilenummer
		{
			get { return (string)this["Teilenummer"]; }
		}

		public string ArtikelCode
		{
			get { return (string)this["Artikelcode"]; }
		}

		public KonstanteItemView Warengruppe
		{
			get { return (KonstanteItemView)this["Warengruppe"]; }
		}

		public TextbausteinItemView Text
		{
			get { return (TextbausteinItemView)this["Text"]; }
		}
		#endregion

		#region Lager
		public KonstanteItemView Lager
		{
			get { return (KonstanteItemView)this["Lager"]; }
		}

		public string Lagerplatz
		{
			get { return (string)this["Lagerplatz"]; }
		}

		public bool Lagerartikel
		{
			get { return (bool)this["Lagerartikel"]; }
		}

		public bool EinzelstückVerwaltung
		{
			// The column is spelled EinzelstueckVerwaltung, unlike the property.
			get { return (bool)this["EinzelstueckVerwaltung"]; }
		}
		#endregion

		#region Mengen
		public double Verpackungsmenge
		{
			get { return (double)this["Verpackungsmenge"]; }
		}

		public KonstanteItemView VerpackungsmengeEinheit
		{
			get { return (KonstanteItemView)this["VerpackungsmengeEinheit"]; }
		}

		public double Verrechnungsmenge
		{
			get { return (double)this["Verrechnungsmenge"]; }
		}

		public KonstanteItemView VerrechnungsmengeEinheit
		{
			get { return (KonstanteItemView)this["VerrechnungsmengeEinheit"]; }
		}

		public int Nachkommastellen
		{
			get { return (int)this["Nachkommastellen"]; }
		}
		#endregion

		#region Preise
		public double Verkaufspreis
		{
			get { return (double)this["Verkaufspreis"]; }
			set { this["Verkaufspreis"] = value; }
		}

		public bool BN_Verkaufspreis
		{
			get { return (bool)this["BN_Verkaufspreis"]; }
		}

		public double Einkaufspreis
		{
			get { return (double)this["Einkaufspreis"]; }
		}

		public bool BN_Einkaufspreis
		{
			get { return (bool)this["BN_Einkaufspreis"]; }
		}

		public double EK_Faktor
		{
			get { return (double)this["EK_Faktor"]; }
		}

		public double Einstandspreis
		{
			get { return (double)this["Einstandspreis"]; }
			set { this["Einstandspreis"] = value; }
		}

		public KonstanteItemView Währung
		{
			get { return (KonstanteItemView)this["Währung"]; }
		}

		public bool Rabatt
		{
			get { return (bool)this["Rabatt"]; }
		}

		public double Biersteuer
		{
			get { return (double)this["Biersteuer"]; }
		}

		public KonstanteItemView Preiscode
		{
			get { return (KonstanteItemView)this["Preiscode"]; }
		}

		// Der Wert des Preiscodes: eine Zahl ist die Menge, für die der Preis gilt (z.B. 100),
		// "F..." ein Fixpreis; ohne Wert gilt der Preis je 1
		public double PreiscodeVerrechnungsmenge
		{
			get
			{
				double Menge;
				// The value is parsed with the invariant culture, so 100 gives 100 while 1,5
				// fails. A failed parse, an empty value, an F value, zero or a negative number all
				// give 1.0.
				if(!double.TryParse(Preiscode.Wert.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out Menge) || Menge <= 0)
					return 1.0;
				return Menge;
			}
		}

		public bool PreiscodeFixpreis
		{
			// Case and surrounding spaces are ignored, so a Wert of " f10" counts as a fixed
			// price.
			get { return Preiscode.Wert.Trim().ToUpper().StartsWith("F"); }
		}
		#endregion

		#region Konten
		public KonstanteItemView Umsatzsteuerschlüssel
		{
			get { return (KonstanteItemView)this["Umsatzsteuerschlüssel"]; }
		}

		public KonstanteItemView Erlöskonto
		{
			get { return (KonstanteItemView)this["Erlöskonto"]; }
		}

		public KonstanteItemView Wareneinkaufskonto
		{
			get { return (KonstanteItemView)this["Wareneinkaufskonto"]; }
		}
		#endregion
	}
}
