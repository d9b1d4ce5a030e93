/*
 * Caches the version, the firm list and the user list of one database. Each is read through Lesen
 * on first access and kept until Clear resets all three fields to null. The next access after that
 * queries the server again.
 */
using System;
using System.Collections;
using System.Data;
using DBAL;

namespace DAL.Masterdaten
{
	/// <summary>
	/// Die Stammdaten der Datenbank: ihre Version, die Firmen und die Benutzer des Programms.
	/// </summary>
	public class MasterDaten
	{
		public readonly Database Database;
		private Version _Version = null;
		private FirmaItemView[] _Firmen = null;
		private BenutzerItemView[] _Benutzer = null;

		public MasterDaten(Database Database)
		{
			this.Database = Database;
		}

		public void Clear()
		{
			_Version = null;
			_Firmen = null;
			_Benutzer = null;
		}

		/// <summary>
		/// Loads the whole result into a DataTable and disposes the reader before returning, so the
		/// connection is free for the next query.
		/// </summary>
		private DataTable Lesen(string Sql)
		{
			DataTable dt = new DataTable();
			using(IDataReader r = Database.ServerConnection.ExecuteSQLReaderQuery(Sql))
				dt.Load(r);
			return dt;
		}

		public Version Version
		{
			get
			{
				if(_Version == null)
				{
					// Only the first row is used. An empty Version table makes Rows[0] throw, and
					// each of the three columns must hold an int.
					DataRow r = Lesen("SELECT Major, Minor, Build FROM Version").Rows[0];
					_Version = new Version((int)r["Major"], (int)r["Minor"], (int)r["Build"]);
				}
				return _Version;
			}
		}

		public FirmaItemView[] Firmen
		{
			get
			{
				if(_Firmen == null)
				{
					ArrayList Liste = new ArrayList();
					foreach(DataRow r in Lesen("SELECT * FROM Firmen ORDER BY Bezeichnung").Rows)
						Liste.Add(new FirmaItemView(r));
					_Firmen = (FirmaItemView[])Liste.ToArray(typeof(FirmaItemView));
				}
				return _Firmen;
			}
		}

		public BenutzerItemView[] Benutzer
		{
			get
			{
				if(_Benutzer == null)
				{
					ArrayList Liste = new ArrayList();
					foreach(DataRow r in Lesen("SELECT * FROM Benutzer ORDER BY Benutzername").Rows)
						Liste.Add(new BenutzerItemView(r));
					_Benutzer = (BenutzerItemView[])Liste.ToArray(typeof(BenutzerItemView));
				}
				return _Benutzer;
			}
		}
	}
}
