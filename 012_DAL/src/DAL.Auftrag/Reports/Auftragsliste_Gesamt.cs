/*
 * Two list reports that only configure a shared base: each constructor sets the heading with
 * today's date and the description lines, runs one SQL command with the filter ranges and hands
 * its reader to ReadKopfzeilen, while columns and page printing come from AUAGListeGesamt.
 */
using System;
using DAL.Firmendaten;
using DAL.Common.Reports;
using DAL.Auftrag.Reports.DBAL;

namespace DAL.Auftrag.Reports
{
    public class AuftragslisteOhneArchivGesamt : AUAGListeGesamt
    {
        public AuftragslisteOhneArchivGesamt(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, bool bSortiertNachLieferdatum, bool bSortiertNachPLZ)
            : base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, bSortiertNachLieferdatum ? Sortierdatum.Lieferdatum : Sortierdatum.Auftragsdatum)
        {
            Überschrift = "Auftragsliste gesamt vom " + DateTime.Today.ToShortDateString();
            // The PLZ range goes into the description only when bSortiertNachPLZ is set, but it is
            // passed to the SQL command in both cases.
            if (bSortiertNachPLZ)
                Listenbeschreibung += "\nPLZ von " + PLZVon.ToString() + " bis " + PLZBis.ToString();
            if (bSortiertNachLieferdatum)
                Listenbeschreibung += "\nsortiert nach Lieferdatum";
            else
                Listenbeschreibung += "\nsortiert nach Auftragsdatum";
            AuftragslisteOhneArchivSQLCommand cmd = new AuftragslisteOhneArchivSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, PLZVon, PLZBis, DatumVon, DatumBis, bSortiertNachLieferdatum,false);
            ReadKopfzeilen(cmd.ExecuteReader());

        }
    }

    public class AngebotslisteGesamt : AUAGListeGesamt
    {
        /// <summary>
        /// Offers take no PLZ filter or sort choice; the base always gets
        /// Sortierdatum.Angebotsdatum.
        /// </summary>
        public AngebotslisteGesamt(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis)
            : base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum.Angebotsdatum)
        {
            Überschrift = "Angebotsliste gesamt vom " + DateTime.Today.ToShortDateString();
            AngebotslisteSQLCommand cmd = new AngebotslisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis);
            ReadKopfzeilen(cmd.ExecuteReader());

        }
    }

}
