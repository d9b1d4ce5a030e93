/*
 * Builds the data adapter behind the restricted stock-movement report. The static constructor
 * fills two lookup tables keyed by sort option: one for display names and one for ORDER BY column
 * lists, and the second is handed to the base adapter. The instance constructor turns a
 * restrictions object into one parameterized SELECT that joins movements, three constant lookups
 * and articles. It substitutes the per-company table names into that SELECT, then binds the eleven
 * range values as parameters.
 */
using System;
using System.Collections;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Lagerbuchhaltung;
using DAL.Artikel;

namespace DAL.Statistik.Reports
{
	public class LagerbewegungRestrictedViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary>
		/// Maps each sort option to the column name shown to the user; filled once in the static
		/// constructor and never changed afterwards.
		/// </summary>
		public static readonly SortedList ColumnNames;
		/// <summary>
		/// Maps each sort option to a comma-separated ORDER BY list; passed to the base adapter by
		/// the instance constructor.
		/// </summary>
		public static readonly SortedList SortColumns;

		static LagerbewegungRestrictedViewDataAdapter()
		{
			ColumnNames = new SortedList();
			SortColumns = new SortedList();
			
			ColumnNames.Add(LagerbewegungViewListSortColumns.Artikelnummer, "Artikelnummer");			
			ColumnNames.Add(LagerbewegungViewListSortColumns.Datum, "Datum");

			SortColumns.Add(LagerbewegungViewListSortColumns.Artikelnummer, "Artikelnummer, Datum, Belegnummer");
			SortColumns.Add(LagerbewegungViewListSortColumns.Datum, "Datum, Belegnummer, Artikelnummer");
		}

		public LagerbewegungRestrictedViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen , LagerbewegungslisteRestrictions Kriterien) 
			: base(DbConnection, Tabellennamen.Lagerbewegungen, SortColumns)
		{
			string sArtVon = Kriterien.ArtikelVon;
			string sArtBis = Kriterien.ArtikelBis;
			// Article numbers are compared in their database form, so both bounds go through the
			// converter before binding.
			sArtVon = ArtikelnummerConverter.ToDBValue(sArtVon);
			// An empty upper bound becomes twenty '9' characters before conversion, so the article
			// range stays open at the top instead of matching nothing.
			if(sArtBis == "")
				sArtBis = ArtikelnummerConverter.ToDBValue(sArtBis.PadLeft(20,Convert.ToChar("9")));
			else
				sArtBis = ArtikelnummerConverter.ToDBValue(sArtBis);

			// The quantity test keeps rows whose absolute quantity exceeds @Menge: with 5,
			// quantities 7 and -7 pass, while 3 and -5 do not.
			da.SelectCommand.CommandText = @"SELECT lb.ID, a.Artikelnummer, lb.Artikelbezeichnung, lb.Menge, lb.EK_Preis, lb.EK_Faktor, lb.VK_Preis, lb.ES_Preis, " +
									@"lb.Konditionenrabatt, lb.Sonderrabatt, lb.Nachschlag, lb.Zuschlag, lb.Auftragsnummer, lb.Belegnummer, lb.Datum, s.Bezeichnung as Satzart, " +
									@"lb.Währungskurs, aart.Wert as Auftragsart, lb.ProduktionsID, lb.VerwaltungsID " +
									@"FROM $LAGERBEWEGUNGEN$ as lb, $KONSTANTEN$ as s, $KONSTANTEN$ as l, $KONSTANTEN$ as aart, $ARTIKEL$ as a " +
									@"WHERE lb.Satzart = s.ID AND lb.Lager = l.ID AND lb.Auftragsart = aart.ID AND a.ID = lb.ArtikelID AND " +
									@"lb.datum >= @DatumVon AND lb.datum <= @DatumBis AND " +
									@"(lb.Menge > @Menge OR lb.Menge < -@Menge) AND "+
									@"a.artikelnummer >= @ArtVon AND a.artikelnummer <= @ArtBis AND " +
									@"s.nummer >= @SatzArtVon AND s.nummer <= @SatzArtBis AND " +
									@"l.nummer >= @LagerVon AND l.nummer <= @LagerBis AND " +
									@"lb.lagerplatz >= @LagerPlatzVon AND lb.lagerplatz  <= @LagerPlatzBis " +
								    @"order by a.artikelnummer, lb.datum";

			// The $...$ tokens are placeholders; they must be replaced with the company's real
			// table names before the command runs.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText);

			// Clearing first leaves exactly these eleven named parameters on the command, matching
			// the placeholders in the SQL above.
			da.SelectCommand.Parameters.Clear();
			da.SelectCommand.Parameters.Add(new SqlParameter("@DatumVon" , Kriterien.DatumVon));
			da.SelectCommand.Parameters.Add(new SqlParameter("@DatumBis" , Kriterien.DatumBis));
			da.SelectCommand.Parameters.Add(new SqlParameter("@Menge" , Kriterien.Abgänge_grösser));
			da.SelectCommand.Parameters.Add(new SqlParameter("@ArtVon" , sArtVon));
			da.SelectCommand.Parameters.Add(new SqlParameter("@ArtBis" , sArtBis));
			da.SelectCommand.Parameters.Add(new SqlParameter("@SatzArtVon" , Kriterien.SatzartVon.Nummer));
			da.SelectCommand.Parameters.Add(new SqlParameter("@SatzArtBis" , Kriterien.SatzartBis.Nummer));
			da.SelectCommand.Parameters.Add(new SqlParameter("@LagerVon" , Kriterien.LagerVon.Nummer));
			da.SelectCommand.Parameters.Add(new SqlParameter("@LagerBis" , Kriterien.LagerBis.Nummer));
			da.SelectCommand.Parameters.Add(new SqlParameter("@LagerPlatzVon" , Kriterien.LagerplatzVon));
			da.SelectCommand.Parameters.Add(new SqlParameter("@LagerPlatzBis" , Kriterien.LagerplatzBis));

		}
	}
}
