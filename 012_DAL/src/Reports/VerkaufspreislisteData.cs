/*
 * Plain data holders for the sales price list. VerkaufsPreise holds one quantity tier with a
 * discount and price. VerkaufspreislisteData holds one article row with its product group, price,
 * quantity units, beer tax, article id and code. Each property reads and writes its backing field
 * directly, with no checks or conversions.
 */
using DAL.Common.DBAL;
using DAL.Common.Reports;
using DAL.Konstante;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Kontakt;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Warengruppe;
using DAL.Konfiguration;
using DAL.Inventur;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// Daten für den VerkaufsPreise-Report
	/// </summary>
  public class VerkaufsPreise
  {
    /// <summary>
    /// Both quantity bounds start at -1 rather than 0. Discount and price start at 0.
    /// </summary>
    public double BisMenge = -1;
    public double AbMenge = -1;
    public double Konditionenrabatt = 0;
    public double Preis = 0;

		public VerkaufsPreise()
		{
		}
  }

  /// <summary>
  /// One article row of the sales price list. The product group number and the article id are kept
  /// as strings.
  /// </summary>
  public class VerkaufspreislisteData
  {
    private string artikelnummer;
    private string artikelbezeichnung;
    private string matchcode;
    private string warengruppenummer;
    private string warengruppebezeichnung;
    private double verkaufspreis;
    private double menge;
    private string vrmengeeinheit;
    private double vpmenge;
    private string vpmengeeinheit;
    private double biersteuer;
    private string artikelid;
    private string artikelcode;

    /// <summary>
    /// Strings start as "" and numbers as 0, so the getters return non-null values until a setter
    /// assigns null.
    /// </summary>
    public VerkaufspreislisteData()
    {
      warengruppenummer = "";
      warengruppebezeichnung = "";
      artikelnummer = "";
      artikelbezeichnung = "";
      matchcode = "";
      verkaufspreis = 0;
      menge = 0;
      vrmengeeinheit = "";
      vpmenge = 0;
      vpmengeeinheit = "";
      biersteuer = 0;
      artikelid = "";
      artikelcode = "";
    }

    /// <summary>
    /// The setter accepts any value, including null or an empty string, unchanged.
    /// </summary>
    public string Warengruppenummer
    {
      get{return warengruppenummer;}
      set{warengruppenummer = value;}
    }
    public string Warengruppebezeichnung
    {
      get{return warengruppebezeichnung;}
      set{warengruppebezeichnung = value;}
    }
    public string Artikelnummer
    {
      get{return artikelnummer;}
      set{artikelnummer = value;}
    }
    public string Artikelbezeichnung
    {
      get{return artikelbezeichnung;}
      set{artikelbezeichnung = value;}
    }
    public string MatchCode
    {
      get{return matchcode;}
      set{matchcode = value;}
    }
    public double Verkaufspreis
    {
      get{return verkaufspreis;}
      set{verkaufspreis = value;}
    }
    public double Menge
    {
      get{return menge;}
      set{menge = value;}
    }
    public string VRMengeeinheit
    {
      get{return vrmengeeinheit;}
      set{vrmengeeinheit = value;}
    }
    public double VPMenge
    {
      get{return vpmenge;}
      set{vpmenge = value;}
    }
    public string VPMengeeinheit
    {
      get{return vpmengeeinheit;}
      set{vpmengeeinheit = value;}
    }
    public double Biersteuer
    {
      get{return biersteuer;}
      set{biersteuer = value;}
    }
    public string ArtikelID
    {
      get{return artikelid;}
      set{artikelid = value;}
    }
    public string Artikelcode
    {
      get{return artikelcode;}
      set{artikelcode = value;}
    }
  }
}
