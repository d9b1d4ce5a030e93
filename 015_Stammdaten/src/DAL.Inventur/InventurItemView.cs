/*
 * Holds one Inventur row as read-only fields, filled either from a DataRow or from an open
 * IDataReader. From Bestand, Inventurbestand and InventurPreis it derives quantities and values.
 * Artikelnummer is converted from its database form to its display form on reading.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Artikel;

namespace DAL.Inventur
{
	/// <summary>
	/// Ein Inventursatz: ein Artikel an einem Lager zu einem Inventurstichtag, mit dem
	/// Buchbestand beim Abspeichern (Bestand) und der gezählten Menge (Inventurbestand).
	/// Die Werte rechnen mit dem Inventurpreis.
	/// </summary>
	public class InventurItemView : DALItemView
	{
		#region Felder
		public readonly int Lager;
		public readonly int Warengruppe;
		public readonly string Lagerplatz;
		public readonly string ProduktionsID;
		public readonly string Artikelnummer;
		public readonly string Bezeichnung;
		public readonly double Bestand;
		public readonly double Inventurbestand;
		public readonly double InventurPreis;
		public readonly double Abwertung;
		public readonly string Bemerkung;
		#endregion

		#region Konstruktoren
		public InventurItemView(DataRow dr) : base(dr)
		{
			// Each cast expects the column to hold a value of exactly that type; a DBNull or a
			// differently typed value makes the cast throw InvalidCastException.
			Lager = (int)dr["Lager"];
			Warengruppe = (int)dr["Warengruppe"];
			Lagerplatz = (string)dr["Lagerplatz"];
			ProduktionsID = (string)dr["ProduktionsID"];
			Artikelnummer = ArtikelnummerConverter.ToView((string)dr["Artikelnummer"]);
			Bezeichnung = (string)dr["Bezeichnung"];
			Bestand = (double)dr["Bestand"];
			Inventurbestand = (double)dr["Inventurbestand"];
			InventurPreis = (double)dr["InventurPreis"];
			Abwertung = (double)dr["Abwertung"];
			Bemerkung = (string)dr["Bemerkung"];
		}

		// Für Listen, die direkt aus einem Reader gelesen werden (InventurlisteSQLCommand)
		public InventurItemView(IDataReader dr) : base((Guid)dr["ID"])
		{
			Lager = (int)dr["Lager"];
			Warengruppe = (int)dr["Warengruppe"];
			Lagerplatz = (string)dr["Lagerplatz"];
			ProduktionsID = (string)dr["ProduktionsID"];
			Artikelnummer = ArtikelnummerConverter.ToView((string)dr["Artikelnummer"]);
			Bezeichnung = (string)dr["Bezeichnung"];
			Bestand = (double)dr["Bestand"];
			Inventurbestand = (double)dr["Inventurbestand"];
			InventurPreis = (double)dr["InventurPreis"];
			Abwertung = (double)dr["Abwertung"];
			Bemerkung = (string)dr["Bemerkung"];
		}
		#endregion

		#region Berechnete Werte
		/// <summary>
		/// Worked example: Bestand 10, Inventurbestand 8 and InventurPreis 2.5 give Differenzmenge
		/// -2, WertAlt 25, Inventurwert 20 and Differenzwert -5. InventurlisteSQLCommand and the
		/// final Inventur filter on the absolute value of this same difference.
		/// </summary>
		public double Differenzmenge
		{
			get { return Inventurbestand - Bestand; }
		}

		public double WertAlt
		{
			get { return Bestand * InventurPreis; }
		}

		public double Inventurwert
		{
			get { return Inventurbestand * InventurPreis; }
		}

		public double Differenzwert
		{
			get { return Inventurwert - WertAlt; }
		}

		// Abwertung in Prozent des Inventurwertes
		public double Abwertungwert
		{
			// Abwertung 10 on an Inventurwert of 20 gives an Abwertungwert of 2; a negative
			// Inventurbestand gives a negative value.
			get { return Inventurwert * Abwertung / 100; }
		}
		#endregion
	}
}
