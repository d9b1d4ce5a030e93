/*
 * Prints a summary invoice covering several documents for one customer over a date range. The
 * constructor collects everything printing needs: the address text, the customer's language and
 * UID number, the logo flag, the documents as ZMRPosition rows, and per-rate VAT totals in
 * TotalUST. Print is then called once per page. Page 1 draws the logo and address and resets the
 * running state. Each page lists as many documents as fit, and iIndex carries the position to the
 * next call. Once all rows are drawn, the footer with VAT totals and the due amount FälligerBetrag
 * goes at the bottom of the page, or onto a new page if it does not fit. ZMRPosition parses one
 * document's VAT breakdown from text.
 */
using System;
using System.Drawing;
using System.Collections;
using DAL.Common.Reports;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Konfiguration;
using DAL.Artikel;
using DAL.Auftrag;


namespace DAL.Auftragsbearbeitung.Reports
{
	/// <summary>
	/// Zusammenfassende Monatsrechnung
	/// </summary>
  public class ZusammenfassendeRechnung: MLReportInterne
  {
    /// <summary>
    /// Source of the database connection, table names, logo path and the configured form texts used
    /// throughout printing.
    /// </summary>
    protected FirmenDaten fd;
    private bool PrintFirmenLogo=false;
    private string Anschrift="";
    private string UIDNummerAnschrift="";
    private System.Drawing.Point FensterkuvertMargin;
    private string Druckdatum="";
    private string Rechnungsdatum="";
    /// <summary>
    /// Running sum of rounded document totals. It is reset on page 1 and grows across pages, so the
    /// footer shows the total of all documents.
    /// </summary>
    private double FälligerBetrag=0;
    private string Währung="";
    private DAL.Kontakt.KontaktItemView Kontakt;
    private ZMRPosition[] oplist;
    /// <summary>
    /// Keyed by VAT rate. A SortedList keeps keys ascending, so the footer lists rates from lowest
    /// to highest.
    /// </summary>
    private System.Collections.SortedList TotalUST=new SortedList();
    /// <summary>
    /// Language number passed to every form text lookup. It stays 0 when the customer's extra data
    /// cannot be read.
    /// </summary>
    private int Sprache=0;
    private DateTime vonDatum;
    private DateTime bisDatum;

    #region "Konstruktoren"


