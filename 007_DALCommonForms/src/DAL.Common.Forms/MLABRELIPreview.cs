/*
 * Shows an MLReport in a maximized modal print preview window with a printer picker, zoom slider,
 * page navigation and one-page or six-page layouts. The static Show methods build the form, hand
 * the report to the embedded PrintPreviewControl ppv and block until the user closes it. The copy
 * count and flag given to the constructor are only read when the print button is pressed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using DAL.Common.Reports;
using System.Resources;

namespace DAL.Common.Forms
{
    public class MLABRELIPreview : Form
    {
        private Panel PanelHeader;
        private Panel PanelPreview;
        private TrackBar TrackBarZoom;
        private Label LabelZoom;
        private Button ButtonPrevPage;
        private Button ButtonNetxtPage;
        private Button ButtonPrint;
        private ComboBox ComboBoxPrinter;
        private Button ButtonOnePage;
        private Button ButtonMultiplePages;
        private Button ButtonClose;
        public PrintPreviewControl ppv;
        /// <summary>
        /// CountCopies 0 selects a plain doc.Print(); any other value routes printing through
        /// PrintToPrinter together with PrintCopy.
        /// </summary>
        bool PrintCopy = false;
        int CountCopies = 0;
        
        public MLABRELIPreview()
        {
            InitializeComponent();

            // The preview control is built here rather than in InitializeComponent and fills
            // PanelPreview below the docked header.
            ppv = new PrintPreviewControl();
            ppv.Dock = DockStyle.Fill;
            PanelPreview.Controls.Add(ppv);

            // The first installed printer is preselected so the print button has a printer name
            // whenever at least one printer exists.
            foreach (string PrinterName in PrinterSettings.InstalledPrinters)
                ComboBoxPrinter.Items.Add(PrinterName);

            if (ComboBoxPrinter.Items.Count > 0) ComboBoxPrinter.SelectedIndex = 0;
        }

        public MLABRELIPreview(int CountCopies, bool PrintCopy) : this()
        {
            this.CountCopies = CountCopies;
            this.PrintCopy = PrintCopy;
        }

        public static void Show(MLReport doc)
        {
            Show(doc,0,false);
        }
        /// <summary>
        /// ShowDialog blocks until the form closes; the one-argument Show passes 0 copies, so
        /// printing falls back to doc.Print().
        /// </summary>
        public static void Show(MLReport doc, int CountCopies, bool PrintCopy )
        {
            MLABRELIPreview f = new MLABRELIPreview(CountCopies, PrintCopy);

            f.ppv.Document = doc;
            f.ppv.StartPage = 0;
            f.Text = doc.Überschrift;
            f.WindowState = FormWindowState.Maximized;
            f.ShowDialog();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new System.Resources.ResourceManager(typeof(MLReportPreview));
            this.PanelHeader = new System.Windows.Forms.Panel();
            this.PanelPreview = new System.Windows.Forms.Panel();
            this.TrackBarZoom = new System.Windows.Forms.TrackBar();
            this.LabelZoom = new System.Windows.Forms.Label();
            this.ButtonPrevPage = new System.Windows.Forms.Button();
            this.ButtonNetxtPage = new System.Windows.Forms.Button();
            this.ButtonPrint = new System.Windows.Forms.Button();
            this.ComboBoxPrinter = new System.Windows.Forms.ComboBox();
            this.ButtonOnePage = new System.Windows.Forms.Button();
            this.ButtonMultiplePages = new System.Windows.Forms.Button();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.PanelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelHeader
            // 
            this.PanelHeader.Controls.Add(this.TrackBarZoom);
            this.PanelHeader.Controls.Add(this.ButtonOnePage);
            this.PanelHeader.Controls.Add(this.ComboBoxPrinter);
            this.PanelHeader.Controls.Add(this.ButtonPrint);
            this.PanelHeader.Controls.Add(this.ButtonPrevPage);
            this.PanelHeader.Controls.Add(this.LabelZoom);
            this.PanelHeader.Controls.Add(this.ButtonNetxtPage);
            this.PanelHeader.Controls.Add(this.ButtonMultiplePages);
            this.PanelHeader.Controls.Add(this.ButtonClose);
            this.PanelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelHeader.Location = new System.Drawing.Point(0, 0);
            this.PanelHeader.Name = "PanelHeader";
            this.PanelHeader.Size = new System.Drawing.Size(952, 40);
            this.PanelHeader.TabIndex = 0;
            // 
            // PanelPreview
            // 
            this.PanelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelPreview.Location = new System.Drawing.Point(0, 40);
            this.PanelPreview.Name = "PanelPreview";
            this.PanelPreview.Size = new System.Drawing.Size(952, 518);
            this.PanelPreview.TabIndex = 1;
            // 
            // TrackBarZoom
            // 
            this.TrackBarZoom.LargeChange = 10;
            this.TrackBarZoom.Location = new System.Drawing.Point(496, 0);
            this.TrackBarZoom.Maximum = 50;
            this.TrackBarZoom.Minimum = 1;
            this.TrackBarZoom.Name = "TrackBarZoom";
            this.TrackBarZoom.Size = new System.Drawing.Size(264, 45);
            this.TrackBarZoom.SmallChange = 5;
            this.TrackBarZoom.TabIndex = 0;
            this.TrackBarZoom.Value = 10;
            this.TrackBarZoom.ValueChanged += new System.EventHandler(this.TrackBarZoom_ValueChanged);
            // 
            // LabelZoom
            // 
            this.LabelZoom.Location = new System.Drawing.Point(456, 16);
            this.LabelZoom.Name = "LabelZoom";
            this.LabelZoom.Size = new System.Drawing.Size(40, 23);
            this.LabelZoom.TabIndex = 1;
            this.LabelZoom.Text = "Zoom";
            // 
            // ButtonPrevPage
            // 
            this.ButtonPrevPage.Location = new System.Drawing.Point(768, 8);
            this.ButtonPrevPage.Name = "ButtonPrevPage";
            this.ButtonPrevPage.Size = new System.Drawing.Size(88, 23);
            this.ButtonPrevPage.TabIndex = 2;
            this.ButtonPrevPage.Text = "Vorige Seite";
            this.ButtonPrevPage.Click += new System.EventHandler(this.ButtonPrevPage_Click);
            // 
            // ButtonNetxtPage
            // 
            this.ButtonNetxtPage.Location = new System.Drawing.Point(856, 8);
            this.ButtonNetxtPage.Name = "ButtonNetxtPage";
            this.ButtonNetxtPage.Size = new System.Drawing.Size(88, 23);
            this.ButtonNetxtPage.TabIndex = 2;
            this.ButtonNetxtPage.Text = "Nächste Seite";
            this.ButtonNetxtPage.Click += new System.EventHandler(this.ButtonNetxtPage_Click);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Location = new System.Drawing.Point(192, 8);
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.TabIndex = 3;
            this.ButtonPrint.Text = "Drucken";
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // ComboBoxPrinter
            // 
            this.ComboBoxPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxPrinter.Location = new System.Drawing.Point(8, 8);
            this.ComboBoxPrinter.Name = "ComboBoxPrinter";
            this.ComboBoxPrinter.Size = new System.Drawing.Size(176, 21);
            this.ComboBoxPrinter.TabIndex = 4;
            // 
            // ButtonOnePage
            // 
            this.ButtonOnePage.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOnePage.Image")));
            this.ButtonOnePage.Location = new System.Drawing.Point(376, 8);
            this.ButtonOnePage.Name = "ButtonOnePage";
            this.ButtonOnePage.Size = new System.Drawing.Size(27, 27);
            this.ButtonOnePage.TabIndex = 5;
            this.ButtonOnePage.Click += new System.EventHandler(this.ButtonOnePage_Click);
            // 
            // ButtonMultiplePages
            // 
            this.ButtonMultiplePages.Image = ((System.Drawing.Image)(resources.GetObject("ButtonMultiplePages.Image")));
            this.ButtonMultiplePages.Location = new System.Drawing.Point(408, 8);
            this.ButtonMultiplePages.Name = "ButtonMultiplePages";
            this.ButtonMultiplePages.Size = new System.Drawing.Size(27, 27);
            this.ButtonMultiplePages.TabIndex = 5;
            this.ButtonMultiplePages.Click += new System.EventHandler(this.ButtonMultiplePages_Click);
            // 
            // ButtonClose
            // 
            this.ButtonClose.Location = new System.Drawing.Point(280, 8);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.TabIndex = 3;
            this.ButtonClose.Text = "Schließen";
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // MLReportPreview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(952, 558);
            this.Controls.Add(this.PanelPreview);
            this.Controls.Add(this.PanelHeader);
            this.Name = "MLReportPreview";
            this.PanelHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarZoom)).EndInit();
            this.ResumeLayout(false);

        }



        /// <summary>
        /// Page Up and Page Down move the first shown page just like the navigation buttons, and
        /// the key is still passed on to the base handler.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Prior)
            {
                if (ppv.StartPage > 0)
                    --ppv.StartPage;
            }
            if (keyData == Keys.Next)
                ++ppv.StartPage;

            return base.ProcessDialogKey (keyData);
        }

        private void TrackBarZoom_ValueChanged(object sender, System.EventArgs e)
        {
            // The slider range 1..50 maps to zoom 0.1..5.0; for example, the initial value 10
            // gives 10 / 10.0 = 1.0, which is 100%.
            ppv.Zoom = TrackBarZoom.Value / 10.0;
        }

        private void ButtonPrevPage_Click(object sender, System.EventArgs e)
        {
            if (ppv.StartPage > 0)
                --ppv.StartPage;
        }

        private void ButtonNetxtPage_Click(object sender, System.EventArgs e)
        {
            ++ppv.StartPage;
        }

        private void ButtonOnePage_Click(object sender, System.EventArgs e)
        {
            ppv.Rows = 1;
            ppv.Columns = 1;
        }

        private void ButtonMultiplePages_Click(object sender, System.EventArgs e)
        {
            // A 3-column by 2-row grid shows six pages starting at StartPage.
            ppv.Columns = 3;
            ppv.Rows = 2;
        }

        private void ButtonPrint_Click(object sender, System.EventArgs e)
        {
            MLReport doc = (MLReport)ppv.Document;
            doc.PrinterSettings.PrinterName = ComboBoxPrinter.SelectedItem as string;
            // StandardPrintController prints without the progress dialog that Windows Forms shows
            // by default.
            doc.PrintController = new StandardPrintController();


            // For example, CountCopies 2 calls PrintToPrinter(2, PrintCopy).
            if( CountCopies == 0)
                doc.Print();
            else
                doc.PrintToPrinter(CountCopies, PrintCopy);
        }


        private void ButtonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
