/*
 * Works like the archive variant but takes its rows from AuftragslisteOhneArchivSQLCommand and
 * leaves the archive out of the title; the sort date, description lines and loading in the
 * constructor are chosen the same way.
 */
using System;
using DAL.Common.Reports;
using System.Data.OleDb;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Auftrag.Reports.DBAL;

namespace DAL.Auftrag.Reports
{
	public class AuftragslisteOhneArchivEinzelposition : AUAGListeEinzelposition
	{
		public AuftragslisteOhneArchivEinzelposition(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis,
			int KontaktnummerVon, int KontaktnummerBis, 
			int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis,
			bool bSortiertNachLieferdatum, bool bSortiertNachPLZ, bool bEinzelblätter)
			: base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, bSortiertNachLieferdatum ? Sortierdatum.Lieferdatum : Sortierdatum.Auftragsdatum, bEinzelblätter)
		{
			if(bEinzelblätter)
				Überschrift = "Auftragsliste mit Einzelblätter vom " + DateTime.Today.ToShortDateString();
			else
				Überschrift = "Auftragsliste mit Einzelpositionen vom " + DateTime.Today.ToShortDateString();

			AuftragslisteOhneArchivSQLCommand dbcmd;
			// Each added part begins with a line break, so the PLZ range, shown only when sorting
			// by PLZ, and the sort order each get their own description line.
			if(bSortiertNachPLZ) 
				Listenbeschreibung+=("\nPLZ von " + PLZVon.ToString() + " bis " + PLZBis.ToString());
			if(bSortiertNachLieferdatum) 
				Listenbeschreibung+=("\nsortiert nach Lieferdatum");
			else
				Listenbeschreibung+=("\nsortiert nach Auftragsdatum");

			dbcmd  = new AuftragslisteOhneArchivSQLCommand(fd.Database.ServerConnection, 
				fd.Tabellennamen, 
				VerwaltungsnummerVon, VerwaltungsnummerBis,
				KontaktnummerVon, KontaktnummerBis,
				PLZVon, PLZBis,
				DatumVon, DatumBis,
				bSortiertNachLieferdatum,
				bSortiertNachPLZ);
			// ReadKopfzeilen reads every row and closes the reader, so Print starts with a full
			// list.
			ReadKopfzeilen(dbcmd.ExecuteReader());
		}
	}

}
