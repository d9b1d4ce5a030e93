/*
 * Defines the import/export item types and a base class that keeps a resource name and a data file
 * path for each type. The class also holds its own database connection, a log file and progress
 * callbacks. The constructor opens the connection with the company data's connection info and sets
 * Path, which rebuilds every file path and LogPath. Log messages are kept only after OpenLogFile,
 * and CloseLogFile needs that call first. Close releases the connection, and the finalizer also
 * attempts this while ignoring errors.
 */
using System;
using System.Collections;
using System.IO;
using DBAL;
using DAL.Common;
using DAL.Konstante;
using DAL.Firmendaten;

namespace DAL.ImportExport
{	
	/// <summary>
	/// Type-Safe Aufzählung der Im/Export Typen.
	/// </summary>
	public enum ImportExportItemTyp
	{
		/// <summary>
		/// Members are numbered from 0 in declaration order. These values are the keys of
		/// ResourceNames, Paths and ImportLine.Lengths.
		/// </summary>
		Konstante,
		Kundeninfo,
		Kontakt,
		Kundendaten,
		Lieferantendaten,
		Artikel,
		Internetartikel,
		Artikelzusatzdaten,
		/// <summary>
		/// Artikelpreisliste has no upper-case alias and no entry in ResourceNames or Paths.
		/// </summary>
		Artikelpreisliste,
		Einkaufspreis,
		Preisliste,
		Einkaufskondition,
		Verkaufskondition,
		Rechnungsanschrift,
		Vertreterprovision,
		Textbaustein,
		Aktivität,
		Artikelbatchnummer,
		Artikelstaffelpreise,
		Artikelfremdsprache,
		/// <summary>
		/// The upper-case aliases reuse the values above, e.g. ADRESSEN equals Kontakt and
		/// STAFFELPREISE equals Artikelstaffelpreise, so a lookup by either name reaches the same
		/// entry.
		/// </summary>
		KONSTANTEN=Konstante, ADRESSEN=Kontakt, KUNDENDATEN=Kundendaten, LIEFERANTENDATEN=Lieferantendaten, RECHNUNGSANSCHRIFT=Rechnungsanschrift, KUNDENINFO=Kundeninfo, TEXTBAUSTEINE=Textbaustein, ARTIKEL=Artikel, INTERNETARTIKEL=Internetartikel, ARTIKELZUSATZDATEN=Artikelzusatzdaten, EINKAUFSPREISE=Einkaufspreis, PREISLISTEN=Preisliste, EINKAUFSKONDITIONEN=Einkaufskondition, VERKAUFSKONDITIONEN=Verkaufskondition, VERTRETERPROVISIONEN=Vertreterprovision, AKTIVITÄTEN=Aktivität, ARTIKELBATCHNUMMER=Artikelbatchnummer, STAFFELPREISE=Artikelstaffelpreise, ARTIKELFREMDSPRACHE=Artikelfremdsprache
	}



	/// <summary>
	/// Raumvariable, um einen Snapshot der zu den Import-Typen gehörenden
	/// Ressource-Typen zu erhalten.
	/// </summary>
	public class ImportExport
	{
		//--------------------
		// Protected 
		//--------------------
		
		protected static System.Collections.SortedList ResourceNames=
			new System.Collections.SortedList();
		
		private string _Path=null;
		protected ServerConnection ImportExportServerConnection=null;
		protected StreamWriter swLog=null;
		protected FirmenDaten FirmenDaten=null;
		
		//--------------------
		// Public 
		//--------------------
		
		public string LogPath;
		public int KontaktVon=0;
		public int KontaktBis=0;
		public int ArtikelVon=0;
		public int ArtikelBis=0;
		
		public SortedList Paths=new SortedList();
		
		
		/// <summary>
		/// Optional callbacks. The Fire methods below skip them when no handler is attached.
		/// </summary>
		public ImportExportItemCountHandler ImportExportItemCount;
		public ImportExportStatusHandler ImportExportStatus;
		
		public void OpenLogFile()
		{
			// Opens LogPath in append mode, so earlier log content is kept.
			swLog=new StreamWriter(LogPath,true);
		}
		
		public void CloseLogFile()
		{
			// Requires a prior OpenLogFile; without it swLog is null.
			swLog.Flush();
			swLog.Close();
		}
		
