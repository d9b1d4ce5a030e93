/*
 * Configures the base adapter to read every invoice line of one customer, with its order-type
 * label, sorted by type, date, invoice number and position.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Kontakt.DBAL
{
	/// <summary>
	/// Liest die Rechnungspositionen eines Kunden ($KUNDENINFO$) mit der Bezeichnung ihrer Auftragsart.
	/// </summary>
	public class KundeninfoViewDataAdapter : DALItemViewDataAdapter
	{
		public KundeninfoViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid KundenID)
			: base(DbConnection, Tabellennamen.Kundeninfo, Sortierung())
		{
			// The LEFT JOIN keeps lines whose order type has no constant, and ISNULL turns their
			// label into '', so KundeninfoItemView can cast Art to string.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT ki.ID, ki.Rechnungsnummer, ki.Rechnungsdatum, ki.Positionsnummer, ISNULL(aa.Bezeichnung, '') AS Art, " +
				"ki.Artikelnummer, ki.Bezeichnung, ki.Menge, ki.Positionswert " +
				"FROM $KUNDENINFO$ AS ki LEFT JOIN $KONSTANTEN$ AS aa ON ki.Auftragsart = aa.ID " +
				"WHERE ki.KundenID = @KundenID");
			// The customer id is passed as a parameter, not written into the SQL text.
			da.SelectCommand.Parameters.Add(new SqlParameter("@KundenID", KundenID));
		}

		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			// This is the only sort order, keyed by the single value of
			// KundeninfoViewListSortColumns.
			SortColumns.Add(KundeninfoViewListSortColumns.Art, "Art, Rechnungsdatum, Rechnungsnummer, Positionsnummer");
			return SortColumns;
		}
	}
}
