/*
 * Wraps one row of the Firmen table and one row of the Benutzer table as read-only views. Each
 * constructor copies the columns out of the DataRow once, and ToString yields the name shown for
 * the object.
 */
using System;
using System.Data;
using DAL.Common;

namespace DAL.Masterdaten
{
	/// <summary>
	/// Eine Firma der Datenbank mit den Namen ihrer Tabellen.
	/// </summary>
	public class FirmaItemView : DALItemView
	{
		public readonly string Bezeichnung;
		public readonly string TabellenPräfix;
		public readonly string Adresstabelle;
		public readonly string Artikeltabelle;
		public readonly string Konstantentabelle;
		public readonly string Textbausteintabelle;

		/// <summary>
		/// Every listed column must be present and non-null, because casting DBNull.Value to string
		/// throws InvalidCastException.
		/// </summary>
		public FirmaItemView(DataRow dr) : base(dr)
		{
			Bezeichnung = (string)dr["Bezeichnung"];
			TabellenPräfix = (string)dr["TabellenPräfix"];
			Adresstabelle = (string)dr["Adresstabelle"];
			Artikeltabelle = (string)dr["Artikeltabelle"];
			Konstantentabelle = (string)dr["Konstantentabelle"];
			Textbausteintabelle = (string)dr["Textbausteintabelle"];
		}

		public override string ToString()
		{
			return Bezeichnung;
		}
	}

	/// <summary>
	/// Ein Benutzer des Programms.
	/// </summary>
	public class BenutzerItemView : DALItemView
	{
		public readonly string Benutzername;
		public readonly string Passwort;

		/// <summary>
		/// The same rule as for the firm applies here: both columns must hold non-null strings.
		/// </summary>
		public BenutzerItemView(DataRow dr) : base(dr)
		{
			Benutzername = (string)dr["Benutzername"];
			Passwort = (string)dr["Passwort"];
		}

		public override string ToString()
		{
			return Benutzername;
		}
	}
}
