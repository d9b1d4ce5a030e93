using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Abspeichern des Artikelbestandes: legt für die Artikel in den Grenzen je Lagermenge
	/// (Lager und Produktions-ID) einen Inventursatz zum Inventurstichtag an, mit dem Lagerbestand
	/// als Bestand und als vorläufiger Inventurmenge und dem Einstandspreis als Inventurpreis.
	/// Artikel ohne Lagermenge (nie bewegt) kommen mit Bestand 0 an ihrem Lager dazu, außer nur
	/// bewegte Artikel sind gewählt.
	/// </summary>
	public class ArtikelbestandCommand : SqlCommand
	{
		private readonly Tabellennamen Tabellennamen;

		public ArtikelbestandCommand(IDbConnection DBConnection, Tabellennamen Tabellennamen)
		{
			Connection = DBConnection;
			this.Tabellennamen = Tabellennamen;
		}

		/// <summary>
		/// Gibt 0, wenn abgespeichert wurde, sonst die Anzahl der Inventursätze, die es in den
		/// Grenzen schon gibt (dann wird nichts abgespeichert).
		/// </summary>
		public int Save(string ArtikelnummerVon, string ArtikelnummerBis, DateTime Inventurstichtag,
			int LagerVon, int LagerBis, string LagerplatzVon, string LagerplatzBis,
			int WarengruppeVon, int WarengruppeBis, bool NurBewegteArtikel)
		{
			InventurViewDataAdapter.SetupParameters(this, LagerVon, LagerBis, WarengruppeVon, WarengruppeBis,
				LagerplatzVon, LagerplatzBis, ArtikelnummerVon, ArtikelnummerBis);

			// Gibt es in den Grenzen schon Inventursätze?
			CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT COUNT(*) FROM $INVENTUR$ WHERE" + InventurViewDataAdapter.GrenzenText);
			int Vorhanden = Convert.ToInt32(ExecuteScalar());
			if(Vorhanden != 0)
				return Vorhanden;

			CommandText = Tabellennamen.ReplaceTablenames(
				"INSERT INTO $INVENTUR$" +
				" ([ID], [ArtikelID], [LagerID], [Warengruppe], [Artikelnummer], [MatchCode], [Teilenummer], [Bezeichnung], [Lagerplatz], [Stichtag], [Datum], [Bestand]," +
				" [Einstandspreis], [Inventurbestand], [InventurPreis], [Abwertung], [Bemerkung], [ProduktionsID])" +
				" SELECT NEWID(), a.ID, l.ID, wg.Nummer, a.Artikelnummer, ISNULL(a.Matchcode, ''), ISNULL(a.Teilenummer, ''), LEFT(ISNULL(a.Bezeichnung, ''), 1000), ISNULL(a.Lagerplatz, ''), @Stichtag, GETDATE(), ISNULL(lm.Bestand, 0)," +
				" ISNULL(a.Einstandspreis, 0), ISNULL(lm.Bestand, 0), ISNULL(a.Einstandspreis, 0), 0, '', ISNULL(lm.ProduktionsID, '')" +
				" FROM $ARTIKEL$ a" +
				" JOIN $KONSTANTEN$ wg ON a.Warengruppe = wg.ID" +
				" LEFT JOIN $LAGERMENGEN$ lm ON lm.ArtikelID = a.ID" +
				" JOIN $KONSTANTEN$ l ON l.ID = ISNULL(lm.LagerID, a.Lager)" +
				" WHERE l.Nummer >= @LagerVon AND l.Nummer <= @LagerBis" +
				" AND wg.Nummer >= @WarengruppeVon AND wg.Nummer <= @WarengruppeBis" +
				" AND ISNULL(a.Lagerplatz, '') >= @LagerplatzVon AND ISNULL(a.Lagerplatz, '') <= @LagerplatzBis" +
				" AND a.Artikelnummer >= @ArtikelnummerVon AND a.Artikelnummer <= @ArtikelnummerBis" +
				(NurBewegteArtikel ? " AND lm.ID IS NOT NULL" : ""));
			Parameters.Add(new SqlParameter("@Stichtag", Inventurstichtag.Date));
			ExecuteNonQuery();
			return 0;
		}
	}
}
