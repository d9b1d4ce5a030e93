/*
 * Builds the select command for the activity list. The base receives the connection, the activity
 * table and the Termin sort, and the constructor fills the base adapter's SelectCommand (da). The
 * date and status ranges are always applied. Each name bound and the user filter are added only
 * when given, each together with its parameter. Table placeholders are replaced last, once the SQL
 * text is complete.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Aktivität.DBAL
{
	/// <summary>
	/// Liest die Aktivitäten ($AKTIVITÄTEN$) mit Termin im Zeitraum, Verantwortlichem und Adresse (Zuname Vorname)
	/// in den Bereichen (null: offen) und Status (Nummer der Konstante) im Bereich. Ist der Benutzer eine Adresse
	/// (Benutzerfilter nicht Guid.Empty), nur die Aktivitäten, die er erfasst hat oder verantwortet.
	/// </summary>
	public class AktivitätViewDataAdapter : DALItemViewDataAdapter
	{
		public AktivitätViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen,
			Guid Benutzerfilter,
			DateTime DatumVon, DateTime DatumBis,
			string VerantwortlicherVon, string VerantwortlicherBis,
			string AdresseVon, string AdresseBis,
			int ProgrammschrittVon, int ProgrammschrittBis)
			: base(DbConnection, Tabellennamen.Aktivitäten, Sortierung())
		{
			// Status is the number padded to three digits followed by the name, so Nummer 7 with
			// Bezeichnung Offen gives '007 Offen'. An activity without a status gives '000 '. Both
			// date bounds are inclusive.
			string Sql = "SELECT akt.ID, akt.Termin, akt.Bemerkung, " +
				"ISNULL(CONCAT(k.Zuname, ' ', k.Vorname), '') AS Kontakt, " +
				"ISNULL(CONCAT(v.Zuname, ' ', v.Vorname), '') AS Verantwortlicher, " +
				"ISNULL(CONCAT(RIGHT(CONCAT('000', s.Nummer), 3), ' ', s.Bezeichnung), '000 ') AS Status " +
				"FROM $AKTIVITÄTEN$ AS akt " +
				"LEFT JOIN $ADRESSEN$ AS k ON akt.Kontakt = k.ID " +
				"LEFT JOIN $ADRESSEN$ AS v ON akt.Verantwortlicher = v.ID " +
				"LEFT JOIN $KONSTANTEN$ AS s ON akt.Status = s.ID " +
				"WHERE akt.Termin >= @DatumVon AND akt.Termin <= @DatumBis " +
				"AND ISNULL(s.Nummer, 0) >= @ProgrammschrittVon AND ISNULL(s.Nummer, 0) <= @ProgrammschrittBis";
			da.SelectCommand.Parameters.Add(new SqlParameter("@DatumVon", DatumVon));
			da.SelectCommand.Parameters.Add(new SqlParameter("@DatumBis", DatumBis));
			// Activities without a status count as step 0, so only a range that contains 0 keeps
			// them.
			da.SelectCommand.Parameters.Add(new SqlParameter("@ProgrammschrittVon", ProgrammschrittVon));
			da.SelectCommand.Parameters.Add(new SqlParameter("@ProgrammschrittBis", ProgrammschrittBis));
			// A null bound leaves that side open. The comparison runs on the 'Zuname Vorname'
			// text, so 'M' as the lower bound keeps 'Meier Anna' and drops 'Berg Otto'.
			if(VerantwortlicherVon != null)
			{
				Sql += " AND CONCAT(v.Zuname, ' ', v.Vorname) >= @VerantwortlicherVon";
				da.SelectCommand.Parameters.Add(new SqlParameter("@VerantwortlicherVon", VerantwortlicherVon));
			}
			if(VerantwortlicherBis != null)
			{
				Sql += " AND CONCAT(v.Zuname, ' ', v.Vorname) <= @VerantwortlicherBis";
				da.SelectCommand.Parameters.Add(new SqlParameter("@VerantwortlicherBis", VerantwortlicherBis));
			}
			if(AdresseVon != null)
			{
				Sql += " AND CONCAT(k.Zuname, ' ', k.Vorname) >= @AdresseVon";
				da.SelectCommand.Parameters.Add(new SqlParameter("@AdresseVon", AdresseVon));
			}
			if(AdresseBis != null)
			{
				Sql += " AND CONCAT(k.Zuname, ' ', k.Vorname) <= @AdresseBis";
				da.SelectCommand.Parameters.Add(new SqlParameter("@AdresseBis", AdresseBis));
			}
			// Guid.Empty means no user restriction. Otherwise the user must be the one who
			// recorded the activity or the one responsible for it.
			if(Benutzerfilter != Guid.Empty)
			{
				Sql += " AND (akt.Erfasser = @Benutzer OR akt.Verantwortlicher = @Benutzer)";
				da.SelectCommand.Parameters.Add(new SqlParameter("@Benutzer", Benutzerfilter));
			}
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(Sql);
		}

		/// <summary>
		/// Static because it is called among the base-constructor arguments, before the instance
		/// exists.
		/// </summary>
		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add(AktivitätViewListSortColumns.Termin, "Termin");
			return SortColumns;
		}
	}
}
