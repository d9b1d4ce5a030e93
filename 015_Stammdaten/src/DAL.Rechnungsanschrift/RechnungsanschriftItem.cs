/*
 * Holds one row of invoice-address data, with the AnschriftID cell replaced by the KontaktItemView
 * of its address. The other properties read the row's columns as strings.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Kontakt;

namespace DAL.Rechnungsanschrift
{
	/// <summary>
	/// Eine gelesene Rechnungsanschrift (Zeile von $RECHNUNGSANSCHRIFTEN$) mit ihrer Adresse (Anschrift).
	/// </summary>
	public class RechnungsanschriftItem : DALItemRow
	{
		public RechnungsanschriftItem(DataRow drRechnungsanschrift, KontaktItemView Anschrift)
			: base(drRechnungsanschrift)
		{
			// After this assignment the AnschriftID cell holds the KontaktItemView object instead
			// of a Guid, and the Anschrift getter casts it back to that type. AcceptChanges is
			// called right after the replacement, before any getter is used.
			this["AnschriftID"] = Anschrift;
			AcceptChanges();
		}

		#region Felder
		// Die Adresse, zu der die Rechnungsanschrift gehört
		public KontaktItemView Anschrift
		{
			get { return (KontaktItemView)this["AnschriftID"]; }
		}

		public string Anrede
		{
			get { return (string)this["Anrede"]; }
		}

		public string Zuname
		{
			get { return (string)this["Zuname"]; }
		}

		public string Vorname
		{
			get { return (string)this["Vorname"]; }
		}

		public string Name2
		{
			get { return (string)this["Name2"]; }
		}

		public string Name3
		{
			get { return (string)this["Name3"]; }
		}

		public string Strasse
		{
			get { return (string)this["Strasse"]; }
		}

		public string Land
		{
			get { return (string)this["Land"]; }
		}

		public string PLZ
		{
			get { return (string)this["PLZ"]; }
		}

		public string Ort
		{
			get { return (string)this["Ort"]; }
		}

		public string UID_Nr
		{
			get { return (string)this["UID_Nr"]; }
		}
		#endregion
	}
}
