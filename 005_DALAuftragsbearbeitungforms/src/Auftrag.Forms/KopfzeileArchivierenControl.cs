/*
 * A WinForms control that picks quotes (Angebote) or orders (Aufträge) by customer number, header
 * number and date range, then copies, moves or deletes them between the live and archive lists.
 * The Quelle property keeps its state only in four source radio buttons; setting it checks one and
 * calls InitViewLists, which binds the matching view list, shows the allowed actions, resets every
 * filter and builds the result text in wasgemacht. Copy, reached through a menu item, walks that
 * list, filters each item, archives and/or deletes it, reports a count and then calls
 * InitViewLists again. AlleArchivieren archives live orders by status alone, ignoring the filters.
 */
using System;
using System.Windows.Forms;

using DAL.Common.Forms;
using DAL.Common;
using DAL.Stammdaten;
using DAL.Stammdaten.Forms;
using DAL.Konstante;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Auftrag;

namespace DAL.Auftrag.Forms
{
	public class KopfzeileArchivierenControl : ControlBaseFirmenDaten
	{
        protected Teslab.AutoScalePanel.AutoScalePanel Panel;
        protected System.Windows.Forms.Label LabelLabelKundennummer;
        protected TextBoxKontakt TextBoxKundennummerVon;
        protected System.Windows.Forms.Label LabelKopfzeilenart;
        protected System.Windows.Forms.Label LabelMatchcode;
        protected DAL.Kontakt.Forms.TextBoxKontakt TextBoxMatchcodeVon;
        protected TextBoxKopfzeile TextBoxKopfzeileVon;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton RadioButtonVonAngebot;
        private System.Windows.Forms.RadioButton RadioButtonVonAuftraege;
        private System.Windows.Forms.RadioButton RadioButtonVonArchivAuftraege;
        private System.Windows.Forms.RadioButton RadioButtonVonArchivAngebote;
        private System.Windows.Forms.ProgressBar ProgressBarFortschritt;
        protected TextBoxKopfzeile TextBoxKopfzeileBis;
        protected TextBoxKontakt TextBoxMatchcodeBis;
        protected TextBoxKontakt TextBoxKundennummerBis;
        protected System.Windows.Forms.Label label5;
        protected System.Windows.Forms.Label label3;
        /// <summary>
        /// Pair each customer number box with its matchcode box; they are created only in the
        /// FirmenDaten constructor, and InitViewLists dereferences them.
        /// </summary>
        private JoinedKontaktTextBoxes KontaktVon;
        private JoinedKontaktTextBoxes KontaktBis;
        private System.Windows.Forms.DateTimePicker DateTimePickerZeitraumBis;
        private System.Windows.Forms.DateTimePicker DateTimePickerZeitraumVon;
        private System.Windows.Forms.Label LabelZeitraumVon;
        protected System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton RadioButtonVerschieben;
        private System.Windows.Forms.RadioButton RadioButtonLoeschen;
        private System.Windows.Forms.RadioButton RadioButtonKopieren;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Tail of the result message that Copy appends to the count; it is rebuilt from
        /// wasgemachtUrsprung plus the action verb whenever the source or action changes.
        /// </summary>
        string wasgemacht="";
        /// <summary>
        /// Direction phrase set per source in InitViewLists, kept so an action change can rebuild
        /// wasgemacht without knowing the source again.
        /// </summary>
        string wasgemachtUrsprung="";



		/// <summary>
		/// Passes null FirmenDaten and sets no Quelle, so InitViewLists is not run here; KontaktVon
		/// and KontaktBis stay null on instances built this way.
		/// </summary>
		public KopfzeileArchivierenControl()
            : base(null)
		{ 
			InitializeComponent();
		}

