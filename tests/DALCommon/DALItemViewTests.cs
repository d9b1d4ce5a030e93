/*
 * Runs a test view adapter over a freshly created table of constants and checks filling, error
 * handling and writing back, plus the sorting, filtering, lookup and uniqueness checks of
 * DALItemViewReader. KonstantenViewDataAdapter limits its query to Nummer below 1000, so of the
 * five rows inserted, the one numbered 2000 is never read and four remain: 1, 2, 3 and 5. Its
 * static SortColumns maps each enum value to the column list the reader sorts by, and Adapter
 * exposes the inner adapter so tests can change its commands.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;
using Xunit;

namespace GalleLin.Tests.DALCommon
{
	public enum KonstanteSortierung { Nummer, Bezeichnung }

	// Eine Sicht auf die Konstanten, gebaut wie die Sichten des Programms (z.B. LagerbewegungRestrictedViewDataAdapter)
	public class KonstantenViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary>
		/// Shared by every instance and filled once in the static constructor, with
		/// KonstanteSortierung values as keys.
		/// </summary>
		public static readonly SortedList SortColumns = new SortedList();

		static KonstantenViewDataAdapter()
		{
			SortColumns.Add(KonstanteSortierung.Nummer, "Nummer");
			// Nummer breaks ties between equal names, so the two Lager rows come in the order 1,
			// then 5.
			SortColumns.Add(KonstanteSortierung.Bezeichnung, "Bezeichnung, Nummer");
		}

		public KonstantenViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Konstanten, SortColumns)
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT ID, Nummer, Bezeichnung, Wert FROM $KONSTANTEN$ WHERE Nummer < @Bis");
			// A @Bis of 1000 leaves out row 2000.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Bis", 1000));
		}

		public DataAdapterBase Adapter
		{
			get { return da; }
		}
	}

	public class DALItemViewTests : IDisposable
	{
		private readonly SqlConnection _Connection;
		/// <summary>
		/// The constants name F1_Konstanten matches the table created below and the Tabellenname
		/// checked in the first test.
		/// </summary>
		private readonly Tabellennamen _Tabellennamen = new Tabellennamen("F1", "F1_Adressen", "F1_Artikel", "F1_Konstanten", "F1_Textbausteine");
		/// <summary>
		/// The known ID of the row numbered 3, used to find that row after reading and after
		/// updating.
		/// </summary>
		private readonly Guid _ErsteID = Guid.NewGuid();

		public DALItemViewTests()
		{
			_Connection = TestDatenbank.Neu("gallelin_test_dalcommon",
				"CREATE TABLE [F1_Konstanten] ([ID] CHAR(36) NOT NULL PRIMARY KEY, [Nummer] INT, [Bezeichnung] NVARCHAR(50), [Wert] NVARCHAR(50))",
				"INSERT INTO [F1_Konstanten] VALUES ('" + _ErsteID + "', 3, 'Währung', 'EUR')",
				"INSERT INTO [F1_Konstanten] VALUES (UUID(), 1, 'Lager', 'Hauptlager')",
				"INSERT INTO [F1_Konstanten] VALUES (UUID(), 2, 'Satzart', 'Zugang')",
				"INSERT INTO [F1_Konstanten] VALUES (UUID(), 5, 'Lager', 'Außenlager')",
				"INSERT INTO [F1_Konstanten] VALUES (UUID(), 2000, 'Lager', 'nicht gewählt')");
			_Connection.Close();
		}

		public void Dispose()
		{
			_Connection.Dispose();
		}

		[Fact]
		public void DataAdapterFülltDieZeilenDerSicht()
		{
			KonstantenViewDataAdapter da = new KonstantenViewDataAdapter(_Connection, _Tabellennamen);

			DataRow Zeile = null;
			// The row is searched for by number, so the test does not depend on row order.
			for(int i = 0; i < 4; i++)
				if((int)da[i]["Nummer"] == 3)
					Zeile = da[i];

			Assert.Equal(4, da.dt.Rows.Count);
			Assert.Equal(_ErsteID, (Guid)Zeile["ID"]);
			Assert.Equal("Währung", Zeile["Bezeichnung"]);
			Assert.Equal("F1_Konstanten", da.Tabellenname);
		}

		[Fact]
		public void DataAdapterGibtFehlerWeiterUndLeertDieDaten()
		{
			KonstantenViewDataAdapter da = new KonstantenViewDataAdapter(_Connection, _Tabellennamen);
			da.Adapter.SelectCommand.CommandText = "SELECT * FROM [F1_GibtEsNicht]";
			DataSet ds = new DataSet();

			Assert.ThrowsAny<Exception>(() => da.Adapter.Fill(ds));
			// The failed Fill adds no table to the DataSet.
			Assert.Empty(ds.Tables);
			Assert.ThrowsAny<Exception>(() => da.Adapter.Fill(new DataTable("leer")));
		}

		[Fact]
		public void DataAdapterSchreibtNeueUndGeänderteZeilen()
		{
			KonstantenViewDataAdapter da = new KonstantenViewDataAdapter(_Connection, _Tabellennamen);
			DataAdapterBase a = da.Adapter;
			// Each parameter's last argument names the DataTable column it takes its value from
			// when Update runs.
			a.InsertCommand.CommandText = "INSERT INTO [F1_Konstanten] (ID, Nummer, Bezeichnung, Wert) VALUES (@ID, @Nummer, @Bezeichnung, @Wert)";
			a.InsertCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			a.InsertCommand.Parameters.Add(new SqlParameter("@Nummer", SqlDbType.Int, 4, "Nummer"));
			a.InsertCommand.Parameters.Add(new SqlParameter("@Bezeichnung", SqlDbType.NVarChar, 50, "Bezeichnung"));
			a.InsertCommand.Parameters.Add(new SqlParameter("@Wert", SqlDbType.NVarChar, 50, "Wert"));
			a.UpdateCommand.CommandText = "UPDATE [F1_Konstanten] SET Wert = @Wert WHERE ID = @ID";
			a.UpdateCommand.Parameters.Add(new SqlParameter("@Wert", SqlDbType.NVarChar, 50, "Wert"));
			a.UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));

			// The rows are loaded first, so that on Update the changed row becomes an update and
			// the added row an insert.
			da.RefreshIfEmpty();
			Guid NeueID = Guid.NewGuid();
			da.dt.Rows.Add(new object[] { NeueID, 7, "Zahlungsart", "Bar" });
			foreach(DataRow r in da.dt.Rows)
				if((Guid)r["ID"] == _ErsteID)
					r["Wert"] = "CHF";
			a.Update(da.dt);

			KonstantenViewDataAdapter neu = new KonstantenViewDataAdapter(_Connection, _Tabellennamen);
			DALItemViewReader Reader = new DALItemViewReader(neu);
			// Five rows: the four read before plus number 7, while 2000 stays outside @Bis.
			Assert.Equal(5, Reader.Count);
			Assert.Equal("Bar", Reader[Reader.IndexOf("Nummer", 7, true)]["Wert"]);
			Assert.Equal("CHF", Reader[Reader.IndexOf("Nummer", 3, true)]["Wert"]);
		}

		[Fact]
		public void ReaderSortiertNachDerGewähltenSpalte()
		{
			DALItemViewReader Reader = new DALItemViewReader(new KonstantenViewDataAdapter(_Connection, _Tabellennamen));

			Assert.Equal(KonstanteSortierung.Nummer, Reader.SortColumn);
			// Sorted by number, the rows run 1, 2, 3, 5.
			Assert.Equal(1, Reader[0]["Nummer"]);
			Assert.Equal(5, Reader[3]["Nummer"]);

			Reader.SortColumn = KonstanteSortierung.Bezeichnung;
			// Sorted by name, the order is Lager 1, Lager 5, Satzart, Währung.
			Assert.Equal("Lager", Reader[0]["Bezeichnung"]);
			Assert.Equal(5, Reader[1]["Nummer"]);
			Assert.Equal("Währung", Reader[3]["Bezeichnung"]);
		}

		[Fact]
		public void ReaderFiltertZeilen()
		{
			DALItemViewReader Reader = new DALItemViewReader(new KonstantenViewDataAdapter(_Connection, _Tabellennamen));
			Assert.Equal(4, Reader.Count);

			Reader.RowFilter = "Bezeichnung = 'Lager'";
			Assert.Equal(2, Reader.Count);
			// The filter keeps rows 1 and 5 in number order, so index 1 is row 5.
			Assert.Equal("Außenlager", Reader[1]["Wert"]);

			Reader.RowFilter = null;
			// Setting null reads back as an empty filter and shows all four rows again.
			Assert.Equal("", Reader.RowFilter);
			Assert.Equal(4, Reader.Count);
		}

		[Fact]
		public void ReaderFindetZeilenGenauUndUngefähr()
		{
			DALItemViewReader Reader = new DALItemViewReader(new KonstantenViewDataAdapter(_Connection, _Tabellennamen));

			// Number 3 sits at index 2 of 1, 2, 3, 5; 4 is missing, so an exact search gives -1.
			Assert.Equal(2, Reader.IndexOf("Nummer", 3, true));
			Assert.Equal(-1, Reader.IndexOf("Nummer", 4, true));
			// ungefähr: die erste Zeile dahinter, hinter der letzten die letzte
			Assert.Equal(3, Reader.IndexOf("Nummer", 4, false));
			Assert.Equal(3, Reader.IndexOf("Nummer", 99, false));

			Reader.SortColumn = KonstanteSortierung.Bezeichnung;
			// M falls between Lager and Satzart, so the first row after it is index 2.
			Assert.Equal(2, Reader.IndexOf("Bezeichnung", "M", false));
		}

		[Fact]
		public void ReaderPrüftEindeutigkeit()
		{
			DALItemViewReader Reader = new DALItemViewReader(new KonstantenViewDataAdapter(_Connection, _Tabellennamen));

			// True only for exactly one match: 3 given as a string matches row 3 once, and the
			// name and value pair matches one row.
			Assert.True(Reader.IsUnique(new string[] { "Nummer" }, new object[] { "3" }));
			Assert.True(Reader.IsUnique(new string[] { "Bezeichnung", "Wert" }, new object[] { "Lager", "Hauptlager" }));
			// Two Lager rows, and no row numbered 4, both give false.
			Assert.False(Reader.IsUnique(new string[] { "Bezeichnung" }, new object[] { "Lager" }));
			Assert.False(Reader.IsUnique(new string[] { "Nummer" }, new object[] { 4 }));
		}
	}
}