	  /// <summary>
	  /// Builds all print state up front, so Print only lays out data and reads no contact data
	  /// itself.
	  /// </summary>
	  public ZusammenfassendeRechnung(DAL.Kontakt.KontaktItemView kiv, System.DateTime Rechnungsdatum,System.Collections.ArrayList OP,
		  FirmenDaten fd, string Währung, DateTime VonDatum, DateTime BisDatum): base(Drucker.Standarddrucker)
	  {
		  this.fd=fd;
		  this.Kontakt=kiv;
		  this.Überschrift="";
		  Listenbeschreibung="";
      vonDatum = VonDatum;
      bisDatum = BisDatum;


      // Loads the document configuration, which supplies the logo flag below.
      DAL.Konfiguration.Konfiguration kfg=new DAL.Konfiguration.Konfiguration(fd.Database.ServerConnection,fd.Tabellennamen);

      kfg.Refresh(KonfigurationKennung.Belegkonfiguration,0);


      DAL.Konfiguration.BelegKonfigurationItem belkfg;
      // Any failure while reading the logo setting falls back to printing no logo instead of
      // aborting the report.
      try
      {
        belkfg=new BelegKonfigurationItem(kfg);
        PrintFirmenLogo=belkfg[BelegKonfigId.Firmenlogo];

      }
      catch
      {
        this.PrintFirmenLogo=false;
      }


      // Empty parts are skipped along with their separator. For example, Land "D", PLZ "12345",
      // Ort "X" gives the last line "D-12345 X".
      if(this.Kontakt.Anrede!="")
        Anschrift=this.Kontakt.Anrede+"\n";
      if(this.Kontakt.Titel!="")
        Anschrift+=this.Kontakt.Titel+"\n";
      if(this.Kontakt.Vorname!="")
        Anschrift+=this.Kontakt.Vorname+" ";
      if(this.Kontakt.Zuname!="")
        Anschrift+=this.Kontakt.Zuname+"\n";
      if(this.Kontakt.Name2!="")
        Anschrift+=this.Kontakt.Name2+"\n";
      if(this.Kontakt.Name3!="")
        Anschrift+=this.Kontakt.Name3+"\n";
      if(this.Kontakt.Strasse!="")
        Anschrift+=this.Kontakt.Strasse+"\n";
      if(this.Kontakt.Land!="")
        Anschrift+=this.Kontakt.Land+"-";
      if(this.Kontakt.PLZ!="")
        Anschrift+=this.Kontakt.PLZ+" ";
      if(this.Kontakt.Ort!="")
        Anschrift+=this.Kontakt.Ort;

      // Both dates are formatted once, with the current culture's short date format.
      Druckdatum=System.DateTime.Now.ToShortDateString();
      this.Rechnungsdatum=Rechnungsdatum.ToShortDateString();

      this.Währung=Währung;

      // Loads the full contact record, because language and UID number are only reached through
      // its customer extra data. Any exception there leaves language 0 and no UID line.
      DAL.Kontakt.Kontakt kont=new DAL.Kontakt.Kontakt(this.fd);

      kont.Refresh(this.Kontakt.Nummer,DAL.Common.DBAL.FetchDirection.Both);
      try
      {
        this.Sprache=kont.Kundenzusatzdaten.Sprache.Nummer;
        this.UIDNummerAnschrift=kont.Kundenzusatzdaten.UID_NR;
      }
      catch
      {
        this.Sprache=0;
        this.UIDNummerAnschrift="";
      }
      
      // Copies the list into an array. Each element must be a ZMRPosition, or the cast throws
      // InvalidCastException.
      this.oplist=new ZMRPosition[OP.Count];

      for(int i=0;i<OP.Count;i++)
      {
        oplist[i]=(ZMRPosition )OP[i];
      }


      // Merges VAT lines of all documents by rate, summing nets. Example: rate 20 with nets 100
      // and 50 gives one entry with net 150 at rate 20. The first line for a rate is stored as the
      // given object; later lines replace it with a new USTPosition.
      foreach(ZMRPosition zp in oplist)
      {
        foreach(USTPosition ustp in zp.USTPositionen)
        {
          if(this.TotalUST.ContainsKey(ustp.Umsatzsteuer))
            this.TotalUST[ustp.Umsatzsteuer]=new USTPosition(((USTPosition)this.TotalUST[ustp.Umsatzsteuer]).Netto+ustp.Netto,ustp.Umsatzsteuer);
          else
            this.TotalUST.Add(ustp.Umsatzsteuer,ustp);
          

        }
      }
      // Window-envelope offset; Print uses it as the anchor for the address block and for the
      // start of the body on page 1.
      this.FensterkuvertMargin=StorablePageSettings.GetFensterkuvertMargin(Firmenbezeichnung);
    }
	  /// <summary>
	  /// Runs the main constructor first, then overrides the configured logo flag with the caller's
	  /// choice.
	  /// </summary>
	  public ZusammenfassendeRechnung(DAL.Kontakt.KontaktItemView kiv, System.DateTime Rechnungsdatum,System.Collections.ArrayList OP,
		  FirmenDaten fd, string Währung, DateTime VonDatum, DateTime BisDatum, bool DruckFirmenLogo): this(kiv,Rechnungsdatum,OP,fd,Währung, VonDatum, BisDatum)
	  {
		  this.PrintFirmenLogo=DruckFirmenLogo;
	  }



    #endregion



    #region "Report Events"

