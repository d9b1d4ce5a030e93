/*
 * Wraps the DataRow of an Inventur row and exposes its editable columns as typed properties. The
 * setters write into the row, from which InventurDataAdapter's UpdateCommand takes Lagerplatz,
 * InventurPreis, Inventurbestand, Abwertung, Bemerkung and ProduktionsID.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Artikel;

namespace DAL.Inventur
{
	/// <summary>
	/// Die Spalten eines Inventursatzes, die bei der Erfassung bearbeitet werden.
	/// </summary>
	public class InventurItem : DALItemRow
	{
		#region Konstruktoren
		public InventurItem(DataRow drInventur, ArtikelItemView Artikel) : base(drInventur)
		{
			// The ArtikelID cell receives the ArtikelItemView looked up by Inventur.Refresh, and
			// the Artikel property casts it back; AcceptChanges follows that swap.
			base["ArtikelID"] = Artikel;
			AcceptChanges();
		}
		#endregion

		#region Eigenschaften
		public ArtikelItemView Artikel
		{
			get { return (ArtikelItemView)base["ArtikelID"]; }
		}

		// Nummer des Lagers (Konstante)
		public int Lager
		{
			// Read-only, because the Lager number comes from the joined table and is not part of
			// the update.
			get { return (int)base["Lager"]; }
		}

		public string Lagerplatz
		{
			get { return (string)base["Lagerplatz"]; }
			set { base["Lagerplatz"] = value; }
		}

		public double InventurPreis
		{
			get { return (double)base["InventurPreis"]; }
			set { base["InventurPreis"] = value; }
		}

		public double Inventurbestand
		{
			get { return (double)base["Inventurbestand"]; }
			set { base["Inventurbestand"] = value; }
		}

		// Abwertung in Prozent
		public double Abwertung
		{
			get { return (double)base["Abwertung"]; }
			set { base["Abwertung"] = value; }
		}

		public string Bemerkung
		{
			get { return (string)base["Bemerkung"]; }
			set { base["Bemerkung"] = value; }
		}

		public string ProduktionsID
		{
			get { return (string)base["ProduktionsID"]; }
			set { base["ProduktionsID"] = value; }
		}
		#endregion
	}
}
