/*
 * Supplies a list view of stock movements, joining each movement with two constant rows for record
 * kind and order kind, its article and its supplier address. The static constructor fills the
 * sort-key tables before any instance exists, and SortColumns is handed to the base adapter. Each
 * constructor then writes the SELECT text with $...$ placeholders and must pass it through
 * ReplaceTablenames afterwards so that real table names are used.
 */
using System;
using System.Collections;
using System.Data;
using DBAL;
using DBAL.SQL;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Lagerbuchhaltung.DBAL
{
	public class LagerbewegungViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList ColumnNames;
		public static readonly SortedList SortColumns;

		static LagerbewegungViewDataAdapter()
		{
			ColumnNames = new SortedList();
			SortColumns = new SortedList();
			ColumnNames.Add(LagerbewegungViewListSortColumns.Artikelnummer, "Artikelnummer");
			ColumnNames.Add(LagerbewegungViewListSortColumns.Datum, "Datum");
			// Each sort key adds the other columns as tiebreakers, so rows with equal leading
			// values keep a fixed order.
			SortColumns.Add(LagerbewegungViewListSortColumns.Artikelnummer, "Artikelnummer, Auftragsnummer, Datum");
			SortColumns.Add(LagerbewegungViewListSortColumns.Datum, "Datum, Auftragsnummer, Artikelnummer");
			SortColumns.Add(LagerbewegungViewListSortColumns.DatumDesc, "Datum desc, Auftragsnummer desc, Artikelnummer desc");
		}
		
		#region constructors
		public LagerbewegungViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen) :
			base(DbConnection, Tabellennamen.Lagerbewegungen, SortColumns)
		{
			// The joins are written as WHERE conditions, so a movement whose Satzart, Auftragsart,
			// article or supplier has no matching row is left out.
			this.da.SelectCommand.CommandText = "SELECT lb.ID, a.Artikelnummer, lb.Artikelbezeichnung, lb.Menge, lb.EK_Preis, lb.EK_Faktor, lb.VK_Preis, lb.ES_Preis, lb.Konditionenrabatt, lb.Sonderrabatt, lb.Nachschlag, lb.Zuschlag, lb.Auftragsnummer, lb.Datum, s.Bezeichnung as Satzart, aufart.Wert as Auftragsart, lb.Währungskurs, lb.ProduktionsID, lb.Belegnummer, lb.VerwaltungsID, adr.Matchcode, adr.Nummer as Adressnummer FROM $LAGERBEWEGUNGEN$ as lb, $KONSTANTEN$ as s, $KONSTANTEN$ as aufart, $ARTIKEL$ as a, $ADRESSEN$ as adr WHERE lb.Satzart = s.ID AND lb.Auftragsart = aufart.ID AND a.ID = lb.ArtikelID and lb.LieferantID = adr.id ";
			this.da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(this.da.SelectCommand.CommandText);
		}

		public LagerbewegungViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid ArtikelID) :
			base(DbConnection, Tabellennamen.Lagerbewegungen, SortColumns)
		{
			// Limits the list to one article and leaves out rows whose VerwaltungsID equals the
			// text of Guid.Empty. Satzart here comes from the constant's Wert instead of its
			// Bezeichnung.
			this.da.SelectCommand.CommandText = "SELECT lb.ID, a.Artikelnummer, lb.Artikelbezeichnung, lb.Menge, lb.EK_Preis, lb.EK_Faktor, lb.VK_Preis, lb.ES_Preis, lb.Konditionenrabatt, lb.Sonderrabatt, lb.Nachschlag, lb.Zuschlag, lb.Auftragsnummer, lb.Datum, s.Wert as Satzart, aufart.Wert as Auftragsart, lb.Währungskurs, lb.ProduktionsID, lb.Belegnummer, lb.VerwaltungsID, adr.Matchcode, adr.Nummer as Adressnummer FROM $LAGERBEWEGUNGEN$ as lb, $KONSTANTEN$ as s, $KONSTANTEN$ as aufart, $ARTIKEL$ as a, $ADRESSEN$ as adr WHERE lb.Satzart = s.ID AND lb.Auftragsart = aufart.ID AND a.ID = lb.ArtikelID and lb.LieferantID = adr.id and lb.ArtikelID = '" + ArtikelID.ToString() + "' AND lb.VerwaltungsID <> '" + Guid.Empty.ToString() + "'";
			this.da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(this.da.SelectCommand.CommandText);
		}

		#endregion
	}
}
