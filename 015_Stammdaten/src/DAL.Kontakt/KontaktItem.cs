/*
 * Read-only typed properties over one row of the address table. Each casts the value from the
 * row's indexer, with no fallback of its own, so the column types must match.
 */
using System;
using System.Data;
using DAL.Common;

namespace DAL.Kontakt
{
	/// <summary>
	/// Eine gelesene Adresse (Zeile von $ADRESSEN$).
	/// </summary>
	public class KontaktItem : DALItemRow
	{
		public KontaktItem(DataRow drKontakt) : base(drKontakt)
		{
		}

		#region Felder
		public int Kontaktnummer
		{
			// The column is named Nummer; only the property is called Kontaktnummer.
			get { return (int)this["Nummer"]; }
		}

		public string MatchCode
		{
			get { return (string)this["MatchCode"]; }
		}

		public string Art
		{
			get { return (string)this["Art"]; }
		}

		public string Titel
		{
			get { return (string)this["Titel"]; }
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

		public string Telefon
		{
			get { return (string)this["Telefon"]; }
		}

		public string Mobiltelefon
		{
			get { return (string)this["Mobiltelefon"]; }
		}

		public string Fax
		{
			get { return (string)this["Fax"]; }
		}

		public string Bemerkung
		{
			// Bemerkung and WichtigeBemerkung are read here but not in KontaktItemView, so they
			// are only available on the full row loaded by Kontakt.
			get { return (string)this["Bemerkung"]; }
		}

		// Die Bemerkung soll beim Bearbeiten eines Auftrags auffallen
		public bool WichtigeBemerkung
		{
			get { return (bool)this["WichtigeBemerkung"]; }
		}
		#endregion
	}
}
