using System;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Masterdaten;
using DBAL;

namespace GalleLin.Tests
{
	/// <summary>
	/// Die Musterfirma der Testdatenbank, geöffnet wie das Programm sie öffnet:
	/// MasterDaten der Datenbank, dann FirmenDaten der Firma für den angemeldeten Benutzer.
	/// </summary>
	public class TestFirma : IDisposable
	{
		public readonly ServerConnection Server;
		public readonly MasterDaten MasterDaten;
		public readonly FirmenDaten FirmenDaten;

		public TestFirma(string Datenbank)
		{
			Server = TestDatenbank.MitSchema(Datenbank);
			MasterDaten = new MasterDaten(Server.CurrentDatabase);
			// Only the first company record (the Musterfirma) is used.
			FirmaItemView fiv = MasterDaten.Firmen[0];
			// Taken from the company record, so placeholders such as $ADRESSEN$ resolve to this
			// company's prefixed tables.
			Tabellennamen tn = new Tabellennamen(fiv.TabellenPräfix, fiv.Adresstabelle, fiv.Artikeltabelle, fiv.Konstantentabelle, fiv.Textbausteintabelle);
			FirmenDaten = new FirmenDaten(Server.CurrentDatabase, fiv, tn, MasterDaten, "Administrator");
		}

		public void Ausführen(string Sql)
		{
			// $...$ placeholders are replaced with the company's table names before the SQL runs.
			Server.ExecuteSQLQuery(FirmenDaten.Tabellennamen.ReplaceTablenames(Sql));
		}

		public void Dispose()
		{
			Server.Close();
		}
	}
}