		public void WriteLogMessage(string Message)
		{
			// Messages are silently discarded while no log file is open.
			if(swLog!=null)
				swLog.WriteLine(Message);
		}

		
		/// <summary>
		/// Runs once, before the class is first used, and fills ResourceNames.
		/// </summary>
		static ImportExport()
		{
			//--------------------
			// DALView Namen
			//--------------------
			ResourceNames[ImportExportItemTyp.Kundeninfo]=
				"Kundeninfo";
			ResourceNames[ImportExportItemTyp.Konstante]=
				"Konstante";
			ResourceNames[ImportExportItemTyp.Kontakt]=
				"Kontakt";
			// Resource names can differ from the member names, e.g. Kundendaten maps to
			// Kundenzusatzdaten.
			ResourceNames[ImportExportItemTyp.Kundendaten]=
				"Kundenzusatzdaten";
			ResourceNames[ImportExportItemTyp.Lieferantendaten]=
				"Lieferantenzusatzdaten";
			ResourceNames[ImportExportItemTyp.Vertreterprovision]=
				"Vertreterprovision";
			ResourceNames[ImportExportItemTyp.Artikel]=
				"Artikel";
			ResourceNames[ImportExportItemTyp.Internetartikel]=
				"Internetartikel";
			ResourceNames[ImportExportItemTyp.Artikelzusatzdaten]=
				"Artikel.Zusatzdaten";
			ResourceNames[ImportExportItemTyp.Einkaufspreis]=
				"Artikel.Einkaufspreis";
			ResourceNames[ImportExportItemTyp.Preisliste]=
				"Artikel.Preisliste";
			ResourceNames[ImportExportItemTyp.Einkaufskondition]=
				"Einkaufskondition";
			ResourceNames[ImportExportItemTyp.Verkaufskondition]=
				"Verkaufskondition";
			ResourceNames[ImportExportItemTyp.Rechnungsanschrift]=
				"Rechnungsanschrift";
			ResourceNames[ImportExportItemTyp.Textbaustein]=
				"Textbaustein";
			ResourceNames[ImportExportItemTyp.Aktivität]=
				"Aktivität";
			ResourceNames[ImportExportItemTyp.Artikelbatchnummer]=
				"Artikel.Batchnummer";
			ResourceNames[ImportExportItemTyp.Artikelstaffelpreise]=
				"Artikel.Staffelpreise";
			ResourceNames[ImportExportItemTyp.Artikelfremdsprache]=
				"Artikel.Fremdsprache";
		}
		
		public ImportExport(string Path,FirmenDaten fd)
		{
			// A new ServerConnection is opened with the connection info of the company database,
			// instead of reusing that database's connection object.
			ImportExportServerConnection=new ServerConnection();
			ImportExportServerConnection.Info=fd.Database.ServerConnection.Info;
			ImportExportServerConnection.Open();
			FirmenDaten=fd;
			
			// Goes through the Path setter, which also fills Paths and sets LogPath.
			this.Path=Path;
		}
		
		public void Close()
		{
			// The connection is nulled afterwards, so a second Close throws
			// NullReferenceException; the finalizer catches that.
			ImportExportServerConnection.Close();
			ImportExportServerConnection=null;
		}

		~ImportExport()
		{
			try
			{
				Close();
			}
			catch(Exception)
			{
			}
		}

		public string Path
		{
			get
			{
				return _Path;
			}
			set
			{
				_Path=value;
				
				// Every file lies directly in the Path folder, e.g. Path "Export" gives
				// "Export\Adressen.mls" for Kontakt.
				string s=value+"\\";
				
				Paths[ImportExportItemTyp.Artikel]=s+"Artikel.mls";
				Paths[ImportExportItemTyp.Artikelzusatzdaten]=s+"Artikelzusatzdaten.mls";
				Paths[ImportExportItemTyp.Einkaufskondition]=s+"Einkaufskonditionen.mls";
				Paths[ImportExportItemTyp.Einkaufspreis]=s+"Einkaufspreise.mls";
				Paths[ImportExportItemTyp.Konstante]=s+"Konstanten.mls";
				Paths[ImportExportItemTyp.Kontakt]=s+"Adressen.mls";
				Paths[ImportExportItemTyp.Kundendaten]=s+"Kundenzusatzdaten.mls";
				Paths[ImportExportItemTyp.Lieferantendaten]=s+"Lieferantenzusatzdaten.mls";
				Paths[ImportExportItemTyp.Preisliste]=s+"Artikelpreislisten.mls";
				Paths[ImportExportItemTyp.Verkaufskondition]=s+"Verkaufskonditionen.mls";
				Paths[ImportExportItemTyp.Vertreterprovision]=s+"Vertreterprovisionen.mls";
				Paths[ImportExportItemTyp.Textbaustein]=s+"Textbausteine.mls";
				Paths[ImportExportItemTyp.Rechnungsanschrift]=s+"Rechnungsanschriften.mls";
				Paths[ImportExportItemTyp.Kundeninfo]=s+"Kundeninfo.mls";
				Paths[ImportExportItemTyp.Aktivität]=s+"Aktivitäten.mls";
				Paths[ImportExportItemTyp.Internetartikel]=s+"Internetartikel.mls";
				Paths[ImportExportItemTyp.Artikelbatchnummer]=s+"Artikelbatchnummer.mls";
				Paths[ImportExportItemTyp.Artikelstaffelpreise]=s+"Artikelstaffelpreise.mls";
				Paths[ImportExportItemTyp.Artikelfremdsprache]=s+"Artikelfremdsprache.mls";
				
				// Setting Path overwrites LogPath, so a different LogPath must be assigned
				// afterwards.
				LogPath=s+"Import.log";
			}
		}
		
		protected void FireImportExportItemCount(ImportExportItemTyp ItemTyp,int ItemCount)
		{
			if(ImportExportItemCount==null)
				return;
			ImportExportItemCount(ItemTyp,ItemCount);
		}
		
		protected void FireImportExportStatus(ImportExportItemTyp ItemTyp,bool Success)
		{
			if(ImportExportStatus==null)
				return;
			ImportExportStatus(ItemTyp,Success);
		}

	}
}
