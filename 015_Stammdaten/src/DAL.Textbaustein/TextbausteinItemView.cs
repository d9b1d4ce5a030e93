using System;
using System.Data;
using DAL.Common;

namespace DAL.Textbaustein
{
	/// <summary>
	/// Ein Textbaustein der Firma (Tabelle $TEXTBAUSTEINE$): Kennung (z.B. "POS", "ANGE", "MAHN"),
	/// Nummer, Bezeichnung und Text. Zwei Sichten sind gleich (==), wenn ihre IDs gleich sind.
	/// </summary>
	public class TextbausteinItemView : DALItemView
	{
		public readonly string Kennung;
		public readonly int Nummer;
		public readonly string Bezeichnung;
		public readonly string Text;

		public TextbausteinItemView(DataRow dr) : base(dr)
		{
			Kennung = (string)dr["Kennung"];
			Nummer = (int)dr["Nummer"];
			Bezeichnung = (string)dr["Bezeichnung"];
			Text = (string)dr["Text"];
		}

		public TextbausteinItemView(TextbausteinItem Item) : this(Item.Row)
		{
		}

		// Kein Textbaustein (Standardwerte.KeinText)
		internal TextbausteinItemView() : base(Guid.Empty)
		{
			Kennung = "";
			Nummer = 0;
			Bezeichnung = "";
			Text = "";
		}

		public override string ToString()
		{
			return Bezeichnung;
		}

	}
}