        public KopfzeileArchivierenControl(FirmenDaten fd, Kopfzeilenart kopfzeilenart)
            : base(fd)
		{
			InitializeComponent();
            // These must exist before Quelle is set below, because the Quelle setter calls
            // InitViewLists, which assigns their KontaktViewList.
            KontaktVon = new JoinedKontaktTextBoxes(TextBoxKundennummerVon,TextBoxMatchcodeVon);
            KontaktBis = new JoinedKontaktTextBoxes(TextBoxKundennummerBis,TextBoxMatchcodeBis);

            // The setter checks the matching source button and runs InitViewLists; the menu choice
            // below reads Quelle back from those buttons.
            Quelle = kopfzeilenart;

            // Order sources get both copying and the bulk archive run; quote sources get the same
            // Copy handler under a neutral caption, since there the chosen action may also be move
            // or delete.
            if (Quelle == Kopfzeilenart.Auftrag || Quelle == Kopfzeilenart.Archiv)
            {
                AddMenuItem("Kopieren", new EventHandler(Copy), Shortcut.AltF2);
                AddMenuItem("Alle erledigten Aufträge archivieren", new EventHandler(AlleArchivieren), Shortcut.AltF6);
            }
            else
            {
                AddMenuItem("Verarbeitung starten", new EventHandler(Copy), Shortcut.AltF2);
            }
		}
        /// <summary>
        /// Resets every filter to its full range and reconfigures the form for the current source;
        /// it runs at construction, on each source click and after every Copy, so ranges the user
        /// typed are overwritten each time.
        /// </summary>
        public override void InitViewLists()
        {
            if (DesignMode)
                return;
            KontaktVon.KontaktViewList = _FirmenDaten.KundenViewList;
            TextBoxKundennummerVon.AllowNewKontaktnummer   = true;
            // "0" to "999999" spans the six-digit MaxLength of the customer number boxes; Copy
            // parses these texts with Convert.ToInt32.
            TextBoxKundennummerVon.Text   = "0";
            KontaktBis.KontaktViewList = _FirmenDaten.KundenViewList;
            TextBoxKundennummerBis.AllowNewKontaktnummer   = true;
            TextBoxKundennummerBis.Text   = "999999";


            KopfzeileViewList myList=null;

            // Each case binds the view list for its source and shows only the two source buttons
            // of the same kind; quotes get all three actions with move preselected, while orders
            // get copy checked and the action buttons hidden, so orders can only be copied. The
            // default case covers Auftrag.
            switch (Quelle )
            {
                case Kopfzeilenart.Angebot:
                    myList=_FirmenDaten.AngebotViewList(KontaktItemView.AlleAdressen,false);

                    RadioButtonVonAngebot.Visible=true;
                    RadioButtonVonArchivAngebote.Visible=true;
                    RadioButtonVonAuftraege.Visible=false;
                    RadioButtonVonArchivAuftraege.Visible=false;


                    // Checking a button here may fire RadioButtonVerschieben_CheckedChanged before
                    // wasgemachtUrsprung is updated below, and fires nothing if it was already
                    // checked.
                    RadioButtonVerschieben.Checked = true;
                    RadioButtonKopieren.Visible=true;
                    RadioButtonLoeschen.Visible =true;
                    RadioButtonVerschieben.Visible =true;

                    label2.Text="Angebote werden UNVERÄNDERT in das Archiv kopiert/verschoben.";
                    wasgemacht="in das Archiv ";
                    wasgemachtUrsprung="in das Archiv ";

                    break;
                case Kopfzeilenart.AngebotArchiv:
                    myList=_FirmenDaten.AngebotViewList(KontaktItemView.AlleAdressen,true);

                    RadioButtonVonAngebot.Visible=true;
                    RadioButtonVonArchivAngebote.Visible=true;
                    RadioButtonVonAuftraege.Visible=false;
                    RadioButtonVonArchivAuftraege.Visible=false;

                    RadioButtonVerschieben.Checked = true;
                    RadioButtonKopieren.Visible=true;
                    RadioButtonLoeschen.Visible =true;
                    RadioButtonVerschieben.Visible =true;

                    label2.Text="Angebote werden UNVERÄNDERT aus dem Archiv kopiert/verschoben.";
                    wasgemacht="aus dem Archiv ";
                    wasgemachtUrsprung="aus dem Archiv ";

                    break;
                case Kopfzeilenart.Archiv:
                    myList=_FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen,true);

                    RadioButtonVonAngebot.Visible=false;
                    RadioButtonVonArchivAngebote.Visible=false;
                    RadioButtonVonAuftraege.Visible=true;
                    RadioButtonVonArchivAuftraege.Visible=true;

                    RadioButtonKopieren.Checked = true;
                    RadioButtonKopieren.Visible=false;
                    RadioButtonLoeschen.Visible =false;
                    RadioButtonVerschieben.Visible =false;

                    label2.Text="Aufträge werden UNVERÄNDERT aus dem Archiv kopiert.";
                    wasgemacht="aus dem Archiv ";
                    wasgemachtUrsprung="aus dem Archiv ";

                    break;
                default:
                    myList=_FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen,false);

                    RadioButtonVonAngebot.Visible=false;
                    RadioButtonVonArchivAngebote.Visible=false;
                    RadioButtonVonAuftraege.Visible=true;
                    RadioButtonVonArchivAuftraege.Visible=true;

                    RadioButtonKopieren.Checked = true;
                    RadioButtonKopieren.Visible=false;
                    RadioButtonLoeschen.Visible =false;
                    RadioButtonVerschieben.Visible =false;

