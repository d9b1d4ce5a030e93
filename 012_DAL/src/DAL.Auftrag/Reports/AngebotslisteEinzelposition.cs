/*
 * Builds the offer variant of the per-position list, sorted by Angebotsdatum, whose title depends
 * on bEinzelblätter, and loads all rows from AngebotslisteSQLCommand while it is being
 * constructed.
 */
using System;
using DAL.Common.Reports;
using System.Data.OleDb;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Auftrag.Reports.DBAL;

namespace DAL.Auftrag.Reports
{
	public class AngebotslisteEinzelposition : AUAGListeEinzelposition
	{
		public AngebotslisteEinzelposition(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis,
			int KontaktnummerVon, int KontaktnummerBis, 
			DateTime DatumVon, DateTime DatumBis, bool bEinzelblätter)
			: base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum.Angebotsdatum, bEinzelblätter)
		{
			if(bEinzelblätter)
				Überschrift = "Angebotslistemit Einzelblätter vom " + DateTime.Today.ToShortDateString();
			else
				Überschrift = "Angebotsliste mit Einzelpositionen vom " + DateTime.Today.ToShortDateString();

			AngebotslisteSQLCommand dbcmd = new AngebotslisteSQLCommand(fd.Database.ServerConnection, 
				fd.Tabellennamen, 
				VerwaltungsnummerVon, VerwaltungsnummerBis,
				KontaktnummerVon, KontaktnummerBis,
				DatumVon, DatumBis);
			// ReadKopfzeilen reads and closes the reader, so the report is filled before the first
			// Print call.
			ReadKopfzeilen(dbcmd.ExecuteReader());
		}
	}

}
