/*
 * Loads one address together with its customer data, supplier data and contact persons in a single
 * batch of four SELECT statements. Fetch puts a condition on alias a into every statement, fills
 * four named tables, and then builds the optional extra-data items and the contact list. Finally
 * it attaches the address row as the current KontaktItem. Clear runs first on every fetch, so the
 * object never mixes data from two addresses.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Kontakt
{
	/// <summary>
	/// Eine Adresse der Firma, gelesen mit ihren Kunden- und Lieferantendaten und ihren Ansprechpartnern.
	/// </summary>
	public class Kontakt : DALItem
	{
		// Die Adresse (alias a), ihre Kundendaten, Lieferantendaten und Ansprechpartner; $BEDINGUNG$ wählt a
		private const string Abfrage =
			"SELECT a.* FROM $ADRESSEN$ AS a WHERE $BEDINGUNG$; " +
			"SELECT kd.* FROM $KUNDENZUSATZDATEN$ AS kd, $ADRESSEN$ AS a WHERE kd.KundenID = a.ID AND $BEDINGUNG$; " +
			"SELECT ld.* FROM $LIEFERANTENZUSATZDATEN$ AS ld, $ADRESSEN$ AS a WHERE ld.LieferantenID = a.ID AND $BEDINGUNG$; " +
			"SELECT ap.* FROM $ADRESSEN$ AS ap, $ANSPRECHPARTNER$ AS l, $ADRESSEN$ AS a " +
			"WHERE l.AnsprechpartnerID = ap.ID AND l.AdressID = a.ID AND $BEDINGUNG$ ORDER BY ap.Nummer";

		/// <summary>
		/// Supplies the table names and the constants and address list that the extra-data items
		/// resolve their ids against.
		/// </summary>
		private readonly FirmenStammdaten _FirmenStammdaten;
		private KundenzusatzdatenItem _Kundenzusatzdaten = null;
		private LieferantenzusatzdatenItem _Lieferantenzusatzdaten = null;
		/// <summary>
		/// Never null. Clear swaps in a new list, so a reference taken before a refresh keeps the
		/// old contacts.
		/// </summary>
		private ArrayList _AnsprechKontakte = new ArrayList();

		public Kontakt(FirmenStammdaten FirmenStammdaten)
			: base(new DataAdapterBase(FirmenStammdaten.Database.ServerConnection))
		{
			_FirmenStammdaten = FirmenStammdaten;
			// The result sets arrive as Table, Table1, Table2 and Table3 in the order of the
			// SELECTs in Abfrage, so reordering the query would swap the tables.
			da.TableMappings.Add("Table", "Kontakt");
			da.TableMappings.Add("Table1", "Kundenzusatzdaten");
			da.TableMappings.Add("Table2", "Lieferantenzusatzdaten");
			da.TableMappings.Add("Table3", "Ansprechpartner");
		}

		#region Lesen
		public void Refresh(Guid ID)
		{
			Fetch("a.ID = @ID", "@ID", ID);
		}

		// Die Adresse mit der Nummer; next: die mit der Nummer oder die nächste danach, prev: davor
		public void Refresh(int Nummer, FetchDirection FetchDir)
		{
			// Exact match is also used for any other FetchDirection. With numbers 10 and 12,
			// asking for 11 loads 12 with next, 10 with prev and nothing exactly.
			string Bedingung = "a.Nummer = @Nummer";
			if(FetchDir == FetchDirection.next)
				Bedingung = "a.Nummer = (SELECT MIN(Nummer) FROM $ADRESSEN$ WHERE Nummer >= @Nummer)";
			else if(FetchDir == FetchDirection.prev)
				Bedingung = "a.Nummer = (SELECT MAX(Nummer) FROM $ADRESSEN$ WHERE Nummer <= @Nummer)";
			Fetch(Bedingung, "@Nummer", Nummer);
		}

		private void Fetch(string Bedingung, string Parameter, object Wert)
		{
			Clear();
			// The condition replaces $BEDINGUNG$ in all four statements, so the one parameter
			// serves the whole batch.
			da.SelectCommand.CommandText = _FirmenStammdaten.Tabellennamen.ReplaceTablenames(Abfrage.Replace("$BEDINGUNG$", Bedingung));
			// The command is reused for every fetch, so the parameter from the previous call must
			// go.
			da.SelectCommand.Parameters.Clear();
			da.SelectCommand.Parameters.Add(new SqlParameter(Parameter, Wert));
			// When Fill returns false, the object stays in the cleared state from the start of
			// Fetch.
			if(!Fill())
				return;

			DataTable t = ds.Tables["Kundenzusatzdaten"];
			// Only the first row is used; a missing table or no rows leaves the property null.
			if(t != null && t.Rows.Count > 0)
				_Kundenzusatzdaten = new KundenzusatzdatenItem(t.Rows[0], _FirmenStammdaten);
			t = ds.Tables["Lieferantenzusatzdaten"];
			if(t != null && t.Rows.Count > 0)
				_Lieferantenzusatzdaten = new LieferantenzusatzdatenItem(t.Rows[0], _FirmenStammdaten);
			t = ds.Tables["Ansprechpartner"];
			if(t != null)
				foreach(DataRow dr in t.Rows)
					_AnsprechKontakte.Add(new KontaktItemView(dr));

			// The attached row is what Kontaktnummer and the implicit conversion to KontaktItem
			// read.
			Attach(new KontaktItem(DefaultTable.Rows[0]));
		}

		public override void Clear()
		{
			_Kundenzusatzdaten = null;
			_Lieferantenzusatzdaten = null;
			_AnsprechKontakte = new ArrayList();
			base.Clear();
		}
		#endregion

		#region Felder
		public int Kontaktnummer
		{
			get { return ((KontaktItem)_DALItem).Kontaktnummer; }
		}

		// null, wenn die Adresse keine Kundendaten hat
		public KundenzusatzdatenItem Kundenzusatzdaten
		{
			get { return _Kundenzusatzdaten; }
		}

		// null, wenn die Adresse keine Lieferantendaten hat
		public LieferantenzusatzdatenItem Lieferantenzusatzdaten
		{
			get { return _Lieferantenzusatzdaten; }
		}

		// Die Ansprechpartner der Adresse (KontaktItemView, nach Nummer)
		public ArrayList AnsprechKontakte
		{
			get { return _AnsprechKontakte; }
		}
		#endregion

		/// <summary>
		/// Allows a Kontakt to be passed wherever a KontaktItem is expected, for example new
		/// KontaktItemView(kontakt). A null Kontakt gives null.
		/// </summary>
		public static implicit operator KontaktItem(Kontakt obj)
		{
			return obj == null ? null : (KontaktItem)obj._DALItem;
		}
	}
}