                    label2.Text="Aufträge werden UNVERÄNDERT in das Archiv kopiert.";
                    wasgemacht="in das Archiv ";
                    wasgemachtUrsprung="in das Archiv ";
                    break;
            }

            // Recomputed after wasgemachtUrsprung is set, whatever fired above. Example: source
            // Angebot with move checked gives "in das Archiv verschoben.", so Copy later shows "3
            // Angebote in das Archiv verschoben."; delete drops the direction and gives
            // "gelöscht.".
            if (RadioButtonKopieren.Checked ==true)
            { 
                wasgemacht=wasgemachtUrsprung+ "kopiert."; 
                label1.Text="Kopieren von:";
            }
            if (RadioButtonLoeschen.Checked  ==true)
            { 
                wasgemacht="gelöscht." ; 
                label1.Text="Löschen von:";

            }
            if (RadioButtonVerschieben.Checked ==true)
            { 
                wasgemacht=wasgemachtUrsprung+"verschoben."; 
                label1.Text="Verschieben von:";
            }

            // Both header boxes share the source list; "0" to "9999999" is the full default range
            // and fits their MaxLength of 8.
            TextBoxKopfzeileVon.KopfzeileViewList = myList;
            TextBoxKopfzeileBis.KopfzeileViewList = myList;
            TextBoxKopfzeileVon.AllowNewNumber = true;
            TextBoxKopfzeileVon.Text = "0";
            TextBoxKopfzeileBis.AllowNewNumber =true;
            TextBoxKopfzeileBis.Text = "9999999";

