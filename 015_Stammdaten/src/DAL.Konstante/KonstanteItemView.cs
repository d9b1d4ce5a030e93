using System;
using System.Data;
using DAL.Common;

namespace DAL.Konstante
{
	/// <summary>
	/// Eine Konstante der Firma (Tabelle $KONSTANTEN$): ihre Art (Kennung), ihre Nummer innerhalb
	/// der Art, ihre Bezeichnung und ihr Wert. Zwei Sichten sind gleich (==), wenn ihre IDs gleich sind.
	/// </summary>
	public class KonstanteItemView : DALItemView
	{
		public readonly string Kennung;
		public readonly int Nummer;
		public readonly string Bezeichnung;
		public readonly string Wert;

		// Keine Konstante: eine Spalte, die auf keine (oder eine unbekannte) Konstante zeigt
		public static readonly KonstanteItemView Leer = new KonstanteItemView("", "", 0);

		public override DALItemView LeereSicht
		{
			get { return Leer; }
		}

		public KonstanteItemView(DataRow dr) : base(dr)
		{
			Kennung = (string)dr["Kennung"];
			Nummer = (int)dr["Nummer"];
			Bezeichnung = (string)dr["Bezeichnung"];
			Wert = (string)dr["Wert"];
		}

		// Eine Konstante, die nicht in der Tabelle steht
		public KonstanteItemView(string Kennung, string Bezeichnung, int Nummer) : base(Guid.Empty)
		{
			this.Kennung = Kennung;
			this.Bezeichnung = Bezeichnung;
			this.Nummer = Nummer;
			Wert = "";
		}

		public string bezeichnung
		{
			get { return Bezeichnung; }
		}

		public string wert
		{
			get { return Wert; }
		}

		public override string ToString()
		{
			return Bezeichnung;
		}

	}
}
