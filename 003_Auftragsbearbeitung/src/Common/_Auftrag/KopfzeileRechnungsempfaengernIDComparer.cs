/*
 * Sorts header lines by the Guid of the address their invoice goes to, so that headers billed to
 * the same address end up next to each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DAL.Common;
using DAL.Stammdaten;
using DAL.Konfiguration;

namespace DAL.Auftrag
{
    /// <summary>
    /// Vergleicht Belegkopfzeilen anhand der Rechnungsempfänger
    /// </summary>
    public class KopfzeileRechnungsempfaengernIDComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            KopfzeileItem KopfX = (KopfzeileItem)(AuftragKopfzeile)x;
            KopfzeileItem KopfY = (KopfzeileItem)(AuftragKopfzeile)y;
            // The key falls back in steps: the header's own invoice address, then the recipient's
            // address, then the customer's ID. For example, an empty RechnungsanschriftID with a
            // set AnschriftID gives AnschriftID.
            Guid IDX = KopfX.RechnungsanschriftID != Guid.Empty ? KopfX.RechnungsanschriftID : KopfX.Rechnungsempfänger.AnschriftID != Guid.Empty? KopfX.Rechnungsempfänger.AnschriftID: ((DALItemBase)KopfX.Kunde).ID;
            Guid IDY = KopfY.RechnungsanschriftID != Guid.Empty ? KopfY.RechnungsanschriftID : KopfY.Rechnungsempfänger.AnschriftID != Guid.Empty ? KopfY.Rechnungsempfänger.AnschriftID : ((DALItemBase)KopfY.Kunde).ID;

            // Equal keys compare as 0.
            return IDX.CompareTo(IDY);
        }
    }
}