    /// <summary>
    /// Returns true when another page is needed and false when the footer has been printed. Rows
    /// resume at iIndex on the next call.
    /// </summary>
    protected override bool Print(int Pagenumber)
    {

      // Column roles follow how rows are filled below: 0 document number, 1 date, 2 net, 3 net
      // sign, 4 rate, 5 VAT amount, 6 VAT sign, 7 currency, 8 total, 9 total sign.
      this.Spalten=new Spalte[ 10];
    
      this.Spalten[0] = new Spalte(this.fd.Konfigurationen.Formulartext(170,this.Sprache).Wert.Trim(), 25.0F, true, false, MLReport.sfRight);
      this.Spalten[1] = new Spalte(this.fd.Konfigurationen.Formulartext(112,this.Sprache).Wert.Trim(), 25.0F, true, false, MLReport.sfRight);
      this.Spalten[2] = new Spalte(this.fd.Konfigurationen.Formulartext(136,this.Sprache).Wert.Trim(), 35.0F, false, MLReport.sfRight);
      this.Spalten[3] = new Spalte("",2.0F, false, MLReport.sfRight);
      this.Spalten[4] = new Spalte(this.fd.Konfigurationen.Formulartext(137,this.Sprache).Wert.Trim(), 20.0F, false, MLReport.sfRight);
      this.Spalten[5] = new Spalte(this.fd.Konfigurationen.Formulartext(138,this.Sprache).Wert.Trim(), 30.0F, false, MLReport.sfRight);
      this.Spalten[6] = new Spalte("",2.0F, false, MLReport.sfRight);
		  this.Spalten[7] = new Spalte("", 10f, false, MLReport.sfLeftTrim);
      this.Spalten[8] = new Spalte(this.fd.Konfigurationen.Formulartext(150,this.Sprache).Wert.Trim(), 35.0F, false, MLReport.sfRight);
      this.Spalten[9] = new Spalte("",2.0F, false, MLReport.sfRight);


      this.Scale();

      string Compress=default(string);
      float RealY=Margins.Top;

      // Page 1 only: also resets FälligerBetrag and iIndex, so printing again starts from the
      // first document with a zero sum.
      if(Pagenumber == 1)
      {
        
        if(this.PrintFirmenLogo)
        {
          // The logo is drawn only when a path is set and the file exists. A missing file is
          // silently skipped.
          if(fd.FirmenLogoDatei!="" && System.IO.File.Exists(fd.FirmenLogoDatei))
          {
            this.DrawLogo(new Bitmap(fd.FirmenLogoDatei));
          
          }
        }


        //****************************************************
        //*** Anschrift & Rechenungs()-/Lieferid & Bemerkung
        //****************************************************
        this.FälligerBetrag=0;

        float h=TextHeight(this.Anschrift,MLReport.StandardFontBig);

        // The address is drawn ending at the envelope Y (it starts at y-h). The UID line sits one
        // small-font line plus 5 units above it.
        float y=this.FensterkuvertMargin.Y;

        float x=this.FensterkuvertMargin.X;

        if(this.UIDNummerAnschrift!="")
          this.DrawTextLine(this.fd.Konfigurationen.Formulartext(125,this.Sprache).Wert.Trim()+UIDNummerAnschrift,
            MLReport.SmallFont, x, y-h-TextHeight("U",MLReport.SmallFont)-5);
         

        
        this.DrawTextBlock(this.Anschrift, MLReport.StandardFontBig, x, y-h, 90, 0, ref Compress);


        // The body on page 1 starts at the envelope Y, not at the top margin.
        RealY=y;
        iIndex=0;
      }

      RealY+=15;

      //**************************************************************
      //*** Überschrift
      //**************************************************************

      RealY=this.DrawTextLine(this.fd.Konfigurationen.Formulartext(171,this.Sprache).Wert.Trim(),MLReport.ÜberschriftFont,RealY,MLReport.sfCenter);



      RealY+=6;

      string Bemerkung;
      // The configured remark appears only on page 1 and is skipped when its text is empty.
      if(Pagenumber==1)
      {
        Bemerkung=this.fd.Konfigurationen.Formulartext(174,this.Sprache).Wert.Trim();

        if(Bemerkung!="")
        {
          RealY=this.DrawTextBlock(Bemerkung, MLReport.SmallFont, RealY, ref Compress);
          RealY+=6;
        }
      }
      // Info line with customer number, invoice date and the von–bis period.
      string s=this.fd.Konfigurationen.Formulartext(103,this.Sprache).Wert.Trim()+":  "+
        this.Kontakt.Nummer+"       "+this.fd.Konfigurationen.Formulartext(112,this.Sprache).Wert.Trim()+":  "+
        this.Rechnungsdatum+"       "+this.fd.Konfigurationen.Formulartext(172,this.Sprache).Wert.Trim()+"  "+vonDatum.ToShortDateString()+" - "+bisDatum.ToShortDateString();

      float alt_y = RealY;

      RealY=this.DrawTextLine(s,MLReport.StandardFont,RealY,MLReport.sfLeft);

      if(Pagenumber>1) RealY = alt_y;

      //*************************************************************
      //***  Kopf
      //***********************************************************
      RealY=DrawPageHeader(RealY,this.fd.Konfigurationen.Formulartext(132,this.Sprache).Wert.Trim(),this.fd.Konfigurationen.Formulartext(133,this.Sprache).Wert.Trim());

      //*** MwStposition
      //********************************
      while(iIndex<=oplist.GetUpperBound(0))
      {
        ZMRPosition op=this.oplist[iIndex];

        // Checks that all VAT lines of a document fit before drawing any of them, so a document's
        // rows are never split across pages. If they do not fit, the page is closed with a line
        // and printing continues on the next page at the same iIndex.
        if(RealY+TextHeight(MLReport.StandardFont)*op.USTPositionen.Length > Margins.Bottom)
        {
          RealY=this.DrawHorizontalLine(RealY);
          return true;
        }


        // A document with three rates takes three rows. Number, date and net appear only on the
        // first row, and the total only on the last.
        for(int j=0;j<op.USTPositionen.Length;j++)
        {
          USTPosition pos=op.USTPositionen[j];
          object[] p={"","","","","","","","","",""};

          if(j==0)
          {
            p[0]=op.Belegnummer;
            p[1]=op.Belegdatum.ToShortDateString();
            // Amounts are printed as absolute values with "-" in the neighbouring narrow column.
            // For example, net -12.5 gives p[2] = BetragString(12.5) and p[3] = "-".
            p[2]=BetragString(Math.Abs(op.NettoWert));
            p[3]=op.NettoWert<0?"-":"";

          }

          p[4]=BetragString(pos.Umsatzsteuer);
          p[5]=BetragString(Math.Abs(pos.Umsatzsteuerbetrag));
          p[6]=pos.Umsatzsteuerbetrag<0?"-":"";
          p[7]="";
          if(j==op.USTPositionen.Length-1)
          {
            p[8]=BetragString(Math.Abs(op.Auftragswert));
            p[9]=op.Auftragswert<0?"-":"";
          }

          RealY=this.DrawItemsLine(p,MLReport.StandardFont,RealY);

        }
        // Each document total is rounded to 2 decimals before summing. For example, 19.994 adds
        // 19.99.
        FälligerBetrag+=System.Math.Round(op.Auftragswert,2);

        iIndex++;

      }

      //*********************************
      //** Fussteil
      //***************************************
      RealY+=5;
      float TotalHeight=0;
      // Footer lines: 1 for the currency row. One rate adds 1 more, giving 2. With n rates, n
      // lines plus 1 for the rule are added; for example, 3 rates give 5. The height is that count
      // times the line height plus 20, plus the signature and licensee text.
      int linecount=1;//für die Währung

      if(this.TotalUST.Count==1)//es gibt nur eine Umsatzsteuer
        linecount++;
      else
      {
        linecount+=this.TotalUST.Count;
        linecount++;//horizontale Linie
      }

      TotalHeight=this.TextHeight(MLReport.StandardFont)*(linecount)+20;
    
    
      string Signatur="";

      float SignaturHeight=base.TextHeight(Signatur,base.Margins.Width, MLReport.SmallFont);


	    float LizenznehmerHeight = this.TextHeight(MLReport.Lizenznehmer, base.Margins.Width,MLReport.StandardFont);

		  TotalHeight+=SignaturHeight+LizenznehmerHeight;

      // If the footer does not fit, the next call prints it on a new page. All rows are done then,
      // so the loop is skipped. Otherwise the footer is pinned so it ends at the bottom margin.
      if(RealY+TotalHeight > Margins.Bottom)
        return true;//neue Seite
      else
        RealY=Margins.Bottom-TotalHeight;
    
    
      // The footer column set uses the same widths as the body (25,25,35,2,20,30,2,10,35,2), so
      // totals line up under the document columns.
      DAL.Common.Reports.Spalte[] sp=new Spalte[10];
    
      sp[0] = new Spalte("", 25.0F, true,MLReport.sfRight);
      sp[1] = new Spalte("", 25.0F, true,MLReport.sfRight);
      sp[2] = new Spalte(this.fd.Konfigurationen.Formulartext(136,this.Sprache).Wert.Trim(), 35.0F, false,MLReport.sfRight);
      sp[3] = new Spalte("",2.0F, false, MLReport.sfRight);
      sp[4] = new Spalte(this.fd.Konfigurationen.Formulartext(137,this.Sprache).Wert.Trim(), 20.0F, false,MLReport.sfRight);
      sp[5] = new Spalte(this.fd.Konfigurationen.Formulartext(138,this.Sprache).Wert.Trim(), 30.0F, false,MLReport.sfRight);
      sp[6] = new Spalte("",2.0F, false, MLReport.sfRight);
		  sp[7] = new Spalte("", 10f, false, MLReport.sfLeftTrim);
		  sp[8] = new Spalte(this.fd.Konfigurationen.Formulartext(150, this.Sprache).Wert.Trim(), 35f, false, MLReport.sfRight);
		  sp[9] = new Spalte("", 2f, false, MLReport.sfRight);
    

      
      this.Scale(sp);

      RealY=this.DrawItemsLine(sp, sp, MLReport.StandardFont, RealY);
      RealY+=0.3f;//Abstand wegen der Markierung
      

      object[] Total;
      float IndexRealY;
      
      // With a single rate, net, rate, VAT, currency and due amount share one row. With several
      // rates, each rate gets its own row, followed by a separate currency and due-amount row.
      if(this.TotalUST.Count==1)//die totalUST-Positionen sind nicht ausgewiesen
      {
        Total=new object[]{"","","","","","","","","",""};
      
        USTPosition pos=(USTPosition)this.TotalUST.GetByIndex(0);
      
        
        Total[2]=BetragString(Math.Abs(pos.Netto));
        Total[3]=pos.Netto<0?"-":"";
        Total[4]=BetragString(pos.Umsatzsteuer);
        Total[5]=BetragString(Math.Abs(pos.Umsatzsteuerbetrag));
        Total[6]=pos.Umsatzsteuerbetrag<0?"-":"";
        Total[7]=this.Währung;
        Total[8]=BetragString(Math.Abs(FälligerBetrag));
        Total[9]=FälligerBetrag<0?"-":"";
        
        // Y of the due-amount row. The closing remark (text 173) starts at this Y.
        IndexRealY=RealY;
        RealY=this.DrawItemsLine(sp, Total, MLReport.StandardFont, RealY);

        
      }
      else
      {
      
        for(int i=0;i<this.TotalUST.Count;i++)
        {
          USTPosition pos=(USTPosition)this.TotalUST.GetByIndex(i);
        
          Total=new object[]{"","","","","","","","","",""};
          Total[2]=BetragString(Math.Abs(pos.Netto));
          Total[3]=pos.Netto<0?"-":"";
          Total[4]=BetragString(pos.Umsatzsteuer);
          Total[5]=BetragString(Math.Abs(pos.Umsatzsteuerbetrag));
          Total[6]=pos.Umsatzsteuerbetrag<0?"-":"";

          RealY=this.DrawItemsLine(sp, Total, MLReport.StandardFont, RealY);

        }

      
      


        Total=new object[]{"","","","","","","","","",""};
        Total[7]=this.Währung;
        Total[8]= BetragString(Math.Abs(FälligerBetrag));
        Total[9]= FälligerBetrag<0?"-":"";
      
        IndexRealY=RealY;
        RealY= this.DrawItemsLine(sp, Total, MLReport.StandardFont, RealY);
    
      }
    
      //*** Bemerkung ausgeben
      //**************************
      RealY= this.DrawTextBlock(this.fd.Konfigurationen.Formulartext(173,this.Sprache).Wert.Trim(), MLReport.StandardFont, IndexRealY, ref Compress);
    
      //*** Horizontale Linie der total Spalte & des totalEND-Wert ziehen
  
      float TotalX= Margins.Left;
      // Summing the first seven widths from the left margin gives the X where the currency column
      // starts. The double rule spans columns 7 to 9.
      for(int i=0;i<7;i++)
      {
        TotalX+=sp[i].Width;
      }
    

      float w=sp[7].Width+sp[8].Width+sp[9].Width;//einstellungen der letzten 3 Spalten = Total

      base.DrawHorizontalLine(TotalX, RealY, w);
      // Two rules 0.5 apart form a double underline below the remark block's end Y.
      RealY+=0.5f;
      
      base.DrawHorizontalLine(TotalX, RealY, w);
    
      // Places signature and licensee text so they end exactly at the bottom margin, matching the
      // space reserved in TotalHeight.
      RealY=Margins.Bottom - SignaturHeight - LizenznehmerHeight;//Benutzer-Deklaration

      RealY=base.DrawTextBlock(Signatur, MLReport.SmallFont, RealY, ref Compress);

      RealY= this.DrawTextBlock(MLReport.Lizenznehmer, MLReport.StandardFont, RealY, MLReport.sfRight,ref Compress);


      return false;
    }

