using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Endgültige Inventur: die gezählten Mengen (Inventurbestand) der Inventursätze eines
	/// Inventurstichtages in den Grenzen, deren Differenzwert (Betrag) mindestens Differenzwert ist,
	/// werden der Lagerbestand ($LAGERMENGEN$ je Artikel, Lager und Produktions-ID).
	/// Mehrmals ausgeführt, ergibt es dasselbe.
	/// </summary>
	public class EndgültigeInventurSQLCommand : SqlCommand
	{
		private const string Auswahl =
			" Stichtag = @Stichtag AND" + InventurViewDataAdapter.GrenzenText +
			" AND ABS((Inventurbestand - Bestand) * InventurPreis) >= @Differenzwert";

		public EndgültigeInventurSQLCommand(IDbConnection DBConnection, Tabellennamen Tabellennamen,
			int LagerVon, int LagerBis, int WarengruppeVon, int WarengruppeBis,
			string LagerplatzVon, string LagerplatzBis, string ArtikelnummerVon, string ArtikelnummerBis,
			DateTime Inventurstichtag, double Differenzwert)
		{
			Connection = DBConnection;
			CommandText = Tabellennamen.ReplaceTablenames(
				// Lagermengen, die es gibt
				"UPDATE $LAGERMENGEN$ SET Bestand =" +
				" (SELECT SUM(Inventurbestand) FROM $INVENTUR$ WHERE" + Auswahl +
				" AND ArtikelID = $LAGERMENGEN$.ArtikelID AND LagerID = $LAGERMENGEN$.LagerID" +
				" AND ProduktionsID = ISNULL($LAGERMENGEN$.ProduktionsID, ''))" +
				" WHERE EXISTS (SELECT ID FROM $INVENTUR$ WHERE" + Auswahl +
				" AND ArtikelID = $LAGERMENGEN$.ArtikelID AND LagerID = $LAGERMENGEN$.LagerID" +
				" AND ProduktionsID = ISNULL($LAGERMENGEN$.ProduktionsID, ''));\n" +
				// Lagermengen, die es noch nicht gibt
				"INSERT INTO $LAGERMENGEN$ (ID, ArtikelID, LagerID, ProduktionsID, Bestand)" +
				" SELECT NEWID(), ArtikelID, LagerID, ProduktionsID, SUM(Inventurbestand) FROM $INVENTUR$ WHERE" + Auswahl +
				" AND NOT EXISTS (SELECT lm.ID FROM $LAGERMENGEN$ lm WHERE lm.ArtikelID = $INVENTUR$.ArtikelID" +
				" AND lm.LagerID = $INVENTUR$.LagerID AND ISNULL(lm.ProduktionsID, '') = $INVENTUR$.ProduktionsID)" +
				" GROUP BY ArtikelID, LagerID, ProduktionsID");

			InventurViewDataAdapter.SetupParameters(this, LagerVon, LagerBis, WarengruppeVon, WarengruppeBis,
				LagerplatzVon, LagerplatzBis, ArtikelnummerVon, ArtikelnummerBis);
			Parameters.Add(new SqlParameter("@Stichtag", Inventurstichtag.Date));
			Parameters.Add(new SqlParameter("@Differenzwert", Differenzwert));
		}
	}
}
