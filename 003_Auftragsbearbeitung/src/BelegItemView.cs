/*
 * Copies one data row into read-only fields at construction, after handing the same row to the
 * base constructor; each cast fails if its column holds DBNull or another type.
 */
using System;
using System.Data;
using DAL.Auftrag.DBAL;
using DAL.Common;

namespace DAL.Auftrag
{
    public class BelegItemView : DALItemView
    {
        public readonly int Verwaltungsnummer;
        public readonly int   Belegnummer;
        public readonly DateTime Belegdatum;
        public readonly String Anschrift;

        public BelegItemView(DataRow drBelegItem)
            : base(drBelegItem)
        {
            // Filled from the Auftragsnummer column, not from a column of its own name.
            Verwaltungsnummer = (int)drBelegItem["Auftragsnummer"];
            Belegnummer = (int)drBelegItem["Belegnummer"];
            Belegdatum = (DateTime)drBelegItem["Belegdatum"];
            Anschrift= (string)drBelegItem["Anschrift"];
       }
        
        
    }
}
