/*
 * Lets the user record stocktaking counts for one count date, editing one row of an inventory list
 * at a time per article, storage location and production ID. InitViewLists fills the date, sort
 * and storage combo boxes and the article lookup; changing the date or sort order reloads the list
 * from the company data. Choosing a list row, an article, a storage location or a production ID
 * loads the matching row into _AktuelleInventurZeile, the single record that the input boxes are
 * bound to. If no row matches, a new one can be inserted by SQL built from the article master
 * data, after which the list is reloaded and the row is looked up again. A file import runs the
 * same lookup-or-insert for each record in the file and writes the file quantity into the row.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Teslab.OwnerDataListView;
using Teslab.AutoScalePanel;
using System.Data;

using DBAL.SQL.Client;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Auftragsbearbeitung;
using DAL.Artikel;
using DAL.Artikel.Forms;
using DAL.Firmendaten;
using DAL.Firmendaten.Forms;
using DAL.Stammdaten;
using DAL.Stammdaten.Forms;
using DAL.Inventur;

namespace DAL.Inventur.Forms
{
  public class InventurControl : ControlBaseFirmenDaten
  {
    /// <summary>
    /// The one inventory record the input boxes bind to and that Save writes. Its Empty state
    /// decides whether UpdateView enables the edit fields and whether BindToData binds anything.
    /// After each insert it is replaced by a fresh instance, so a failed lookup leaves it empty
    /// rather than still holding the previous row.
    /// </summary>
    private Inventur _AktuelleInventurZeile = null;

    #region control events
    /// <summary>
    /// Builds only the controls: no menu entries are added and no current record is created. The
    /// FirmenDaten constructor below sets up both.
    /// </summary>
    public InventurControl() : base((FirmenDaten)null) 
    {
      InitializeComponent();
	  }
    
    public InventurControl(FirmenDaten fd) : base(fd)
    {
      InitializeComponent();

      // F3 and F4 move the list selection, F6 saves the current row and Alt+F6 starts the file
      // import.
      AddMenuItem(new MenuItem("Rückwärts", new EventHandler(Backward_Click), Shortcut.F3));
      AddMenuItem(new MenuItem("Vorwärts", new EventHandler(Forward_Click), Shortcut.F4));
      AddMenuItem(new MenuItem("Speichern", new EventHandler(Save_Click), Shortcut.F6));
      AddMenuItem(new MenuItem("Datei verarbeiten", new EventHandler(TextDateiVerarbeiten), Shortcut.AltF6));
  
      // Starts with an empty record, so UpdateView keeps the edit fields disabled until a row is
      // chosen.
      _AktuelleInventurZeile = new Inventur((FirmenStammdaten)_FirmenDaten);
 	  }

    protected override void OnCreateControl()
    {
      // The current record is handed to the base as its state item before base.OnCreateControl
      // runs its own setup.
      _AktuellesDALStateItem = _AktuelleInventurZeile;

      // Joins the article number box, the matchcode box and the description label so that both
      // boxes resolve to one ArtikelView. The view is reset to KeinArtikel before the
      // ArtikelChanged handler is attached, so that reset cannot start a lookup.
      _JoinedArtikelTextBoxes = new JoinedArtikelTextBoxes(TextBoxArtikelnummer, TextBoxMatchCode, LabelArtikelbezeichnung); 
      _JoinedArtikelTextBoxes.ArtikelView = ArtikelItemView.KeinArtikel;
      _JoinedArtikelTextBoxes.ArtikelChanged += new EventHandler(ArtikelChanged);
    
      base.OnCreateControl();
    }


    #region events
    /// <summary>
    /// Does nothing for an empty record. EndCurrentEdit pushes pending values from the bound boxes
    /// into the record before Update writes it, and the list is then rebuilt so it shows the saved
    /// values.
    /// </summary>
    protected virtual void Save_Click(object sender, System.EventArgs e)
    {
      if(_AktuelleInventurZeile.Empty)
        return;
      EndCurrentEdit();
      _AktuelleInventurZeile.Update();
      
      UpdateView();
      UpdateInventurListe(null, null);
    }

    /// <summary>
    /// Moves the list selection one row forward and returns focus to the Lagerplatz box, ready for
    /// the next entry.
    /// </summary>
    private void Forward_Click(object sender, System.EventArgs e)
    {
      InventurItemListView.SelectedItem = InventurItemListView.SelectedItem + 1;
      TextBoxLagerplatz.Select();
    }

    private void Backward_Click(object sender, System.EventArgs e)
    {
      InventurItemListView.SelectedItem = InventurItemListView.SelectedItem - 1;
      TextBoxLagerplatz.Select();
    }

    /// <summary>
    /// Bindings are removed before Refresh loads the newly selected row into the existing record,
    /// then added again, so the boxes show the new row's values.
    /// </summary>
    private void InventurItemListView_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      ClearDataBindings();
      _AktuelleInventurZeile.Refresh(InventurItemListView.SelectedInventurItem);
      SetupDataBindings();
      UpdateView();
  	}

    /// <summary>
    /// Both the date and the sort combo boxes are wired to this method. If no date is selected, the
    /// cast of a null item throws and Stichtag stays at DateTime.MaxValue. If no sort entry exists
    /// yet, for example while InitViewLists has just set the date, WGArtikel is used.
    /// </summary>
    private void UpdateInventurListe(object sender, System.EventArgs e)
    {
      DateTime Stichtag = DateTime.MaxValue;
      try
      {
        Stichtag = (DateTime)ComboBoxInventurstichtag.SelectedItem;
      }
      catch(Exception)
      {
      }
      Sortierkriterium Sortier = ComboBoxSortierung.SelectedItem as Sortierkriterium;
      InventurViewListSortColumns SortColumn = Sortier != null ? Sortier.SortColumn : InventurViewListSortColumns.WGArtikel;

      InventurItemListView.InventurViewList = _FirmenDaten.InventurViewList(Stichtag);
      InventurItemListView.InventurViewList.SortColumn = SortColumn;
    }

    /// <summary>
    /// Runs both when the joined article boxes report a new article and when the storage combo box
    /// changes. CancelCurrentEdit drops unsaved input on the previous row before the record is
    /// switched. The linear search takes the first row whose article number and storage number both
    /// match; if the list has three rows and only the second matches, index 1 becomes the
    /// selection.
    /// </summary>
    private void ArtikelChanged(object sender, EventArgs e)
    {
      CancelCurrentEdit();
      ClearDataBindings();

      ArtikelItemView Artikel = null;
      
      Artikel = _JoinedArtikelTextBoxes.ArtikelView;
      bool Artikelgefunden = false;

      // prüfen ob es einen Satz für den Artikel und das Lager gibt, wenn ja setzten
      for(int i=0;i<InventurItemListView.InventurViewList.Count;i++)
      {
        InventurItemView InventurView = (InventurItemView)InventurItemListView.InventurViewList[i];
        if((InventurView.Artikelnummer == Artikel.ArtikelnummerView) &&
          (InventurView.Lager == ComboBoxLager.SelectedKonstanteNummer))
          {
            _AktuelleInventurZeile.Refresh(InventurView);
            InventurItemListView.SelectedItem = i;
            Artikelgefunden = true;
            break;
          }
      }
      // Offers to create a row only when the search failed and an actual article is chosen;
      // KeinArtikel is the placeholder for "no article" and is compared by reference.
      if(!Artikelgefunden && Artikel != null && Artikel != ArtikelItemView.KeinArtikel)
      {
        DialogResult Result = MessageBox.Show("Für den gewählten Artikel gibt es am angegebenen Lager keinen Inventursatz!\nSoll ein neuer Inventursatz angelegt werden?", "Inventurerfassung", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if(Result == DialogResult.Yes)
        {
          // The new row's ID is generated here, but the row is found again afterwards by article
          // number and storage number, not by this ID.
          Guid NewInventurIDGuid = Guid.NewGuid();

          DateTime Stichtag = DateTime.MaxValue;
          try
          {
            Stichtag = (DateTime)ComboBoxInventurstichtag.SelectedItem;
          }
          catch(Exception)
          {
          }

          // Copies article number, matchcode, part number, description (cut to 1000 characters)
          // and Lagerplatz from the article. Warengruppe is taken from the constants row that the
          // JOIN matches. Bestand, Inventurbestand and Abwertung start at 0; Einstandspreis and
          // InventurPreis both start at the article's Einstandspreis, with NULL becoming 0.
          // Bemerkung and ProduktionsID start empty. Both dates are written as text with
          // DateTime.ToString. If the article has no matching constants row, the SELECT yields
          // nothing and no row is inserted.
          string CommandString = 
            "INSERT INTO $INVENTUR$" + 
            "([ID], [ArtikelID], [LagerID], [Warengruppe], [Artikelnummer], [MatchCode], [Teilenummer], [Bezeichnung], [Lagerplatz], [Stichtag], [Datum], [Bestand]," + 
            " [Einstandspreis], [Inventurbestand], [InventurPreis], [Abwertung], [Bemerkung]" + 
            ", [ProduktionsID])" +
            " SELECT" + 
            " '" + NewInventurIDGuid.ToString() + "'" +       //[ID], 
            ", a.ID" +                                        //[ArtikelID], 
            ", '" + ((KonstanteItemView)ComboBoxLager.SelectedKonstante).ID.ToString() + "'" +    // [LagerID], 
            " , wg.Nummer" +                                  // [Warengruppe],
            ", a.Artikelnummer" +                             // [Artikelnummer], 
            ", a.Matchcode" +                                 // [MatchCode], 
            ", a.Teilenummer" +                               // [Teilenummer], 
            ", left(a.Bezeichnung, 1000)" +                              // [Bezeichnung], 
            ", a.Lagerplatz" +                                // [Lagerplatz], 
            ", '" + Stichtag.ToString() + "'" +               // [Stichtag], 
            ", '" + DateTimeBelegdatum.Value.ToString() + "'" +  // akt Datum                              // [Datum], 
            ", 0" +                                           // [Bestand], 
            ", ISNULL(a.Einstandspreis, 0)" +                 // [Einstandspreis], 
            ", 0" +                                           // [Inventurbestand], 
            ", ISNULL(a.Einstandspreis, 0)" +                 // [InventurPreis], 
            ", 0" +                                           // [Abwertung], 
            ", ''" + 
            ", ''" +    
            " FROM $ARTIKEL$ a" + 
            " JOIN $KONSTANTEN$ wg on a.Warengruppe = wg.ID" + 
            " where a.ID = '" + ((ArtikelItemView)Artikel).ID.ToString() + "'" +
            " GO";

          // Replaces the $...$ placeholders with the real table names before the script is run on
          // the server connection.
          CommandString = ((FirmenStammdaten)_FirmenDaten).Tabellennamen.ReplaceTablenames(CommandString);
          ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection.ExecuteSQLScript(CommandString);
            
          // Reloads the list for the same date so the new row is part of it before the search
          // below.
          InventurItemListView.InventurViewList = _FirmenDaten.InventurViewList(Stichtag);

          // A fresh record, so that if the new row is not found it stays empty instead of keeping
          // the old contents.
          _AktuelleInventurZeile = new Inventur((FirmenStammdaten)_FirmenDaten);

          for(int i=0;i<InventurItemListView.InventurViewList.Count;i++)
          {
            InventurItemView InventurView = (InventurItemView)InventurItemListView.InventurViewList[i];
            if((InventurView.Artikelnummer == Artikel.ArtikelnummerView) &&
              (InventurView.Lager == ComboBoxLager.SelectedKonstanteNummer))
              {
                _AktuelleInventurZeile.Refresh(InventurView);
                InventurItemListView.SelectedItem = i;
                Artikelgefunden = true;
                break;
              }
          }
        }
      }

      SetupDataBindings();
      UpdateView();
    }

    /// <summary>
    /// Wired to the production ID box's Leave event and acts only if the text was changed by the
    /// user. The search also matches ProduktionsID, so the same article and storage location can
    /// have several rows that differ only by production ID.
    /// </summary>
    private void ProduktionsIDChanged(object sender, EventArgs e)
    {
      if(TextBoxProduktionsID.Modified)
      {
        // The typed text is read before the edit is canceled and the bindings are removed, so the
        // lookup uses what the user entered, whatever those steps do to the box.
        string NewProduktionsID = TextBoxProduktionsID.Text; 

        CancelCurrentEdit();
        ClearDataBindings();

        ArtikelItemView Artikel = null;

        Artikel = _JoinedArtikelTextBoxes.ArtikelView;
        bool Artikelgefunden = false;

        // prüfen ob es einen Satz für den Artikel und das Lager gibt, wenn ja setzten
        for(int i=0;i<InventurItemListView.InventurViewList.Count;i++)
        {
          InventurItemView InventurView = (InventurItemView)InventurItemListView.InventurViewList[i];
          if((InventurView.Artikelnummer == Artikel.ArtikelnummerView) &&
            (InventurView.Lager == ComboBoxLager.SelectedKonstanteNummer) &&
            (InventurView.ProduktionsID == NewProduktionsID))
          {
            _AktuelleInventurZeile.Refresh(InventurView);
            InventurItemListView.SelectedItem = i;
            Artikelgefunden = true;
            break;
          }
        }
        if(!Artikelgefunden && Artikel != null && Artikel != ArtikelItemView.KeinArtikel)
        {
          DialogResult Result = MessageBox.Show("Für den gewählten Artikel gibt es am angegebenen Lager keinen Inventursatz!\nSoll ein neuer Inventursatz angelegt werden?", "Inventurerfassung", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if(Result == DialogResult.Yes)
          {
            Guid NewInventurIDGuid = Guid.NewGuid();

            DateTime Stichtag = DateTime.MaxValue;
            try
            {
              Stichtag = (DateTime)ComboBoxInventurstichtag.SelectedItem;
            }
            catch(Exception)
            {
            }

            string CommandString = 
              "INSERT INTO $INVENTUR$" + 
              "([ID], [ArtikelID], [LagerID], [Warengruppe], [Artikelnummer], [MatchCode], [Teilenummer], [Bezeichnung], [Lagerplatz], [Stichtag], [Datum], [Bestand]," + 
              " [Einstandspreis], [Inventurbestand], [InventurPreis], [Abwertung], [Bemerkung]" + 
              ", [ProduktionsID])" +
              " SELECT" + 
              " '" + NewInventurIDGuid.ToString() + "'" +       // [ID] 
              ", a.ID" +                                        // [ArtikelID] 
              ", '" + ((KonstanteItemView)ComboBoxLager.SelectedKonstante).ID.ToString() + "'" +    // [LagerID] 
              " , wg.Nummer" +                                  // [Warengruppe]
              ", a.Artikelnummer" +                             // [Artikelnummer] 
              ", a.Matchcode" +                                 // [MatchCode] 
              ", a.Teilenummer" +                               // [Teilenummer] 
              ", left(a.Bezeichnung, 1000)" +                              // [Bezeichnung] 
              ", a.Lagerplatz" +                                // [Lagerplatz] 
              ", '" + Stichtag.ToString() + "'" +               // [Stichtag] 
              ", '" + DateTimeBelegdatum.Value.ToString() + "'" +  // akt Datum                              // [Datum] 
              ", 0" +                                           // [Bestand] 
              ", ISNULL(a.Einstandspreis, 0)" +                 // [Einstandspreis] 
              ", 0" +                                           // [Inventurbestand] 
              ", ISNULL(a.Einstandspreis, 0)" +                 // [InventurPreis] 
              ", 0" +                                           // [Abwertung] 
              ", ''" + 
              ", '" + NewProduktionsID.Replace("'", "''") + "'" +    
              " FROM $ARTIKEL$ a" + 
              " JOIN $KONSTANTEN$ wg on a.Warengruppe = wg.ID" + 
              " where a.ID = '" + ((ArtikelItemView)Artikel).ID.ToString() + "'" +
              " GO";

            CommandString = ((FirmenStammdaten)_FirmenDaten).Tabellennamen.ReplaceTablenames(CommandString);
            ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection.ExecuteSQLScript(CommandString);
            
            InventurItemListView.InventurViewList = _FirmenDaten.InventurViewList(Stichtag);

            _AktuelleInventurZeile = new Inventur((FirmenStammdaten)_FirmenDaten);

            for(int i=0;i<InventurItemListView.InventurViewList.Count;i++)
            {
              InventurItemView InventurView = (InventurItemView)InventurItemListView.InventurViewList[i];
              if((InventurView.Artikelnummer == Artikel.ArtikelnummerView) &&
                (InventurView.Lager == ComboBoxLager.SelectedKonstanteNummer) &&
                (InventurView.ProduktionsID == NewProduktionsID))
              {
                _AktuelleInventurZeile.Refresh(InventurView);
                InventurItemListView.SelectedItem = i;
                Artikelgefunden = true;
                break;
              }
            }
          }
        }

        SetupDataBindings();
        UpdateView();
      }
    }

    /// <summary>
    /// Imports stocktaking quantities from a file. The production ID and the storage location are
    /// read once from the form and used for every record in the file. Found rows get
    /// Inventurbestand set to the file quantity and are written at once with Update. Rows that are
    /// missing are logged, inserted and then found again to receive the quantity.
    /// </summary>
    private void TextDateiVerarbeiten(object sender, System.EventArgs e)
    {
      CancelCurrentEdit();
      ClearDataBindings();

      string ProduktionsIDText = TextBoxProduktionsID.Text; 

      // Stays empty unless the constant looked up below supplies a non-empty value; the empty name
      // is passed to ArtikelBewegungDatei unchanged.
      string Dateiname=""; 
      
      DateTime Stichtag = DateTime.MaxValue;
      int AnzGelesen = 0;
      LabelInfo.Text = "Anzahl Sätze gelesen : " + AnzGelesen.ToString(); 
      LabelInfo.Visible = true;
      // DoEvents lets the label repaint while the import runs on the UI thread.
      Application.DoEvents();
      try
      {
        Stichtag = (DateTime)ComboBoxInventurstichtag.SelectedItem;
      }
      catch(Exception)
      {
      }

      // Only the PCKasse constant with Nummer 2 is used. The loop stops at the first such constant
      // even if its value is empty.
      foreach(KonstanteItemView Konstante in ((FirmenStammdaten)_FirmenDaten).Konstanten[KonstanteKennung.PCKasse])
      {
        if(Konstante.Nummer == 2)
        {
          if(Konstante.wert != "")
            Dateiname = Konstante.wert;
          break;
        }
      }

      ArtikelBewegungDatei Datei = new ArtikelBewegungDatei((FirmenStammdaten)_FirmenDaten, Dateiname, "Inventur", false);
      if(Datei.OK)
      {
        bool EndOfStream = false;
        while(!EndOfStream)
        {
          // The counter goes up before each read, so the label counts read attempts, including the
          // last one.
          AnzGelesen++;
          LabelInfo.Text = "Anzahl Sätze gelesen : " + AnzGelesen.ToString(); 
          Application.DoEvents();
          Datei.LeseSatz();
          // The end flag is taken after the read, so a record read together with the end of the
          // stream is still handled when Datei.OK is true.
          EndOfStream = Datei.EndOfStream;

          if(Datei.OK)
          {
            ArtikelItemView Artikel = Datei.ArtikelItemView;
            bool Artikelgefunden = false;
        
            // prüfen ob es einen Satz für den Artikel und das Lager gibt, wenn ja setzten
            for(int i=0;i<InventurItemListView.InventurViewList.Count;i++)
            {
              InventurItemView InventurView = (InventurItemView)InventurItemListView.InventurViewList[i];
              if((InventurView.Artikelnummer == Artikel.ArtikelnummerView) &&
                (InventurView.Lager == ComboBoxLager.SelectedKonstanteNummer) &&
                (InventurView.ProduktionsID == ProduktionsIDText) )
              {
                _AktuelleInventurZeile.Refresh(InventurView);
                // The bindings were cleared at the start of the import, so the quantity is set
                // directly on the record and written without passing through the input boxes.
                InventurItem Item = (InventurItem)_AktuelleInventurZeile;
                Item.Inventurbestand = Datei.Menge;
                _AktuelleInventurZeile.Update();

                Artikelgefunden = true;
                break;
              }
            }
            if(!Artikelgefunden && Artikel != null && Artikel != ArtikelItemView.KeinArtikel)
            {
              // The log line starts with the raw file record, so each created row can be traced
              // back to its source line.
              Datei.WriteLog(Datei.Satz +  "\tArtikel " + Artikel.ArtikelnummerView + " Inventursatz nicht vorhanden, neu angelegt");

              Guid NewInventurIDGuid = Guid.NewGuid();

              string CommandString = 
                "INSERT INTO $INVENTUR$" + 
                "([ID], [ArtikelID], [LagerID], [Warengruppe], [Artikelnummer], [MatchCode], [Teilenummer], [Bezeichnung], [Lagerplatz], [Stichtag], [Datum], [Bestand]," + 
                " [Einstandspreis], [Inventurbestand], [InventurPreis], [Abwertung], [Bemerkung]" + 
                ", [ProduktionsID])" +
                " SELECT" + 
                " '" + NewInventurIDGuid.ToString() + "'" +       // [ID] 
                ", a.ID" +                                        // [ArtikelID] 
                ", '" + ((KonstanteItemView)ComboBoxLager.SelectedKonstante).ID.ToString() + "'" +    // [LagerID] 
                " , wg.Nummer" +                                  // [Warengruppe]
                ", a.Artikelnummer" +                             // [Artikelnummer] 
                ", a.Matchcode" +                                 // [MatchCode] 
                ", a.Teilenummer" +                               // [Teilenummer] 
                ", left(a.Bezeichnung, 1000)" +                              // [Bezeichnung] 
                ", a.Lagerplatz" +                                // [Lagerplatz] 
                ", '" + Stichtag.ToString() + "'" +               // [Stichtag] 
                ", '" + DateTimeBelegdatum.Value.ToString() + "'" +  // akt Datum                              // [Datum] 
                ", 0" +                                           // [Bestand] 
                ", ISNULL(a.Einstandspreis, 0)" +                 // [Einstandspreis] 
                ", 0" +                                           // [Inventurbestand] 
                ", ISNULL(a.Einstandspreis, 0)" +                 // [InventurPreis] 
                ", 0" +                                           // [Abwertung] 
                ", ''" + 
                ", '" + ProduktionsIDText.Replace("'", "''") + "'" +    
                " FROM $ARTIKEL$ a" + 
                " JOIN $KONSTANTEN$ wg on a.Warengruppe = wg.ID" + 
                " where a.ID = '" + ((ArtikelItemView)Artikel).ID.ToString() + "'" +
                " GO";
              
              CommandString = ((FirmenStammdaten)_FirmenDaten).Tabellennamen.ReplaceTablenames(CommandString);

      
              ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection.ExecuteSQLScript(CommandString);
            
              // Reloads the list so the next file record, and the search just below, can see the
              // new row.
              InventurItemListView.InventurViewList = _FirmenDaten.InventurViewList(Stichtag);

              _AktuelleInventurZeile = new Inventur((FirmenStammdaten)_FirmenDaten);

              for(int i=0;i<InventurItemListView.InventurViewList.Count;i++)
              {
                InventurItemView InventurView = (InventurItemView)InventurItemListView.InventurViewList[i];
                if((InventurView.Artikelnummer == Artikel.ArtikelnummerView) &&
                  (InventurView.Lager == ComboBoxLager.SelectedKonstanteNummer) &&
                  (InventurView.ProduktionsID == ProduktionsIDText) )
                {
                  _AktuelleInventurZeile.Refresh(InventurView);
                  InventurItem Item = (InventurItem)_AktuelleInventurZeile;
                  Item.Inventurbestand = Datei.Menge;
                  _AktuelleInventurZeile.Update();

                  break;
                }
              }
            }
          }
        }
        // Shown once after the loop ends; records that fail the per-record OK check are skipped
        // without a message.
        MessageBox.Show("Datei fertig eingelesen!", "Datei einlesen", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else
      {
        MessageBox.Show(Datei.Meldung, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      // The list is rebuilt whether or not the file could be opened, then the bindings are
      // restored for the current record.
      InventurItemListView.InventurViewList = _FirmenDaten.InventurViewList(Stichtag);

      SetupDataBindings();
      UpdateView();
    }

    #endregion events

    #endregion control events
    
    #region designer code
    protected System.Windows.Forms.Label LabelVonWarengruppe;
    protected System.Windows.Forms.Label label3;
    protected System.Windows.Forms.Label label5;
    protected System.Windows.Forms.Label label7;
    protected System.Windows.Forms.ComboBox ComboBoxInventurstichtag;
    protected System.Windows.Forms.Label label2;
    protected System.Windows.Forms.ComboBox ComboBoxSortierung;
    protected System.Windows.Forms.Label label13;
    protected Teslab.DoubleTextBox.DoubleTextBox TextBoxMenge;
    protected ComboBoxKonstante ComboBoxLager;
    protected TextBox TextBoxLagerplatz;
    protected PreisTextBox TextBoxInventurpreis;
    protected PreisTextBox TextBoxAbwertung;
    protected System.Windows.Forms.Label label1;
    protected System.Windows.Forms.Label label4;
    protected System.Windows.Forms.Label label6;
    protected System.Windows.Forms.TextBox TextBoxBemerkung;
    private System.Windows.Forms.DateTimePicker DateTimeBelegdatum;
    private InventurItemListView InventurItemListView;
    private TextBoxArtikel TextBoxMatchCode;
    protected TextBoxArtikel TextBoxArtikelnummer;
    private System.Windows.Forms.Label LabelArtikelnummer;
    private System.Windows.Forms.Label LabelMachCode;
    private System.Windows.Forms.Label LabelArtikelbezeichnung;
    protected Teslab.AutoScalePanel.AutoScalePanel Panel;
    private JoinedArtikelTextBoxes _JoinedArtikelTextBoxes;
    protected System.Windows.Forms.Label label8;
    private TextBoxProduktionsID TextBoxProduktionsID;
    protected Label LabelInfo;

    /// <summary>
    /// Besides layout, this wires the events the control depends on. Leaving the production ID box
    /// calls ProduktionsIDChanged. Both the date and the sort combo boxes call UpdateInventurListe.
    /// A new storage selection calls ArtikelChanged, and a new list selection loads that row. The
    /// input panel is docked at the top and the list fills the rest.
    /// </summary>
    private void InitializeComponent()
    {
      this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
      this.label8 = new System.Windows.Forms.Label();
      this.TextBoxProduktionsID = new DAL.Artikel.Forms.TextBoxProduktionsID();
      this.LabelArtikelbezeichnung = new System.Windows.Forms.Label();
      this.TextBoxMatchCode = new DAL.Artikel.Forms.TextBoxArtikel();
      this.TextBoxArtikelnummer = new DAL.Artikel.Forms.TextBoxArtikel();
      this.LabelArtikelnummer = new System.Windows.Forms.Label();
      this.LabelMachCode = new System.Windows.Forms.Label();
      this.DateTimeBelegdatum = new System.Windows.Forms.DateTimePicker();
      this.TextBoxBemerkung = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.TextBoxAbwertung = new DAL.Common.Forms.PreisTextBox();
      this.TextBoxInventurpreis = new DAL.Common.Forms.PreisTextBox();
      this.label13 = new System.Windows.Forms.Label();
      this.TextBoxMenge = new Teslab.DoubleTextBox.DoubleTextBox();
      this.ComboBoxSortierung = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.ComboBoxInventurstichtag = new System.Windows.Forms.ComboBox();
      this.ComboBoxLager = new DAL.Konstante.Forms.ComboBoxKonstante();
      this.label7 = new System.Windows.Forms.Label();
      this.TextBoxLagerplatz = new System.Windows.Forms.TextBox();
      this.LabelVonWarengruppe = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.InventurItemListView = new InventurItemListView();
      this.LabelInfo = new System.Windows.Forms.Label();
      this.Panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // Panel
      // 
      this.Panel.Controls.Add(this.LabelInfo);
      this.Panel.Controls.Add(this.label8);
      this.Panel.Controls.Add(this.TextBoxProduktionsID);
      this.Panel.Controls.Add(this.LabelArtikelbezeichnung);
      this.Panel.Controls.Add(this.TextBoxMatchCode);
      this.Panel.Controls.Add(this.TextBoxArtikelnummer);
      this.Panel.Controls.Add(this.LabelArtikelnummer);
      this.Panel.Controls.Add(this.LabelMachCode);
      this.Panel.Controls.Add(this.DateTimeBelegdatum);
      this.Panel.Controls.Add(this.TextBoxBemerkung);
      this.Panel.Controls.Add(this.label6);
      this.Panel.Controls.Add(this.label4);
      this.Panel.Controls.Add(this.label1);
      this.Panel.Controls.Add(this.TextBoxAbwertung);
      this.Panel.Controls.Add(this.TextBoxInventurpreis);
      this.Panel.Controls.Add(this.label13);
      this.Panel.Controls.Add(this.TextBoxMenge);
      this.Panel.Controls.Add(this.ComboBoxSortierung);
      this.Panel.Controls.Add(this.label2);
      this.Panel.Controls.Add(this.ComboBoxInventurstichtag);
      this.Panel.Controls.Add(this.ComboBoxLager);
      this.Panel.Controls.Add(this.label7);
      this.Panel.Controls.Add(this.TextBoxLagerplatz);
      this.Panel.Controls.Add(this.LabelVonWarengruppe);
      this.Panel.Controls.Add(this.label3);
      this.Panel.Controls.Add(this.label5);
      this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
      this.Panel.Location = new System.Drawing.Point(0, 0);
      this.Panel.Name = "Panel";
      this.Panel.Size = new System.Drawing.Size(784, 295);
      this.Panel.TabIndex = 5;
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(16, 168);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(200, 21);
      this.label8.TabIndex = 140;
      this.label8.Text = "Produktions ID";
      // 
      // TextBoxProduktionsID
      // 
      this.TextBoxProduktionsID.Location = new System.Drawing.Point(232, 168);
      this.TextBoxProduktionsID.MaxLength = 30;
      this.TextBoxProduktionsID.Name = "TextBoxProduktionsID";
      this.TextBoxProduktionsID.SearchColumn = DAL.Lagerbuchhaltung.LagermengenViewListSortColumns.ProduktionsID;
      this.TextBoxProduktionsID.Size = new System.Drawing.Size(184, 20);
      this.TextBoxProduktionsID.TabIndex = 75;
      this.TextBoxProduktionsID.Leave += new System.EventHandler(this.ProduktionsIDChanged);
      // 
      // LabelArtikelbezeichnung
      // 
      this.LabelArtikelbezeichnung.Location = new System.Drawing.Point(448, 152);
      this.LabelArtikelbezeichnung.Name = "LabelArtikelbezeichnung";
      this.LabelArtikelbezeichnung.Size = new System.Drawing.Size(320, 40);
      this.LabelArtikelbezeichnung.TabIndex = 138;
      this.LabelArtikelbezeichnung.Text = "Artikelbezeichnung";
      // 
      // TextBoxMatchCode
      // 
      this.TextBoxMatchCode.ArtikelItemView = null;
      this.TextBoxMatchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.TextBoxMatchCode.DefaultValue = null;
      this.TextBoxMatchCode.Location = new System.Drawing.Point(560, 120);
      this.TextBoxMatchCode.MaxLength = 45;
      this.TextBoxMatchCode.Name = "TextBoxMatchCode";
      this.TextBoxMatchCode.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Matchcode;
      this.TextBoxMatchCode.Size = new System.Drawing.Size(128, 20);
      this.TextBoxMatchCode.TabIndex = 60;
      // 
      // TextBoxArtikelnummer
      // 
      this.TextBoxArtikelnummer.ArtikelItemView = null;
      this.TextBoxArtikelnummer.DefaultValue = null;
      this.TextBoxArtikelnummer.Location = new System.Drawing.Point(232, 120);
      this.TextBoxArtikelnummer.MaxLength = 9;
      this.TextBoxArtikelnummer.Name = "TextBoxArtikelnummer";
      this.TextBoxArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Artikelnummer;
      this.TextBoxArtikelnummer.Size = new System.Drawing.Size(100, 20);
      this.TextBoxArtikelnummer.TabIndex = 50;
      this.TextBoxArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // LabelArtikelnummer
      // 
      this.LabelArtikelnummer.Location = new System.Drawing.Point(16, 120);
      this.LabelArtikelnummer.Name = "LabelArtikelnummer";
      this.LabelArtikelnummer.Size = new System.Drawing.Size(200, 23);
      this.LabelArtikelnummer.TabIndex = 136;
      this.LabelArtikelnummer.Text = "Artikelnummer";
      // 
      // LabelMachCode
      // 
      this.LabelMachCode.Location = new System.Drawing.Point(448, 120);
      this.LabelMachCode.Name = "LabelMachCode";
      this.LabelMachCode.Size = new System.Drawing.Size(100, 23);
      this.LabelMachCode.TabIndex = 137;
      this.LabelMachCode.Text = "Matchcode";
      // 
      // DateTimeBelegdatum
      // 
      this.DateTimeBelegdatum.Location = new System.Drawing.Point(232, 72);
      this.DateTimeBelegdatum.Name = "DateTimeBelegdatum";
      this.DateTimeBelegdatum.Size = new System.Drawing.Size(184, 20);
      this.DateTimeBelegdatum.TabIndex = 30;
      // 
      // TextBoxBemerkung
      // 
      this.TextBoxBemerkung.Location = new System.Drawing.Point(232, 264);
      this.TextBoxBemerkung.MaxLength = 20;
      this.TextBoxBemerkung.Name = "TextBoxBemerkung";
      this.TextBoxBemerkung.Size = new System.Drawing.Size(184, 20);
      this.TextBoxBemerkung.TabIndex = 110;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(16, 264);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(200, 23);
      this.label6.TabIndex = 131;
      this.label6.Text = "Bemerkung";
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(16, 240);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(200, 23);
      this.label4.TabIndex = 130;
      this.label4.Text = "Abwertung in %";
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(16, 216);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(200, 23);
      this.label1.TabIndex = 129;
      this.label1.Text = "Inventurpreis";
      // 
      // TextBoxAbwertung
      // 
      this.TextBoxAbwertung.AllowNegativeNumbers = false;
      this.TextBoxAbwertung.Decimal = 2;
      this.TextBoxAbwertung.Location = new System.Drawing.Point(232, 240);
      this.TextBoxAbwertung.Name = "TextBoxAbwertung";
      this.TextBoxAbwertung.Size = new System.Drawing.Size(112, 20);
      this.TextBoxAbwertung.TabIndex = 100;
      this.TextBoxAbwertung.Text = "0,00";
      this.TextBoxAbwertung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxAbwertung.Value = 0D;
      // 
      // TextBoxInventurpreis
      // 
      this.TextBoxInventurpreis.AllowNegativeNumbers = false;
      this.TextBoxInventurpreis.Decimal = 2;
      this.TextBoxInventurpreis.Location = new System.Drawing.Point(232, 216);
      this.TextBoxInventurpreis.Name = "TextBoxInventurpreis";
      this.TextBoxInventurpreis.Size = new System.Drawing.Size(112, 20);
      this.TextBoxInventurpreis.TabIndex = 90;
      this.TextBoxInventurpreis.Text = "0,00";
      this.TextBoxInventurpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxInventurpreis.Value = 0D;
      // 
      // label13
      // 
      this.label13.Location = new System.Drawing.Point(16, 192);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(200, 23);
      this.label13.TabIndex = 125;
      this.label13.Text = "Menge";
      // 
      // TextBoxMenge
      // 
      this.TextBoxMenge.AllowNegativeNumbers = false;
      this.TextBoxMenge.Decimal = 2;
      this.TextBoxMenge.Location = new System.Drawing.Point(232, 192);
      this.TextBoxMenge.Name = "TextBoxMenge";
      this.TextBoxMenge.Size = new System.Drawing.Size(112, 20);
      this.TextBoxMenge.TabIndex = 80;
      this.TextBoxMenge.Text = "0";
      this.TextBoxMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxMenge.Value = 0D;
      // 
      // ComboBoxSortierung
      // 
      this.ComboBoxSortierung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxSortierung.Location = new System.Drawing.Point(232, 32);
      this.ComboBoxSortierung.Name = "ComboBoxSortierung";
      this.ComboBoxSortierung.Size = new System.Drawing.Size(280, 21);
      this.ComboBoxSortierung.TabIndex = 20;
      this.ComboBoxSortierung.SelectedIndexChanged += new System.EventHandler(this.UpdateInventurListe);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(16, 32);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(200, 21);
      this.label2.TabIndex = 82;
      this.label2.Text = "Sortierung";
      // 
      // ComboBoxInventurstichtag
      // 
      this.ComboBoxInventurstichtag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxInventurstichtag.Location = new System.Drawing.Point(232, 8);
      this.ComboBoxInventurstichtag.Name = "ComboBoxInventurstichtag";
      this.ComboBoxInventurstichtag.Size = new System.Drawing.Size(184, 21);
      this.ComboBoxInventurstichtag.TabIndex = 10;
      this.ComboBoxInventurstichtag.SelectedIndexChanged += new System.EventHandler(this.UpdateInventurListe);
      // 
      // ComboBoxLager
      // 
      this.ComboBoxLager.DefaultValue = null;
      this.ComboBoxLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxLager.Konstanten = null;
      this.ComboBoxLager.Location = new System.Drawing.Point(232, 96);
      this.ComboBoxLager.Name = "ComboBoxLager";
      this.ComboBoxLager.SelectedKonstante = null;
      this.ComboBoxLager.SelectedKonstanteNummer = -1;
      this.ComboBoxLager.SelectedKonstanteWert = "";
      this.ComboBoxLager.Size = new System.Drawing.Size(184, 21);
      this.ComboBoxLager.TabIndex = 40;
      this.ComboBoxLager.SelectedValueChanged += new System.EventHandler(this.ArtikelChanged);
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(16, 96);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(200, 21);
      this.label7.TabIndex = 54;
      this.label7.Text = "Lager";
      // 
      // TextBoxLagerplatz
      // 
      this.TextBoxLagerplatz.Location = new System.Drawing.Point(232, 144);
      this.TextBoxLagerplatz.MaxLength = 6;
      this.TextBoxLagerplatz.Name = "TextBoxLagerplatz";
      this.TextBoxLagerplatz.Size = new System.Drawing.Size(184, 20);
      this.TextBoxLagerplatz.TabIndex = 70;
      // 
      // LabelVonWarengruppe
      // 
      this.LabelVonWarengruppe.Location = new System.Drawing.Point(16, 72);
      this.LabelVonWarengruppe.Name = "LabelVonWarengruppe";
      this.LabelVonWarengruppe.Size = new System.Drawing.Size(200, 21);
      this.LabelVonWarengruppe.TabIndex = 29;
      this.LabelVonWarengruppe.Text = "Belegdatum";
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(16, 144);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(200, 21);
      this.label3.TabIndex = 29;
      this.label3.Text = "Lagerplatz";
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(16, 8);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(200, 21);
      this.label5.TabIndex = 29;
      this.label5.Text = "Inventurstichtag";
      // 
      // InventurItemListView
      // 
      this.InventurItemListView.BkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.InventurItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.InventurItemListView.ImageList = null;
      this.InventurItemListView.InventurViewList = null;
      this.InventurItemListView.ItemCount = 0;
      this.InventurItemListView.Location = new System.Drawing.Point(0, 295);
      this.InventurItemListView.Name = "InventurItemListView";
      this.InventurItemListView.SelectedItem = -1;
      this.InventurItemListView.Size = new System.Drawing.Size(784, 281);
      this.InventurItemListView.SortColumn = null;
      this.InventurItemListView.TabIndex = 6;
      this.InventurItemListView.SelectedIndexChanged += new System.EventHandler(this.InventurItemListView_SelectedIndexChanged);
      // 
      // LabelInfo
      // 
      this.LabelInfo.Location = new System.Drawing.Point(448, 264);
      this.LabelInfo.Name = "LabelInfo";
      this.LabelInfo.Size = new System.Drawing.Size(320, 23);
      this.LabelInfo.TabIndex = 141;
      this.LabelInfo.Text = "Info";
      this.LabelInfo.Visible = false;
      // 
      // InventurControl
      // 
      this.Controls.Add(this.InventurItemListView);
      this.Controls.Add(this.Panel);
      this.HeaderText = "Erfassen Inventurmengen";
      this.Name = "InventurControl";
      this.ProgID = "XXX";
      this.Size = new System.Drawing.Size(784, 576);
      this.Panel.ResumeLayout(false);
      this.Panel.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion designer code

    #region internal sortierkriterium
    /// <summary>
    /// Combo box entry that pairs a sort column with its display text; the combo box shows the text
    /// through ToString. A column not listed in the switch leaves Text null.
    /// </summary>
    internal class Sortierkriterium
    {
      private readonly string Text;
      public readonly InventurViewListSortColumns SortColumn;

      public Sortierkriterium(InventurViewListSortColumns _SortColumn)
      {
        SortColumn = _SortColumn;
        switch(_SortColumn)
        {
          case InventurViewListSortColumns.WGArtikel:
            Text = "Warengruppe, Artikelnummer";
            break;
          case InventurViewListSortColumns.WGMatchCode:
            Text = "Warengruppe, Matchcode";
            break;
          case InventurViewListSortColumns.LagerplatzArtikel:
            Text = "Lagerplatz, Artikelnummer";
            break;
          case InventurViewListSortColumns.LagerplatzMatchCode:
            Text = "Lagerplatz, Matchcode";
            break;
        }
      }
      public override string ToString()
      {
        return Text;
      }
    }
    #endregion internal sortierkriterium

		#region overrides
    /// <summary>
    /// The order of steps matters. Selecting the first date already reloads the list while the sort
    /// combo box is still empty, so that first load uses WGArtikel. Filling the sort entries and
    /// selecting index 0 then reloads the list a second time. Selecting the first storage location
    /// raises ArtikelChanged, which runs its search while the article is still KeinArtikel.
    /// </summary>
    public override void InitViewLists()
    {
      ComboBoxLager.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Lagernummer;

      _JoinedArtikelTextBoxes.ArtikelViewList = ((FirmenStammdaten)_FirmenDaten).ArtikelViewList();

      ComboBoxInventurstichtag.Items.Clear();
      // Each date the command returns is added with its time part removed, in the order the reader
      // yields them.
      IDataReader Reader = new DAL.Inventur.DBAL.InventurStichtageCommand((IDbConnection)((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen).ExecuteReader();
      while(Reader.Read())
        ComboBoxInventurstichtag.Items.Add(Reader.GetDateTime(0).Date);
      Reader.Close();

      if(ComboBoxInventurstichtag.Items.Count > 0)
        ComboBoxInventurstichtag.SelectedIndex = 0;
        
      ComboBoxSortierung.Items.Clear();
      ComboBoxSortierung.Items.Add(new Sortierkriterium(InventurViewListSortColumns.WGArtikel));
      ComboBoxSortierung.Items.Add(new Sortierkriterium(InventurViewListSortColumns.WGMatchCode));
      ComboBoxSortierung.Items.Add(new Sortierkriterium(InventurViewListSortColumns.LagerplatzArtikel));
      ComboBoxSortierung.Items.Add(new Sortierkriterium(InventurViewListSortColumns.LagerplatzMatchCode));
            
      // Items.Clear resets the selection to -1, so the first sort entry is always chosen here.
      if(ComboBoxSortierung.SelectedIndex == -1)
        ComboBoxSortierung.SelectedIndex = 0;

      if(ComboBoxLager.SelectedIndex == -1)
        ComboBoxLager.SelectedIndex = 0;
      
      UpdateView();
    }

    /// <summary>
    /// The whole input panel is disabled when no count dates exist at all. The edit fields are
    /// enabled only while a row is loaded.
    /// </summary>
    public override void UpdateView()
    {
      Panel.Enabled = ComboBoxInventurstichtag.Items.Count > 0;

      TextBoxLagerplatz.Enabled = !_AktuelleInventurZeile.Empty;
      TextBoxInventurpreis.Enabled = !_AktuelleInventurZeile.Empty;
      TextBoxMenge.Enabled = !_AktuelleInventurZeile.Empty;
      TextBoxAbwertung.Enabled = !_AktuelleInventurZeile.Empty;
      TextBoxBemerkung.Enabled = !_AktuelleInventurZeile.Empty;
      TextBoxProduktionsID.Enabled = !_AktuelleInventurZeile.Empty;

      // A trailing space is appended so IndexOf over the first character works even for an empty
      // value. For example, "J" becomes "J " and matches at 0, so the quantity box is cleared; ""
      // becomes " " and gives -1.
      if((((FirmenStammdaten)_FirmenDaten).Projektschalter(ProjektschalterID.AnzeigeMengeFix) + " ").IndexOf("J", 0, 1) > -1)
      {
        TextBoxMenge.Value = 0;
      }
      
      if(!_AktuelleInventurZeile.Empty)
      {
        // Syncs the storage combo box to the loaded row. When this changes the value,
        // SelectedValueChanged runs ArtikelChanged.
        InventurItem Item = (InventurItem)_AktuelleInventurZeile;
        ComboBoxLager.SelectedKonstanteNummer = Item.Lager;
      }
    }

    /// <summary>
    /// Returns false and binds nothing for an empty record. Otherwise it shows the row's article in
    /// the joined boxes and binds each edit box to the record property with the given name, so
    /// renaming a record property breaks that binding.
    /// </summary>
    public override bool BindToData()
    {
      if(_AktuelleInventurZeile.Empty)
        return false;

      InventurItem Inventur = (InventurItem)_AktuelleInventurZeile;

      _JoinedArtikelTextBoxes.ArtikelView = Inventur.Artikel;

      TextBoxLagerplatz.DataBindings.Add ( "Text", Inventur, "Lagerplatz" );
      TextBoxInventurpreis.DataBindings.Add ( "Value", Inventur, "InventurPreis" );
      TextBoxMenge.DataBindings.Add ( "Value", Inventur, "Inventurbestand" );
      TextBoxAbwertung.DataBindings.Add ( "Value", Inventur, "Abwertung" );
      TextBoxBemerkung.DataBindings.Add ( "Text", Inventur, "Bemerkung" );
      TextBoxProduktionsID.DataBindings.Add ( "TexT", Inventur, "ProduktionsID" );

      return true;
    }
    #endregion overrides
  }
}
