using System;

namespace DAL.Artikel
{
	/// <summary>
	/// Artikelnummern stehen in der Datenbank links mit Nullen auf 20 Zeichen aufgefüllt
	/// (so sortieren und vergleichen sie wie Zahlen, auch in Von-Bis-Abfragen); angezeigt
	/// werden sie ohne die führenden Nullen.
	/// </summary>
	public class ArtikelnummerConverter
	{
		private const int Länge = 20;

		// "123" -> "00000000000000000123"
		public static string ToDBValue(string Artikelnummer)
		{
			return Artikelnummer.Trim().PadLeft(Länge, '0');
		}

		// "00000000000000000123" -> "123"; die Nummer aus lauter Nullen wird ""
		public static string ToView(string Artikelnummer)
		{
			return Artikelnummer.Trim().TrimStart('0');
		}
	}
}