    #endregion


  }



  /// <summary>
  /// One summarised document: number, date, total, VAT breakdown, and the signed sum of its nets.
  /// </summary>
  public class ZMRPosition
  {
    public int Belegnummer;
    public System.DateTime Belegdatum;
    public double Auftragswert;
    public USTPosition[] USTPositionen;
    public string Waehrung;
    public double NettoWert;

    /// <summary>
    /// Starts with an empty VAT array rather than null, so the loops over USTPositionen run zero
    /// times.
    /// </summary>
    public ZMRPosition()
    {
      this.Belegnummer=0;
      this.Belegdatum=System.DateTime.Today;
      this.Auftragswert=0;
      this.USTPositionen=new USTPosition[0];
      this.Waehrung="";
      NettoWert=0;
    }

    /// <summary>
    /// The text alternates net and rate entries. Example: "100\n20\n50\n10" gives (net 100, rate
    /// 20) and (net 50, rate 10). Each '\n' and '\r' splits separately, so a "\r\n" pair leaves an
    /// empty entry and double.Parse throws FormatException. An odd trailing entry is ignored.
    /// Parsing uses the current culture.
    /// </summary>
    public void SetUSTPositionen(double _Auftragswert, string USTPos)
    {
      this.Auftragswert = _Auftragswert;
      NettoWert = 0;
      string[] s=USTPos.Split(new char[]{'\n','\r'});
      USTPositionen=new USTPosition[s.Length/2];

      for(int i=0;i<USTPositionen.Length;i++)
      {
        // Every net takes the sign of the total: a negative total makes all nets negative,
        // otherwise all are positive regardless of the parsed sign.
        if(Auftragswert<0)
        {
          USTPositionen[i]=new USTPosition(- Math.Abs(double.Parse(s[2*i])),double.Parse(s[2*i+1]));
        }
        else
        {
          USTPositionen[i]=new USTPosition(Math.Abs(double.Parse(s[2*i])),double.Parse(s[2*i+1]));
        }
        NettoWert += USTPositionen[i].Netto;
      }

      // Without any pair (an empty string splits into one empty entry, giving 0 positions), the
      // whole total becomes one line at rate 0. NettoWert stays 0 in this case.
      if(USTPositionen.Length == 0)
      {
        USTPositionen = new USTPosition[1];
        USTPositionen[0] = new USTPosition(Auftragswert, 0);
      }

    }
  }
}
