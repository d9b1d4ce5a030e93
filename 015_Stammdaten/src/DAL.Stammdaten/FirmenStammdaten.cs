using System;
using System.Collections;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Masterdaten;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Stammdaten einer Firma: ihre Datenbank und Tabellen und die Sichten darauf.
	/// Die Teile für Konstanten, Kontakte, Artikel usw. stehen in den Dateien FirmenStammdaten.*.cs.
	/// </summary>
	public partial class FirmenStammdaten
	{
		public readonly global::DBAL.Database Database;
		public readonly Tabellennamen Tabellennamen;
		public readonly FirmaItemView FirmaItemView;
		public readonly string Benutzername;

		// Die DataAdapter der Sichten, die für die Firma gehalten werden, nach Tabellenname
		protected readonly Hashtable _DataAdapters = new Hashtable();

		public FirmenStammdaten(global::DBAL.Database Database, FirmaItemView fiv, Tabellennamen Tabellennamen, MasterDaten Masterdaten, string Benutzername)
		{
			this.Database = Database;
			this.FirmaItemView = fiv;
			this.Tabellennamen = Tabellennamen;
			this.Benutzername = Benutzername;
		}

		public string Bezeichnung
		{
			get { return FirmaItemView.Bezeichnung; }
		}

		public DALItemViewDataAdapter GetDataAdapter(string Tabellenname)
		{
			return (DALItemViewDataAdapter)_DataAdapters[Tabellenname];
		}

		// Eine Sicht der Firma wird gehalten und bei Änderungen ihrer Tabelle neu gelesen
		protected void Registrieren(string Tabellenname, DALItemViewDataAdapter da)
		{
			da.CheckTableVersion = new CheckTableVersionHandler(CheckTableVersion);
			_DataAdapters[Tabellenname] = da;
		}

		// Eine Tabelle wurde geändert: die gehaltene Sicht darauf wird beim nächsten Zugriff neu gelesen
		protected void CheckTableVersion(string Tabellenname)
		{
			DALItemViewDataAdapter da = GetDataAdapter(Tabellenname);
			if(da != null)
				da.Clear();
		}
	}
}
