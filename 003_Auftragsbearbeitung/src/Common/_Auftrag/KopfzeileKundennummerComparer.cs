/*
 * Sorts order header lines in ascending order of their customer's number, for non-generic
 * IComparer sorts such as ArrayList.Sort.
 */
using System;
using System.Collections;
using DAL.Stammdaten;
namespace DAL.Auftrag
{
    /// <summary>
    /// Vergleicht Belegkopfzeilen anhand der Kundennnummer
    /// </summary>
    public class KopfzeileKundennummerComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Each argument must be an AuftragKopfzeile; anything else makes this cast throw
            // InvalidCastException.
            KopfzeileItem KopfX=(KopfzeileItem)(AuftragKopfzeile) x;
            KopfzeileItem KopfY=(KopfzeileItem)(AuftragKopfzeile) y;
            return KopfX.Kunde.Nummer.CompareTo(KopfY.Kunde.Nummer);
        }
    }
}
