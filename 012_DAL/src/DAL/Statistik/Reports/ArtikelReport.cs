/*
 * Plain structs that bundle the filter ranges and flags for the statistics reports: articles,
 * customers, stock movements, stock list and sales price list. Most filters come as Von/Bis pairs
 * giving a lower and upper bound. Fields that are never set keep the struct defaults: 0, false,
 * null or DateTime.MinValue. Being structs, they are copied on assignment and when passed by
 * value.
 */
using System;
using DAL.Common.Reports;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// Filters for the article report. The Verdichten flags control aggregation by article number,
	/// product group or customer number.
	/// </summary>
	public struct ArtikelReportRestrictions
	{
		public int KundeVon;
		public int KundeBis;
		public int VertreterVon;
		public int VertreterBis;
		public int BrancheVon;
		public int BrancheBis;
		public int KundengruppeVon;
		public int KundengruppeBis;
		public int VerkaufsgebietVon;
		public int VerkaufsgebietBis;
		public bool Rohaufschlag;
		public string Sortierkriterium;
		public System.DateTime DatumVon;
		public System.DateTime DatumBis;
		public bool KopfblattDrucken;
		public bool ArtikelnummerVerdichten;
		public bool WarengruppeVerdichten;
		public bool KdNrVerdichten;
		public string ArtikelVon;
		public string ArtikelBis;
		public int WarengruppeVon;
		public int WarengruppeBis;
		public string PLZVon;
		public string PLZBis;
		public string Artikelnummerliste;
		public string ArtikelnummerlisteDB;
		public bool InklAktuelleAuftraege;
		public bool WarenEmpfaenger;
	}
	
	/// <summary>
	/// Filters for the customer report. It shares most fields with the article report's filters,
	/// plus a flag for aggregating by invoice.
	/// </summary>
	public struct KundenReportRestrictions
	{
		public int KundeVon;
		public int KundeBis;
		public int VertreterVon;
		public int VertreterBis;
		public int BrancheVon;
		public int BrancheBis;
		public int KundengruppeVon;
		public int KundengruppeBis;
		public int VerkaufsgebietVon;
		public int VerkaufsgebietBis;
		public bool Rohaufschlag;
		public string Sortierkriterium;
		public System.DateTime DatumVon;
		public System.DateTime DatumBis;
		public bool KopfblattDrucken;		
		public bool WarengruppeVerdichten;
		public bool KundennummerVerdichten;
		public string ArtikelVon;
		public string ArtikelBis;
		public int WarengruppeVon;
		public int WarengruppeBis;
		public bool InklAktuelleAuftraege;
		public bool ArtikelnummerVerdichten;
		public bool RechnungVerdichten;
		public bool WarenEmpfaenger;
	}
	
	public struct LagerbewegungslisteRestrictions
	{
		/// <summary>
		/// Movement type and stock bounds are constant entries rather than numbers. Unset, they are
		/// null.
		/// </summary>
		public DAL.Konstante.KonstanteItemView SatzartVon;
		public DAL.Konstante.KonstanteItemView SatzartBis;
		public DAL.Konstante.KonstanteItemView LagerVon;
		public DAL.Konstante.KonstanteItemView LagerBis;
		public string ArtikelVon;
		public string ArtikelBis;
		public string LagerplatzVon;
		public string LagerplatzBis;
		/// <summary>
		/// Threshold for outgoing stock, stored as a double.
		/// </summary>
		public double Abgänge_grösser;
		public string Sortierkriterium;
		public System.DateTime DatumVon;
		public System.DateTime DatumBis;
		public bool Kopfblatt;		
	}
	
	/// <summary>
	/// Stock-list filters with numeric stock and product group bounds and text bounds for locations
	/// and articles.
	/// </summary>
	public struct LagerlisteRestrictions
	{
		public int LagerVon;
		public int LagerBis;
		public string LagerplatzVon;
		public string LagerplatzBis;
		public int WarengruppeVon;
		public int WarengruppeBis;
		public string ArtikelVon;
		public string ArtikelBis;
		public string Sortierkriterium;
		public bool Kopfblatt;
		public bool LagerabbuchungBeiLSDruck;
		public bool MitPreis;
	}
	
	/// <summary>
	/// Sales price list filters. Article, code, description and match code all give text ranges.
	/// </summary>
	public struct VerkaufspreislisteReportRestrictions
	{
		public string Sortierkriterium;
		public string ArtikelVon;
		public string ArtikelBis;
		public string ArtikelcodeVon;
		public string ArtikelcodeBis;
		public int WarengruppeVon;
		public int WarengruppeBis;
		public string ArtikelbezeichnungVon;
		public string ArtikelbezeichnungBis;
		public string MatchcodeVon;
		public string MatchcodeBis;
		/// <summary>
		/// The price list is identified three ways here: by Guid, by number and by name.
		/// </summary>
		public Guid Preisliste;
		public int PreislisteNummer;
		public string Preislistebezeichung;
		/// <summary>
		/// Customer record as a contact view. It is a reference type, so it stays null unless set.
		/// </summary>
		public DAL.Kontakt.KontaktItemView Kunde;
		public bool NurVerkaufskonditionen;
		
	}
	
}