            // Default date range runs from 1 January 2000 to today; Copy includes the whole last
            // day.
            this.DateTimePickerZeitraumVon.Value=new DateTime(2000,01,01);
            this.DateTimePickerZeitraumBis  .Value=System.DateTime.Today;
		}
        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
		private void InitializeComponent()
        {
            this.TextBoxKundennummerVon = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.LabelLabelKundennummer = new System.Windows.Forms.Label();
            this.LabelKopfzeilenart = new System.Windows.Forms.Label();
            this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
            this.label4 = new System.Windows.Forms.Label();
            this.LabelZeitraumVon = new System.Windows.Forms.Label();
            this.DateTimePickerZeitraumBis = new System.Windows.Forms.DateTimePicker();
            this.DateTimePickerZeitraumVon = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TextBoxMatchcodeBis = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxKundennummerBis = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.ProgressBarFortschritt = new System.Windows.Forms.ProgressBar();
            this.RadioButtonVonAngebot = new System.Windows.Forms.RadioButton();
            this.RadioButtonVonAuftraege = new System.Windows.Forms.RadioButton();
            this.RadioButtonVonArchivAuftraege = new System.Windows.Forms.RadioButton();
            this.RadioButtonVonArchivAngebote = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.TextBoxMatchcodeVon = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.LabelMatchcode = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.RadioButtonVerschieben = new System.Windows.Forms.RadioButton();
            this.RadioButtonKopieren = new System.Windows.Forms.RadioButton();
            this.RadioButtonLoeschen = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TextBoxKopfzeileBis = new DAL.Auftrag.Forms.TextBoxKopfzeile();
            this.TextBoxKopfzeileVon = new DAL.Auftrag.Forms.TextBoxKopfzeile();
            this.Panel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBoxKundennummerVon
            // 
            this.TextBoxKundennummerVon.DefaultValue = null;
            this.TextBoxKundennummerVon.KontaktView = null;
            this.TextBoxKundennummerVon.Location = new System.Drawing.Point(135, 80);
            this.TextBoxKundennummerVon.MaxLength = 6;
            this.TextBoxKundennummerVon.Name = "TextBoxKundennummerVon";
            this.TextBoxKundennummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Kundennummer;
            this.TextBoxKundennummerVon.Size = new System.Drawing.Size(150, 20);
            this.TextBoxKundennummerVon.TabIndex = 1;
            this.TextBoxKundennummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelLabelKundennummer
            // 
            this.LabelLabelKundennummer.Location = new System.Drawing.Point(8, 80);
            this.LabelLabelKundennummer.Name = "LabelLabelKundennummer";
            this.LabelLabelKundennummer.Size = new System.Drawing.Size(121, 21);
            this.LabelLabelKundennummer.TabIndex = 4;
            this.LabelLabelKundennummer.Text = "Kundennummer von";
            // 
            // LabelKopfzeilenart
            // 
            this.LabelKopfzeilenart.Location = new System.Drawing.Point(8, 128);
            this.LabelKopfzeilenart.Name = "LabelKopfzeilenart";
            this.LabelKopfzeilenart.Size = new System.Drawing.Size(121, 21);
            this.LabelKopfzeilenart.TabIndex = 4;
            this.LabelKopfzeilenart.Text = "Auftragsnummer von";
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.panel1);
            this.Panel.Controls.Add(this.label4);
            this.Panel.Controls.Add(this.LabelZeitraumVon);
            this.Panel.Controls.Add(this.DateTimePickerZeitraumBis);
            this.Panel.Controls.Add(this.DateTimePickerZeitraumVon);
            this.Panel.Controls.Add(this.label5);
            this.Panel.Controls.Add(this.label3);
            this.Panel.Controls.Add(this.TextBoxKopfzeileBis);
            this.Panel.Controls.Add(this.TextBoxMatchcodeBis);
            this.Panel.Controls.Add(this.TextBoxKundennummerBis);
            this.Panel.Controls.Add(this.ProgressBarFortschritt);
            this.Panel.Controls.Add(this.RadioButtonVonAngebot);
            this.Panel.Controls.Add(this.RadioButtonVonAuftraege);
            this.Panel.Controls.Add(this.RadioButtonVonArchivAuftraege);
            this.Panel.Controls.Add(this.RadioButtonVonArchivAngebote);
            this.Panel.Controls.Add(this.label2);
            this.Panel.Controls.Add(this.TextBoxKopfzeileVon);
            this.Panel.Controls.Add(this.TextBoxKundennummerVon);
            this.Panel.Controls.Add(this.LabelLabelKundennummer);
            this.Panel.Controls.Add(this.LabelKopfzeilenart);
            this.Panel.Controls.Add(this.TextBoxMatchcodeVon);
            this.Panel.Controls.Add(this.LabelMatchcode);
            this.Panel.Controls.Add(this.label1);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(880, 377);
            this.Panel.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(346, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 21);
            this.label4.TabIndex = 229;
            this.label4.Text = "bis";
            // 
            // LabelZeitraumVon
            // 
            this.LabelZeitraumVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelZeitraumVon.Location = new System.Drawing.Point(8, 152);
            this.LabelZeitraumVon.Name = "LabelZeitraumVon";
            this.LabelZeitraumVon.Size = new System.Drawing.Size(104, 23);
            this.LabelZeitraumVon.TabIndex = 228;
            this.LabelZeitraumVon.Text = "Zeitraum von";
            // 
            // DateTimePickerZeitraumBis
            // 
            this.DateTimePickerZeitraumBis.CustomFormat = "dd.MMMM.yyyy";
            this.DateTimePickerZeitraumBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerZeitraumBis.Location = new System.Drawing.Point(393, 152);
            this.DateTimePickerZeitraumBis.Name = "DateTimePickerZeitraumBis";
            this.DateTimePickerZeitraumBis.Size = new System.Drawing.Size(150, 20);
            this.DateTimePickerZeitraumBis.TabIndex = 16;
            this.DateTimePickerZeitraumBis.Value = new System.DateTime(2002, 6, 26, 16, 48, 4, 74);
            // 
            // DateTimePickerZeitraumVon
            // 
            this.DateTimePickerZeitraumVon.CustomFormat = "dd.MMMM.yyyy";
            this.DateTimePickerZeitraumVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerZeitraumVon.Location = new System.Drawing.Point(135, 152);
            this.DateTimePickerZeitraumVon.Name = "DateTimePickerZeitraumVon";
            this.DateTimePickerZeitraumVon.Size = new System.Drawing.Size(150, 20);
            this.DateTimePickerZeitraumVon.TabIndex = 15;
            this.DateTimePickerZeitraumVon.Value = new System.DateTime(2002, 6, 26, 16, 48, 4, 74);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(346, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 21);
            this.label5.TabIndex = 25;
            this.label5.Text = "bis";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(346, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 21);
            this.label3.TabIndex = 23;
            this.label3.Text = "bis";
            // 
            // TextBoxMatchcodeBis
            // 
            this.TextBoxMatchcodeBis.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxMatchcodeBis.DefaultValue = null;
            this.TextBoxMatchcodeBis.KontaktView = null;
            this.TextBoxMatchcodeBis.Location = new System.Drawing.Point(393, 104);
            this.TextBoxMatchcodeBis.MaxLength = 45;
            this.TextBoxMatchcodeBis.Name = "TextBoxMatchcodeBis";
            this.TextBoxMatchcodeBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
            this.TextBoxMatchcodeBis.Size = new System.Drawing.Size(150, 20);
            this.TextBoxMatchcodeBis.TabIndex = 6;
            // 
            // TextBoxKundennummerBis
            // 
            this.TextBoxKundennummerBis.DefaultValue = null;
            this.TextBoxKundennummerBis.KontaktView = null;
            this.TextBoxKundennummerBis.Location = new System.Drawing.Point(393, 80);
            this.TextBoxKundennummerBis.MaxLength = 6;
            this.TextBoxKundennummerBis.Name = "TextBoxKundennummerBis";
            this.TextBoxKundennummerBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Kundennummer;
            this.TextBoxKundennummerBis.Size = new System.Drawing.Size(150, 20);
            this.TextBoxKundennummerBis.TabIndex = 2;
            this.TextBoxKundennummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ProgressBarFortschritt
            // 
            this.ProgressBarFortschritt.Location = new System.Drawing.Point(11, 262);
            this.ProgressBarFortschritt.Name = "ProgressBarFortschritt";
            this.ProgressBarFortschritt.Size = new System.Drawing.Size(344, 23);
            this.ProgressBarFortschritt.TabIndex = 19;
            this.ProgressBarFortschritt.Visible = false;
            // 
            // RadioButtonVonAngebot
            // 
            this.RadioButtonVonAngebot.Location = new System.Drawing.Point(200, 8);
            this.RadioButtonVonAngebot.Name = "RadioButtonVonAngebot";
            this.RadioButtonVonAngebot.Size = new System.Drawing.Size(104, 24);
            this.RadioButtonVonAngebot.TabIndex = 25;
            this.RadioButtonVonAngebot.Text = "Angebote";
            this.RadioButtonVonAngebot.Click += new System.EventHandler(this.RadioButtonVon_Click);
            // 
            // RadioButtonVonAuftraege
            // 
            this.RadioButtonVonAuftraege.Location = new System.Drawing.Point(200, 32);
            this.RadioButtonVonAuftraege.Name = "RadioButtonVonAuftraege";
            this.RadioButtonVonAuftraege.Size = new System.Drawing.Size(104, 24);
            this.RadioButtonVonAuftraege.TabIndex = 27;
            this.RadioButtonVonAuftraege.Text = "Aufträge";
            this.RadioButtonVonAuftraege.Click += new System.EventHandler(this.RadioButtonVon_Click);
            // 
            // RadioButtonVonArchivAuftraege
            // 
            this.RadioButtonVonArchivAuftraege.Location = new System.Drawing.Point(320, 32);
            this.RadioButtonVonArchivAuftraege.Name = "RadioButtonVonArchivAuftraege";
            this.RadioButtonVonArchivAuftraege.Size = new System.Drawing.Size(128, 24);
            this.RadioButtonVonArchivAuftraege.TabIndex = 28;
            this.RadioButtonVonArchivAuftraege.Text = "Archiv Aufträge";
            this.RadioButtonVonArchivAuftraege.Click += new System.EventHandler(this.RadioButtonVon_Click);
            // 
            // RadioButtonVonArchivAngebote
            // 
            this.RadioButtonVonArchivAngebote.Location = new System.Drawing.Point(320, 8);
            this.RadioButtonVonArchivAngebote.Name = "RadioButtonVonArchivAngebote";
            this.RadioButtonVonArchivAngebote.Size = new System.Drawing.Size(128, 24);
            this.RadioButtonVonArchivAngebote.TabIndex = 26;
            this.RadioButtonVonArchivAngebote.Text = "Archiv Angebote";
            this.RadioButtonVonArchivAngebote.Click += new System.EventHandler(this.RadioButtonVon_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 294);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(616, 23);
            this.label2.TabIndex = 14;
            this.label2.Text = "Angebote/Aufträge werden UNVERÄNDERT aus dem Archiv oder in das Archiv kopiert.";
            // 
            // TextBoxMatchcodeVon
            // 
            this.TextBoxMatchcodeVon.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxMatchcodeVon.DefaultValue = null;
            this.TextBoxMatchcodeVon.KontaktView = null;
            this.TextBoxMatchcodeVon.Location = new System.Drawing.Point(135, 104);
            this.TextBoxMatchcodeVon.MaxLength = 45;
            this.TextBoxMatchcodeVon.Name = "TextBoxMatchcodeVon";
            this.TextBoxMatchcodeVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
            this.TextBoxMatchcodeVon.Size = new System.Drawing.Size(150, 20);
            this.TextBoxMatchcodeVon.TabIndex = 5;
            // 
            // LabelMatchcode
            // 
            this.LabelMatchcode.Location = new System.Drawing.Point(8, 104);
            this.LabelMatchcode.Name = "LabelMatchcode";
            this.LabelMatchcode.Size = new System.Drawing.Size(121, 21);
            this.LabelMatchcode.TabIndex = 4;
            this.LabelMatchcode.Text = "Matchcode";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 23);
            this.label1.TabIndex = 7;
            this.label1.Text = "Kopieren von";
            // 
            // RadioButtonVerschieben
            // 
            this.RadioButtonVerschieben.AutoSize = true;
            this.RadioButtonVerschieben.Location = new System.Drawing.Point(3, 3);
            this.RadioButtonVerschieben.Name = "RadioButtonVerschieben";
            this.RadioButtonVerschieben.Size = new System.Drawing.Size(126, 17);
            this.RadioButtonVerschieben.TabIndex = 230;
            this.RadioButtonVerschieben.TabStop = true;
            this.RadioButtonVerschieben.Text = "Angebot verschieben";
            this.RadioButtonVerschieben.UseVisualStyleBackColor = true;
            this.RadioButtonVerschieben.CheckedChanged += new System.EventHandler(this.RadioButtonVerschieben_CheckedChanged);
            // 
            // RadioButtonKopieren
            // 
            this.RadioButtonKopieren.AutoSize = true;
            this.RadioButtonKopieren.Location = new System.Drawing.Point(3, 26);
            this.RadioButtonKopieren.Name = "RadioButtonKopieren";
            this.RadioButtonKopieren.Size = new System.Drawing.Size(109, 17);
            this.RadioButtonKopieren.TabIndex = 231;
            this.RadioButtonKopieren.TabStop = true;
            this.RadioButtonKopieren.Text = "Angebot kopieren";
            this.RadioButtonKopieren.UseVisualStyleBackColor = true;
            this.RadioButtonKopieren.CheckedChanged += new System.EventHandler(this.RadioButtonVerschieben_CheckedChanged);
            // 
            // RadioButtonLoeschen
            // 
            this.RadioButtonLoeschen.AutoSize = true;
            this.RadioButtonLoeschen.Location = new System.Drawing.Point(3, 49);
            this.RadioButtonLoeschen.Name = "RadioButtonLoeschen";
            this.RadioButtonLoeschen.Size = new System.Drawing.Size(105, 17);
            this.RadioButtonLoeschen.TabIndex = 232;
            this.RadioButtonLoeschen.TabStop = true;
            this.RadioButtonLoeschen.Text = "Angebot löschen";
            this.RadioButtonLoeschen.UseVisualStyleBackColor = true;
            this.RadioButtonLoeschen.CheckedChanged += new System.EventHandler(this.RadioButtonVerschieben_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RadioButtonVerschieben);
            this.panel1.Controls.Add(this.RadioButtonLoeschen);
            this.panel1.Controls.Add(this.RadioButtonKopieren);
            this.panel1.Location = new System.Drawing.Point(11, 178);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(187, 69);
            this.panel1.TabIndex = 233;
            // 
            // TextBoxKopfzeileBis
            // 
            this.TextBoxKopfzeileBis.DefaultValue = null;
            this.TextBoxKopfzeileBis.KopfzeileItemView = null;
            this.TextBoxKopfzeileBis.Location = new System.Drawing.Point(393, 128);
            this.TextBoxKopfzeileBis.MaxLength = 8;
            this.TextBoxKopfzeileBis.Name = "TextBoxKopfzeileBis";
            this.TextBoxKopfzeileBis.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Verwaltungsnummer;
            this.TextBoxKopfzeileBis.Size = new System.Drawing.Size(150, 20);
            this.TextBoxKopfzeileBis.TabIndex = 11;
            this.TextBoxKopfzeileBis.Text = "0";
            this.TextBoxKopfzeileBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxKopfzeileBis.Verwaltungsnummer = 0;
            // 
            // TextBoxKopfzeileVon
            // 
            this.TextBoxKopfzeileVon.DefaultValue = null;
            this.TextBoxKopfzeileVon.KopfzeileItemView = null;
            this.TextBoxKopfzeileVon.Location = new System.Drawing.Point(135, 128);
            this.TextBoxKopfzeileVon.MaxLength = 8;
            this.TextBoxKopfzeileVon.Name = "TextBoxKopfzeileVon";
            this.TextBoxKopfzeileVon.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Verwaltungsnummer;
            this.TextBoxKopfzeileVon.Size = new System.Drawing.Size(150, 20);
            this.TextBoxKopfzeileVon.TabIndex = 10;
            this.TextBoxKopfzeileVon.Text = "0";
            this.TextBoxKopfzeileVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxKopfzeileVon.Verwaltungsnummer = 0;
            // 
            // KopfzeileArchivierenControl
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Archivverwaltung";
            this.Name = "KopfzeileArchivierenControl";
            this.Size = new System.Drawing.Size(880, 377);
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Verschiedene Ereignisbehandlungsroutinen
        /// <summary>
        /// Fetches the source list afresh rather than using the text boxes' list, then applies the
        /// filters to every item in it.
        /// </summary>
        private void Copy(object sender, EventArgs e)
        {
            KopfzeileViewList myList = null;
            Int32 Anzahl = 0;
            switch (Quelle)
            {
                case Kopfzeilenart.Angebot:
                    myList = _FirmenDaten.AngebotViewList(KontaktItemView.AlleAdressen, false);
                    break;
                case Kopfzeilenart.AngebotArchiv:
                    myList = _FirmenDaten.AngebotViewList(KontaktItemView.AlleAdressen, true);
                    break;
                case Kopfzeilenart.Archiv:
                    myList = _FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen, true);
                    break;
                default:
                    myList = _FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen, false);
                    break;


            }

            // The bar counts every list item, matched or not, so Value reaches exactly Maximum; an
            // empty list gives Maximum 0 and skips the loop.
            ProgressBarFortschritt.Visible = true;
            ProgressBarFortschritt.Maximum = myList.Count;
            ProgressBarFortschritt.Value = 0;
            ProgressBarFortschritt.Refresh();

            foreach (KopfzeileItemView item in myList)
            {
                ProgressBarFortschritt.Value += 1;
                ProgressBarFortschritt.Refresh();

                // The end date is moved forward one day and compared with <, so any time on the
                // Bis day passes; e.g. Bis 26.06 admits items dated before 27.06 00:00.
                DateTime datumVon = DateTimePickerZeitraumVon.Value.Date;
                DateTime datumBis = DateTimePickerZeitraumBis.Value.Date;
                datumBis = datumBis.AddDays(1.0);
                // Customer and header number bounds are inclusive at both ends and parsed again
                // for each item.
                if (item.Kundennummer >= Convert.ToInt32(TextBoxKundennummerVon.Text) && item.Kundennummer <= Convert.ToInt32(TextBoxKundennummerBis.Text) && item.Verwaltungsnummer >= Convert.ToInt32(TextBoxKopfzeileVon.Text) && item.Verwaltungsnummer <= Convert.ToInt32(TextBoxKopfzeileBis.Text)
                    && item.Auftragsdatum >= datumVon && item.Auftragsdatum < datumBis)
                {
                    try
                    {
                        // Copy and move archive via Kopfzeile.Archivieren; move and delete then
                        // delete the original. Because both are in one try, a failing archive step
                        // skips the delete for that item.
                        if (RadioButtonKopieren.Checked || RadioButtonVerschieben.Checked)
                        {
                            Kopfzeile.Archivieren(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, item, Quelle);
                        }
                        if (RadioButtonVerschieben.Checked || RadioButtonLoeschen.Checked)
                        {
                            // Deletion happens only for the two quote sources; for orders only the
                            // archive step runs.
                            if (Quelle == Kopfzeilenart.AngebotArchiv)
                            {
                                // The flag matches the source list (true for the archive), and
                                // Refresh loads the header from the item before Delete removes it.
                                AngebotKopfzeile ako = new AngebotKopfzeile(_FirmenDaten, true);
                                ako.Refresh(item, _FirmenDaten.Konstanten);
                                ako.Delete();
                            }
                            if (Quelle == Kopfzeilenart.Angebot)
                            {
                                AngebotKopfzeile ako = new AngebotKopfzeile(_FirmenDaten, false);
                                ako.Refresh(item, _FirmenDaten.Konstanten);
                                ako.Delete();
                            }

                        }
                        // Counts only items whose steps all finished; a failed item shows its
                        // number and is not counted.
                        Anzahl++;
                    }
                    catch
                    {
                        MessageBox.Show("Fehler beim Kopieren " + item.Verwaltungsnummer);
                    }
                }


            }
            ProgressBarFortschritt.Visible = false;

            // Exactly one gives the singular text; zero and more take the plural branch, e.g. "0
            // Aufträge in das Archiv kopiert.".
            if (Anzahl == 1)
            {
                switch (Quelle)
                {
                    case Kopfzeilenart.Angebot:
                        MessageBox.Show("1 Angebot " + wasgemacht);
                        break;
                    case Kopfzeilenart.AngebotArchiv:
                        MessageBox.Show("1 Angebot " + wasgemacht);
                        break;
                    case Kopfzeilenart.Archiv:
                        MessageBox.Show("1 Auftrag " + wasgemacht);
                        break;
                    case Kopfzeilenart.Auftrag:
                        MessageBox.Show("1 Auftrag " + wasgemacht);
                        break;

                }
            }
            else
            {
                switch (Quelle)
                {
                    case Kopfzeilenart.Angebot:
                        MessageBox.Show(Anzahl + " Angebote " + wasgemacht);
                        break;
                    case Kopfzeilenart.AngebotArchiv:
                        MessageBox.Show(Anzahl + " Angebote " + wasgemacht);
                        break;
                    case Kopfzeilenart.Archiv:
                        MessageBox.Show(Anzahl + " Aufträge " + wasgemacht);
                        break;
                    case Kopfzeilenart.Auftrag:
                        MessageBox.Show(Anzahl + " Aufträge " + wasgemacht);
                        break;

                }
            }
            // Restores the default filters and rebinds the lists so moved or deleted headers no
            // longer appear.
            InitViewLists();
        }
        /// <summary>
        /// Archives every live order whose Status text equals the Bezeichnung of the
        /// RechnungsJournalsatz_erstellt control constant, always as Kopfzeilenart.Auftrag,
        /// whatever Quelle or the filters say. It neither counts nor reports results and does not
        /// refresh the lists afterwards.
        /// </summary>
        protected void AlleArchivieren(object sender, EventArgs e)
        {
            KopfzeileViewList myList = _FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen, false);
            KonstanteItemView sk = _FirmenDaten.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt;

            ProgressBarFortschritt.Visible = true;
            ProgressBarFortschritt.Maximum = myList.Count;
            ProgressBarFortschritt.Value = 0;
            ProgressBarFortschritt.Refresh();

            foreach (KopfzeileItemView item in myList)
            {
                ProgressBarFortschritt.Value += 1;
                ProgressBarFortschritt.Refresh();

                // Only exact string matches qualify; orders in any other status are passed over
                // but still advance the bar.
                if (item.Status == sk.Bezeichnung)
                {
                    try
                    {
                        Kopfzeile.Archivieren(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, item, Kopfzeilenart.Auftrag);
                    }
                    catch
                    {
                        MessageBox.Show("Fehler beim Archivieren von Auftrag " + item.Verwaltungsnummer);
                    }
                }
            }
            ProgressBarFortschritt.Visible = false;
        }
        /// <summary>
        /// Shared by all four source buttons; by the time it runs the clicked button is checked, so
        /// InitViewLists reads the new source through Quelle.
        /// </summary>
        private void RadioButtonVon_Click(object sender, System.EventArgs e)
        {

            InitViewLists();
        }
        #endregion


        #region Properties

        /// <summary>
        /// Has no backing field; the checked source button is the only state.
        /// </summary>
        public Kopfzeilenart Quelle
		{
			get 
			{
                // Buttons are tested in this order; if none is checked the getter returns Angebot.
                if (RadioButtonVonAngebot.Checked)
                    return Kopfzeilenart.Angebot;
                else if (RadioButtonVonAuftraege.Checked)
                    return Kopfzeilenart.Auftrag;
                else if (RadioButtonVonArchivAngebote.Checked)
                    return Kopfzeilenart.AngebotArchiv;
                else if (RadioButtonVonArchivAuftraege.Checked)
                    return Kopfzeilenart.Archiv;
                else
                    return Kopfzeilenart.Angebot;
			}
			set 
			{
                // Checking one button unchecks the others in Panel, since all four share that
                // parent. Values outside the four cases change no button but still trigger the
                // refresh.
                switch (value)
                {
                    case Kopfzeilenart.Angebot:
                        RadioButtonVonAngebot.Checked = true;
                        break;
                    case Kopfzeilenart.Auftrag:
                        RadioButtonVonAuftraege.Checked = true;
                        break;
                    case Kopfzeilenart.AngebotArchiv:
                        RadioButtonVonArchivAngebote.Checked = true;
                        break;
                    case Kopfzeilenart.Archiv:
                        RadioButtonVonArchivAuftraege.Checked = true;
                        break;
                }
                InitViewLists();

			}
		}
        /// <summary>
        /// Shared by all three action buttons; it fires for the button being unchecked as well as
        /// the one being checked, which is harmless because only checked buttons change wasgemacht
        /// and label1.
        /// </summary>
        private void RadioButtonVerschieben_CheckedChanged(object sender, System.EventArgs e)
        {
            if (RadioButtonKopieren.Checked == true)
            {
                wasgemacht = wasgemachtUrsprung + "kopiert.";
                label1.Text = "Kopieren von:";
            }
            if (RadioButtonLoeschen.Checked == true)
            {
                wasgemacht = "gelöscht.";
                label1.Text = "Löschen von:";

            }
            if (RadioButtonVerschieben.Checked == true)
            {
                wasgemacht = wasgemachtUrsprung + "verschoben.";
                label1.Text = "Verschieben von:";
            }
        }


        #endregion

	}
}
