/*
 * Base class for printed list reports. It derives from PrintDocument, sets up millimetre
 * coordinates on every page, and supplies helpers that draw report and page headers, footers,
 * column rows, shortened lines, wrapped text blocks, rules, logos and formatted numbers. A
 * subclass overrides Print(int) to lay out one page and return whether another page follows. On
 * the first page, OnPrintPage runs Print for every page with Draw false to count the pages, then
 * starts again with drawing on. Each helper takes a Y position in millimetres and returns the Y
 * below what it drew, using the Graphics, margins and device margins that OnPrintPage stored in
 * fields.
 */
using System;
using System.Drawing.Printing;
using System.Drawing;


namespace DAL.Common.Reports
{
    /// <summary>
    /// Subclasses fill Spalten, set Überschrift and Listenbeschreibung, and override Print. The
    /// static fields ProgID, Firmenbezeichnung, Lizenznehmer and Lizensiert are shared by all
    /// reports. Lizensiert and Firmenbezeichnung are read in the constructor, so they must be set
    /// before a report is created.
    /// </summary>
    public class MLReport : PrintDocument
    {
        #region Variables

        // Ausgabe?
        public static bool NoPrinting = false;

        // ProgramID, steht immer ganz oben auf der Seite
        // Schön ist, wenn die Programmversion mitkommt
        public static string ProgID = "XXX:";

        // Firmenbezeichnung
        public static string Firmenbezeichnung = "Firma: XXX";

        // Lizenznehmer
        public static string Lizenznehmer = "";

        // Kopie
        public bool Kopie = false;

        // Wasserzeichen
        protected string Wasserzeichen = "MUSTER";

        // Werbetext muss von außen kommen
        public string Überschrift = "Überschrift";
        /// <summary>
        /// Label drawn to the left of the sort description. Its width, or the width of "Firma: " if
        /// that is wider, sets the indent for the description lines and the company name so both
        /// value columns line up.
        /// </summary>
        protected string ListenbeschreibungText = "Sortiert nach: ";
        /// <summary>
        /// When empty, the description block is skipped. Otherwise it is split at '\n' and each
        /// part is drawn as its own indented line.
        /// </summary>
        protected string Listenbeschreibung = "";

        // Wird am Ende beim Lizenznehmer stehen
        public static bool Lizensiert = false;
        public string Werbetext = "";

        // Graphics-Object
        protected Graphics g = null;

        // Page
        int pagenumber = 0;
        /// <summary>
        /// Set only by CalculatePageCount and reset to 0 in OnBeginPrint. Page-number texts read it
        /// as the total.
        /// </summary>
        int pagecount = 0;

        // Initialized
        bool bInit = false;

        protected int iIndex = 0;

        /// <summary>
        /// When false, every helper measures and returns the same Y positions but paints nothing.
        /// CalculatePageCount uses this to run the whole layout as a dry pass.
        /// </summary>
        protected bool Draw = true;

        // Einige StandardObjects
        protected static Brush StandardBrush = new SolidBrush(Color.Black);
        // Schriftgrößen in Millimeter (Punkt * 25,4 / 72), gemessen in den Weltkoordinaten der Seite (OnPrintPage)
        protected static Font ÜberschriftFont = new Font("Times New Roman", 14 * 25.4f / 72, FontStyle.Bold, GraphicsUnit.World);
        /// <summary>
        /// Each size is the point size times 25.4/72, giving millimetres in world units; for
        /// example, 8 pt becomes about 2.82 mm, and 10 pt about 3.53 mm.
        /// </summary>
        protected static Font SmallFont = new Font("Times New Roman", 8 * 25.4f / 72, GraphicsUnit.World);
        protected static Font SmallFontBold = new Font("Times New Roman", 8 * 25.4f / 72, FontStyle.Bold, GraphicsUnit.World);
        protected static Font StandardFont = new Font("Times New Roman", 10 * 25.4f / 72, GraphicsUnit.World);
        protected static Font StandardFontBig = new Font("Times New Roman", 12 * 25.4f / 72, GraphicsUnit.World);
        protected static Font StandardFontBold = new Font("Times New Roman", 10 * 25.4f / 72, FontStyle.Bold, GraphicsUnit.World);
        /// <summary>
        /// 100 pt is about 35.3 mm, large enough for a single word to run across the page.
        /// </summary>
        protected static Font WasserzeichenFont = new Font("Times New Roman", 100 * 25.4f / 72, FontStyle.Bold, GraphicsUnit.World);
        protected static Brush WasserzeichenBrush = new SolidBrush(Color.LightGray);
        /// <summary>
        /// Width of 0.3 in the page's millimetre coordinates. It is used for every horizontal rule.
        /// </summary>
        protected static Pen LinePen = new Pen(StandardBrush, 0.3f);

        // Läuft das Programm unter Mono (libgdiplus)? Dort druckt OnPrintPage angepasst
        static readonly bool UnterMono = Type.GetType("Mono.Runtime") != null;

        // Stringformats
        static StringFormat WasserzeichenStringFormat = new StringFormat();
        /// <summary>
        /// Right-aligned format, used for page numbers, the footer, and columns whose StringFormat
        /// is this instance.
        /// </summary>
        protected static StringFormat sfRight = new StringFormat();
        protected static StringFormat sfCenter = new StringFormat();
        protected static StringFormat sfLeft = new StringFormat();
        /// <summary>
        /// The constructor sets only NoClip on this format, so its alignment keeps the StringFormat
        /// defaults.
        /// </summary>
        protected static StringFormat sfLeftTrim = new StringFormat();

        // Print-Margins
        RectangleF margins, paperMargins;

        // Device-Margins
        protected MarginInfo DeviceMargins;

        // Spalten-Defenition
        protected Spalte[] Spalten;
        /// <summary>
        /// Remainder of the last row whose multi-line cells did not fit above the bottom margin. It
        /// is indexed like that row's items, and cells that were not cut stay null. DrawCutItems
        /// prints it and clears it.
        /// </summary>
        object[] CutItems;
        /// <summary>
        /// Copy of the column array of the row that was cut, so the remainder lands in the same
        /// columns even if Spalten changes before it is printed.
        /// </summary>
        Spalte[] CutSpalten;
        Font CutFont;

        #endregion

        /// <summary>
        /// Fills in the shared StringFormat objects once for all reports. Every text format anchors
        /// text at the top of its rectangle (LineAlignment Near) and does not clip.
        /// </summary>
        static MLReport()
        {
            sfRight.Alignment = StringAlignment.Far;
            sfRight.LineAlignment = StringAlignment.Near;
            sfCenter.Alignment = StringAlignment.Center;
            sfCenter.LineAlignment = StringAlignment.Near;
            sfLeft.Alignment = StringAlignment.Near;
            sfLeft.LineAlignment = StringAlignment.Near;
            // Texte nicht am Zeilenrechteck abschneiden: Mono rundet gemessene Texthöhen auf ganze Millimeter
            sfRight.FormatFlags = sfCenter.FormatFlags = sfLeft.FormatFlags = sfLeftTrim.FormatFlags = StringFormatFlags.NoClip;

            WasserzeichenStringFormat.Alignment = StringAlignment.Center;
            // Vertical direction stacks the watermark text top to bottom on platforms that support
            // it; OnPrintPage takes a different route under Mono.
            WasserzeichenStringFormat.FormatFlags = StringFormatFlags.DirectionVertical;
        }

        #region Functions

        //------------------------------------------------------------
        // Anzahl Seiten
        protected Int32 PageCount
        {
            get { return pagecount; }
        }

        //------------------------------------------------------------
        // Aktuelle Seite
        protected Int32 PageNumber
        {
            get { return pagenumber; }
        }


        //------------------------------------------------------------
        // Margins
        protected RectangleF Margins
        {
            get
            {
                return margins;
            }
        }

        //------------------------------------------------------------
        // Spaltenfeld richtig (auf diesem Drucker etc.) berechnen
        protected void Scale()
        {
            Scale(Spalten);
        }

        //------------------------------------------------------------
        // Referenz richtig (auf diesem Drucker etc.) berechnen
        protected void Scale(Spalte[] Spalten)
        {
            // A null column array leaves everything unchanged, so reports without columns can
            // still call Scale.
            if (Spalten == null) return;

            // Total width of the fixed columns, in the page's millimetre units.
            float fwidth = 0;
            // Number of scaleable columns that will share the remaining width.
            int scaled = 0;

            // Summe der Breiten aller festen Felder berechnen
            for (int i = 0; i < Spalten.Length; i++)
                if (!Spalten[i].Scaleable)
                    fwidth += Spalten[i].Width;
            else
                scaled++;

            // With no scaleable column there is nothing to share, and returning here also avoids
            // dividing by zero.
            if (scaled == 0) return;

            // und verteilen
            float w = (margins.Width - fwidth) / scaled;
            // This overwrites Width on the shared Spalte objects, so the result depends on the
            // margins of the page on which it was called.
            for (int i = 0; i < Spalten.Length; i++)
                if (Spalten[i].Scaleable)
                    Spalten[i].Width = w;

        }


        //------------------------------------------------------------
        // Seiten herausbekommen
        void CalculatePageCount(Graphics g)
        {
            // Simulieren
            Draw = false;

            // fangen wir mal ganz vorne an
            pagenumber = 1;

            // Warten bis die Seiten leer werden
            while (Print(pagenumber))
                pagenumber++;

            // Haben wir die Anzahl Seiten
            pagecount = pagenumber;

            // Auch die richtigen drucken
            pagenumber = 1;
            // Resetting pagenumber to 1 and turning Draw back on lets OnPrintPage go straight on
            // and draw page 1 for real. The page count comes from the dry pass: if Print(1)
            // returns false, pagecount is 1; if Print(1) is true and Print(2) false, it is 2.
            Draw = true;
        }


        /// <summary>
        /// Print Callback
        /// </summary>
        protected virtual bool Print(int Pagenumber)
        {
            // Default for a report that draws nothing: a single page. Overrides lay out page
            // Pagenumber, and return true while another page follows.
            return false;
        }

        /// <summary>
        /// Runs at the start of each print job, including each separate job that PrintToPrinter
        /// starts for copies.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Name setzen
            DocumentName = Überschrift;

            // Reset Page-count
            pagenumber = 0;
            // Both counters go back to zero so that the next OnPrintPage counts as page 1 and
            // recounts the pages.
            pagecount = 0;

            // Initialized
            if (!bInit)
                InitReport();

            // Because bInit stays true, InitReport runs only once per report object, even when the
            // report is printed several times.
            bInit = true;

            base.OnBeginPrint(e);
        }

        //------------------------------------------------------------
        // Große Seite drucken...
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // Each drawing helper uses this stored Graphics, so they may only be called while a
            // page is being printed.
            g = e.Graphics;

            // Millimeter über die Welttransformation: Mono (libgdiplus) setzt Texte bei PageUnit Millimeter falsch
            g.PageUnit = GraphicsUnit.Pixel;
            // Clears any transform left over from the previous page before the millimetre scale is
            // applied.
            g.ResetTransform();
            // Mono zeichnet auf den Drucker in Punkten (1/72 Zoll), meldet als DpiX aber die Druckerauflösung
            float dpiX = g.DpiX, dpiY = g.DpiY;
            // und rechnet Linien über PageUnit und DpiX in Punkte um, Texte nicht: in Punkten stimmen beide
            if (UnterMono && !PrintController.IsPreview)
            {
                // Using 72 as the resolution together with point units gives lines and text the
                // same scale on Mono printers.
                dpiX = dpiY = 72;
                g.PageUnit = GraphicsUnit.Point;
            }
            // After this scale, one world unit is one millimetre. At 600 dpi, for example, 1 mm
            // becomes 600/25.4 ≈ 23.6 device pixels.
            g.ScaleTransform(dpiX / 25.4f, dpiY / 25.4f);

            // MarginBounds are in hundredths of an inch, so dividing by 100 and multiplying by
            // 25.4 gives millimetres; for example, 100 becomes 25.4 mm.
            PointF ptLocation = new PointF((float)((float)e.MarginBounds.Left / 100 * 25.4), (float)((float)e.MarginBounds.Top / 100 * 25.4));
            SizeF size = new SizeF((float)((float)e.MarginBounds.Width / 100 * 25.4), (float)((float)e.MarginBounds.Height / 100 * 25.4));
            // Content area used by every helper: Left and Top are where lines start, Width is what
            // Scale shares out, and Bottom is the limit for footers and text blocks.
            margins = new RectangleF(ptLocation, size);

            // Printable area of the paper, converted to millimetres in the same way;
            // DrawFooterLogo anchors to its bottom.
            paperMargins = new RectangleF(
                new PointF((float)((float)e.PageSettings.PrintableArea.Left / 100 * 25.4),
                            (float)((float)e.PageSettings.PrintableArea.Top / 100 * 25.4)),
                new SizeF((float)((float)e.PageSettings.PrintableArea.Width / 100 * 25.4),
                            (float)((float)e.PageSettings.PrintableArea.Height / 100 * 25.4)));

            // The device context is held only long enough to read the device margins, and it is
            // released before any further GDI+ drawing on g.
            IntPtr hic = g.GetHdc();
            // Every helper subtracts DeviceMargins.leftMargin and topMargin from its drawing
            // position.
            DeviceMargins = new MarginInfo(hic);
            g.ReleaseHdc(hic);

            // Page number of this page; the first call after OnBeginPrint makes it 1.
            pagenumber++;

            // Wenn es die erste Seite ist, dann gleich die
            // Scalierung aus der Breite der Referenz berechnen
            // und den Report durchgehen lassen um die Anzahl
            // Seiten herauszufinden
            if (pagenumber == 1)
            {
                // Column widths are worked out before the dry pass, because row heights depend on
                // the widths through text wrapping.
                Scale();
                // The dry pass leaves pagenumber at 1 and Draw on, so the Print call below draws
                // page 1.
                CalculatePageCount(g);
            }


            // Wasserzeichen drucken
            SizeF Size = g.MeasureString(Wasserzeichen, WasserzeichenFont, margins.Size, WasserzeichenStringFormat);
            // Horizontal start of the watermark, centred on its measured width, with the vertical
            // position taken from the margins.
            PointF pt = new PointF((margins.Width - margins.Left) / 2 - Size.Width / 2 + margins.Left, (margins.Height - margins.Top) / 2 + margins.Top);
            if (!UnterMono)
                g.DrawString(Wasserzeichen, WasserzeichenFont, WasserzeichenBrush, pt, WasserzeichenStringFormat);
            else
            {
                // Mono zeichnet keinen senkrechten Text: waagerecht, um 90° im Uhrzeigersinn gedreht
                System.Drawing.Drawing2D.GraphicsState Zustand = g.Save();
                // The origin moves to the right edge of the measured text area. After a 90° turn,
                // text drawn from the origin runs downwards, matching the vertical layout on other
                // platforms.
                g.TranslateTransform(pt.X + Size.Width, pt.Y);
                g.RotateTransform(90);
                // sfCenter centres the text on the rotated origin along its own direction.
                g.DrawString(Wasserzeichen, WasserzeichenFont, WasserzeichenBrush, 0, 0, sfCenter);
                // Restoring the saved state removes the rotation so that later drawing uses the
                // plain millimetre scale.
                g.Restore(Zustand);
            }


            // Sollen wir noch eine Seite drucken?
            e.HasMorePages = Print(pagenumber);

            // Print(pagenumber) has already drawn the page contents, so HasMorePages tells the
            // print system whether OnPrintPage will be called again.
            base.OnPrintPage(e);
        }

        //------------------------------------------------------------
        // Kopf des Reports drucken
        protected virtual float DrawReportHeader(float Y)
        {
            // Seitennummer
            string seite = "Seite " + PageNumber + "/" + PageCount;
            // The height of the page-number line is measured even when the text is not drawn, so
            // the title sits at the same height on every page.
            SizeF size = g.MeasureString(seite, StandardFont);
            RectangleF rect = new RectangleF(margins.Left - DeviceMargins.leftMargin, Y - DeviceMargins.topMargin, margins.Width, Y + size.Height);
            // A single-page report prints no "Seite 1/1", but it still leaves the blank space.
            if (Draw && PageCount > 1)
                g.DrawString(seite, StandardFont, StandardBrush, rect, sfRight);
            Y += size.Height;

            // Überschrift
            string titel = ProgID + " " + Überschrift;
            // Trim removes the leading space when ProgID is empty, and the trailing space when
            // Überschrift is empty.
            titel = titel.Trim();
            Y = DrawTextLine(titel, ÜberschriftFont, Y);

            // Listenbeschreibung
            SizeF sizeBeschreibung = g.MeasureString(ListenbeschreibungText, StandardFont);
            SizeF sizeFirma = g.MeasureString("Firma: ", StandardFont);
            // The indent is the wider of the two labels, so the description lines and the company
            // name start in one column.
            float einzug = Math.Max(sizeBeschreibung.Width, sizeFirma.Width);
            if (Listenbeschreibung != "")
            {
                // The label is drawn on the first description line, and its returned Y is
                // discarded so that the first description line shares that baseline.
                DrawTextLine(ListenbeschreibungText, StandardFont, Y);
                string[] zeilen = Listenbeschreibung.Split("\n".ToCharArray());
                for (int i = 0; i < zeilen.Length; i++)
                    Y = DrawTextLine(zeilen[i], StandardFont, margins.Left + einzug, Y);
            }

            // Firma
            Y += 4;
            // The label's return value is ignored so that the company name is drawn beside it on
            // the same line.
            DrawTextLine("Firma: ", StandardFont, Y);
            Y = DrawTextLine(Firmenbezeichnung, StandardFontBold, margins.Left + einzug, Y);
            Y += 4;

            // The returned Y is where the column header or content of the first page starts.
            return Y;
        }

        //------------------------------------------------------------
        // Fuß des Reports drucken, true wenn kein Platz mehr ist
        protected virtual bool DrawReportFooter(float Y)
        {
            // The height is measured from Lizenznehmer, even when the fixed fallback text is
            // printed instead.
            SizeF size = g.MeasureString(Lizenznehmer, StandardFont, margins.Size);
            // Returning true tells the caller that the footer no longer fits below Y, and nothing
            // is drawn.
            if (Y + size.Height > margins.Bottom)
                return true;

            // The footer rectangle is anchored to the bottom margin, not to Y, so the footer
            // always sits at the bottom of the page.
            RectangleF rect = new RectangleF(margins.Left - DeviceMargins.leftMargin, margins.Bottom - size.Height - DeviceMargins.topMargin, margins.Width, size.Height);
            string text = "Dieses Programm wurde unrechtsmäßig erworben!";
            if (Lizenznehmer != null && Lizenznehmer != "")
                text = Lizenznehmer;
            if (Draw)
                g.DrawString(text, StandardFont, StandardBrush, rect, sfRight);
            return false;
        }

        //------------------------------------------------------------
        // Seitennummer drucken
        protected virtual float DrawPageNumber(float Y)
        {
            // Default form gives "Seite 3/7".
            return DrawPageNumber(Y, "Seite", "/");
        }

        protected virtual float DrawPageNumber(float Y, string Seite, string Von)
        {
            string text;
            // With "/" as the separator, the numbers are joined without spaces, as in "Seite 3/7".
            // Any other word is spaced, so Von "von" gives "Seite 3 von 7".
            if (Von.Trim() == "/")
                text = Seite + " " + pagenumber + Von.Trim() + PageCount;
            else
                text = Seite + " " + pagenumber + " " + Von.Trim() + " " + PageCount;

            SizeF size = g.MeasureString(text, StandardFont);
            RectangleF rect = new RectangleF(margins.Left - DeviceMargins.leftMargin, Y - DeviceMargins.topMargin, margins.Width, Y + size.Height);
            if (Draw)
                g.DrawString(text, StandardFont, StandardBrush, rect, sfRight);
            // Y advances by one standard line height, measured with "X", whatever the drawn text
            // measured.
            Y += g.MeasureString("X", StandardFont).Height;
            return Y;
        }

        //------------------------------------------------------------
        // Info-Zeile drucken
        protected virtual float DrawPageInfo(float Y, string Info)
        {
            SizeF size = g.MeasureString(Info, StandardFont);
            // Left-aligned counterpart of DrawPageNumber; the line advance is also one standard
            // line height.
            RectangleF rect = new RectangleF(margins.Left - DeviceMargins.leftMargin, Y - DeviceMargins.topMargin, margins.Width, Y + size.Height);
            if (Draw)
                g.DrawString(Info, StandardFont, StandardBrush, rect, sfLeft);
            Y += g.MeasureString("X", StandardFont).Height;
            return Y;
        }

        //------------------------------------------------------------
        // Seitenkopf drucken
        protected virtual float DrawPageHeader(float Y)
        {
            // The header overloads differ only in defaults; each one ends in the five- or
            // six-argument forms below with bold font, "Seite" and "/".
            return DrawPageHeader(Y, StandardFontBold, "Seite", "/");
        }

        protected virtual float DrawPageHeader(float Y, string Seite, string Von)
        {
            return DrawPageHeader(Y, StandardFontBold, Seite, Von);
        }

        protected virtual float DrawPageHeader(float Y, bool bDrawPageNumber)
        {
            return DrawPageHeader(Y, StandardFontBold, bDrawPageNumber, "Seite", "/");
        }

        protected virtual float DrawPageHeader(float Y, Font Font)
        {
            return DrawPageHeader(Y, Font, "Seite", "/");
        }

        protected virtual float DrawPageHeader(float Y, Font Font, string Seite, string Von)
        {
            // Page 1 shows its number in the report header, so the page-number line is added only
            // from page 2 on.
            if (pagenumber != 1)
                Y = DrawPageNumber(Y, Seite, Von);
            Y = DrawHorizontalLine(Y);
            // The column array is passed as the item array, so each heading cell shows its Spalte
            // object's ToString() text at that column's width and alignment.
            Y = DrawItemsLine(Spalten, Font, Y);
            Y = DrawHorizontalLine(Y);
            return Y;
        }

        protected virtual float DrawPageHeader(float Y, Font Font, bool bDrawPageNumber)
        {
            return DrawPageHeader(Y, Font, bDrawPageNumber, "Seite", "/");
        }

        /// <summary>
        /// Same layout as the overload above, with the page-number line also able to be switched
        /// off by bDrawPageNumber.
        /// </summary>
        protected virtual float DrawPageHeader(float Y, Font Font, bool bDrawPageNumber, string Seite, string Von)
        {
            if (pagenumber != 1 && bDrawPageNumber)
                Y = DrawPageNumber(Y, Seite, Von);
            Y = DrawHorizontalLine(Y);
            Y = DrawItemsLine(Spalten, Font, Y);
            Y = DrawHorizontalLine(Y);
            return Y;
        }

        protected virtual float DrawPageHeader(float Y, bool bDrawPageNumber, bool DrawReportHead)
        {
            return DrawPageHeader(Y, StandardFontBold, bDrawPageNumber, DrawReportHead, "Seite", "/");
        }

        protected virtual float DrawPageHeader(float Y, Font Font, bool bDrawPageNumber, bool DrawReportHead)
        {
            return DrawPageHeader(Y, Font, bDrawPageNumber, DrawReportHead, "Seite", "/");
        }

        /// <summary>
        /// Repeats the title, description and company block of DrawReportHeader on later pages,
        /// without its page-number line, and then draws the column header.
        /// </summary>
        protected virtual float DrawPageHeader(float Y, Font Font, bool bDrawPageNumber, bool DrawReportHead, string Seite, string Von)
        {
            // Ab der zweiten Seite den Reportkopf wiederholen
            if (DrawReportHead && PageNumber > 1)
            {
                string titel = ProgID;
                // Unlike DrawReportHeader, the space is added only when ProgID is not empty, and
                // no Trim is applied.
                if (titel != "") titel += " ";
                titel += Überschrift;
                Y = DrawTextLine(titel, ÜberschriftFont, Y);

                SizeF sizeBeschreibung = g.MeasureString(ListenbeschreibungText, StandardFont);
                SizeF sizeFirma = g.MeasureString("Firma: ", StandardFont);
                float einzug = Math.Max(sizeBeschreibung.Width, sizeFirma.Width);
                if (Listenbeschreibung != "")
                {
                    DrawTextLine(ListenbeschreibungText, StandardFont, Y);
                    string[] zeilen = Listenbeschreibung.Split("\n".ToCharArray());
                    for (int i = 0; i < zeilen.Length; i++)
                        Y = DrawTextLine(zeilen[i], StandardFont, margins.Left + einzug, Y);
                }

                Y += 4;
                DrawTextLine("Firma: ", StandardFont, Y);
                Y = DrawTextLine(Firmenbezeichnung, StandardFontBold, margins.Left + einzug, Y);
                Y += 4;
            }

            Y = DrawPageHeader(Y, Font, bDrawPageNumber, Seite, Von);
            return Y;
        }

        //------------------------------------------------------------
        // Textmaße
        protected float TextHeight(Font font)
        {
            // "gX" covers both a descender and a capital, so this is the full line height of the
            // font, whatever text is printed.
            return g.MeasureString("gX", font).Height;
        }

        protected float TextHeight(string Text, Font font)
        {
            return g.MeasureString(Text, font).Height;
        }

        protected float TextHeight(string Text, float Width, Font font)
        {
            // The width is truncated to whole millimetres and used as the wrapping width, so the
            // result is the height of the wrapped text.
            return g.MeasureString(Text, font, (int)Width).Height;
        }

        protected float TextWidth(string Text, Font font)
        {
            return g.MeasureString(Text, font).Width;
        }

        //------------------------------------------------------------
        // Abgeschnittene Zeilen
        protected bool HasCutItems
        {
            // Lets a subclass check whether the previous row left a remainder that has to be
            // printed at the top of the next page.
            get { return CutItems != null; }
        }

        protected int CutItemsCount
        {
            get
            {
                if (CutItems != null)
                    return CutItems.Length;
                return 0;
            }
        }

        protected float DrawCutItems(Font font, float Y)
        {
            // Delegates to DrawCutItems(Y), which draws with CutFont, the font recorded when the
            // row was cut.
            return DrawCutItems(Y);
        }

        //------------------------------------------------------------
        // Rest der abgeschnittenen Zeile auf der neuen Seite drucken
        protected float DrawCutItems(float Y)
        {
            if (CutItems != null)
            {
                bool hasText = false;
                for (int i = 0; i < CutItems.Length; i++)
                {
                    // A remainder counts only if at least one cell has non-empty text; null cells
                    // count as empty.
                    string text = CutItems[i] == null ? "" : CutItems[i].ToString();
                    if (text.Length > 0)
                    {
                        hasText = true;
                        break;
                    }
                }

                if (hasText)
                {
                    // The remainder is copied and CutItems cleared before drawing, so that
                    // DrawItemsLine can record a new remainder if the rest still does not fit on
                    // this page.
                    object[] items = (object[])CutItems.Clone();
                    CutItems = null;
                    Y = DrawItemsLine(CutSpalten, items, CutFont, Y);
                }
                else
                {
                    // A remainder made only of empty cells is discarded without using any space.
                    CutItems = null;
                }
            }
            // Returns Y unchanged when there is nothing to print.
            return Y;
        }

        //------------------------------------------------------------
        // Zeile mit Spalten drucken
        protected float DrawItemsLine(Font font, float Y)
        {
            return DrawItemsLine(Spalten, font, Y);
        }

        protected float DrawItemsLine(object[] Items, Font font, float Y)
        {
            // Items must have at least as many entries as Spalten; each item i goes into column i.
            return DrawItemsLine(Spalten, Items, font, Y, 0);
        }

        protected float DrawItemsLine(Spalte[] Spalten, object[] Items, Font font, float Y)
        {
            return DrawItemsLine(Spalten, Items, font, Y, 0);
        }

        protected float DrawItemsLine(object[] Items, Font font, float Y, float MarginBottom)
        {
            return DrawItemsLine(Spalten, Items, font, Y, MarginBottom);
        }

        /// <summary>
        /// Draws one row, with each cell at the accumulated X of the column widths starting from
        /// the left margin. Returns Y plus the height of the tallest drawn cell. MarginBottom
        /// reserves space above the bottom margin for multi-line cells.
        /// </summary>
        protected float DrawItemsLine(Spalte[] Spalten, object[] Items, Font font, float Y, float MarginBottom)
        {
            float X = margins.Left;
            float maxHeight = 0;
            float lineHeight = 0;
            string text;

            // Höhe der Zeile ermitteln
            for (int i = 0; i < Spalten.Length; i++)
            {
                text = Items[i] == null ? "" : Items[i].ToString();
                // First pass: the row height is the tallest item when wrapped at its column width.
                // It is used only to align price cells to the bottom.
                lineHeight = Math.Max(lineHeight, g.MeasureString(text, font, Convert.ToInt32(Spalten[i].Width)).Height);
            }

            for (int i = 0; i < Spalten.Length; i++)
            {
                // Only columns whose exact type is PreisSpalte take this branch; any other type,
                // including types derived from it, falls to the general branch.
                if (Spalten[i].GetType() == typeof(PreisSpalte))
                {
                    PreisSpalte preisSpalte = (PreisSpalte)Spalten[i];
                    float yEnd = 0;
                    text = Items[i] == null ? "" : Items[i].ToString();
                    float yText = Y;
                    // Preise unten ausrichten
                    if (!preisSpalte.AlignTop)
                        yText += lineHeight - g.MeasureString(text, font, (int)preisSpalte.Width, preisSpalte.StringFormat).Height;
                    // Price cells are drawn as one shortened line, so they never produce a
                    // remainder.
                    yEnd = DrawTextLine(text, font, X, yText, preisSpalte.Width, preisSpalte.StringFormat);
                    if (yEnd - Y > maxHeight) maxHeight = yEnd - Y;
                    X += Spalten[i].Width;
                }
                else
                {
                    Spalte spalte = Spalten[i];
                    float yEnd = 0;
                    string textCut = null;
                    text = Items[i] == null ? "" : Items[i].ToString();
                    if (!spalte.MultiLine)
                        yEnd = DrawTextLine(text, font, X, Y, spalte.Width, spalte.StringFormat);
                    else
                        yEnd = DrawTextBlock(text, font, X, Y, spalte.Width, MarginBottom, spalte.StringFormat, out textCut);

                    // Abgeschnittenen Text merken
                    if (textCut != "" && textCut != null)
                    {
                        // The first cut cell in a row allocates the remainder array, sized like
                        // Items, and records the columns and the font. Later cut cells in the same
                        // row fill their own index.
                        if (CutItems == null)
                        {
                            CutItems = new object[Items.Length];
                            CutSpalten = (Spalte[])Spalten.Clone();
                            CutFont = font;
                        }
                        CutItems[i] = textCut;
                    }
                    // Because the cell end is measured from yText, a bottom-aligned price cell
                    // still counts its full height in the row.
                    if (yEnd - Y > maxHeight) maxHeight = yEnd - Y;
                    X += Spalten[i].Width;
                }
            }
            return Y + maxHeight;
        }

        //------------------------------------------------------------
        // Tabellenzeile drucken, der Rest bleibt in den Items
        protected float DrawTableLine(Spalte[] Spalten, object[] Items, Font font, float Y)
        {
            return DrawTableLine(Spalten, Items, font, Y, 0);
        }

        /// <summary>
        /// Works like DrawItemsLine, except that the remainder of a cut cell is written back into
        /// the caller's Items array in place of its text, and no CutItems are recorded. Cells that
        /// fit keep their original text.
        /// </summary>
        protected float DrawTableLine(Spalte[] Spalten, object[] Items, Font font, float Y, float MarginBottom)
        {
            float X = margins.Left;
            float maxHeight = 0;
            for (int i = 0; i < Spalten.Length; i++)
            {
                Spalte spalte = Spalten[i];
                float yEnd = 0;
                string textCut = null;
                string text = Items[i] == null ? "" : Items[i].ToString();
                if (!spalte.MultiLine)
                    yEnd = DrawTextLine(text, font, X, Y, spalte.Width, spalte.StringFormat);
                else
                    yEnd = DrawTextBlock(text, font, X, Y, spalte.Width, MarginBottom, spalte.StringFormat, out textCut);
                if (textCut != "" && textCut != null)
                    Items[i] = textCut;
                if (yEnd - Y > maxHeight) maxHeight = yEnd - Y;
                X += Spalten[i].Width;
            }
            return Y + maxHeight;
        }

        //------------------------------------------------------------
        // Einzeiligen Text drucken, zu lange Texte werden mit "..." gekürzt
        protected float DrawTextLine(string Text, Font font, float X, float Y, float width, StringFormat sf)
        {
            // Reference line height: text measuring more than 1.5 times this has wrapped into a
            // second line, and is shortened as too long.
            float height = TextHeight(font);
            SizeF size = g.MeasureString(Text, font);
            // Texts of zero or one character are drawn as they are, however wide.
            if (Text.Length > 1)
                while (width < size.Width || height * 1.5f < size.Height)
                {
                    // Once only the ellipsis is left, shortening stops even if it still does not
                    // fit.
                    if (Text == "...")
                        break;

                    if (sf.Alignment == StringAlignment.Near)
                    {
                        if (!Text.EndsWith("...")) Text += "...";
                        // For left-aligned text, the character just before the trailing "..." is
                        // removed: "Abcdef" becomes "Abcdef..." and then "Abcde...".
                        Text = Text.Remove(Text.Length - 4, 1);
                    }
                    else
                    {
                        if (!Text.StartsWith("...")) Text = "..." + Text;
                        // For right-aligned or centred text, the ellipsis goes in front and the
                        // character just after it is removed, so "Abcdef" becomes "...bcdef".
                        Text = Text.Remove(3, 1);
                    }
                    size = g.MeasureString(Text, font);
                }

            if (Draw)
                g.DrawString(Text, font, StandardBrush, new RectangleF(X - DeviceMargins.leftMargin, Y - DeviceMargins.topMargin, width, size.Height), sf);
            // Returns Y plus the height of the text as drawn after shortening.
            return Y + size.Height;
        }

        protected float DrawTextLine(string Text, Font font, float X, float Y, float width)
        {
            return DrawTextLine(Text, font, X, Y, width, sfLeft);
        }

        protected float DrawTextLine(string Text, Font font, float X, float Y)
        {
            // The width runs from X to the right margin.
            return DrawTextLine(Text, font, X, Y, margins.Right - X);
        }

        protected float DrawTextLine(string Text, Font font, float Y)
        {
            return DrawTextLine(Text, font, margins.Left, Y, margins.Width);
        }

        protected float DrawTextLine(string Text, Font font, float Y, StringFormat sf)
        {
            return DrawTextLine(Text, font, margins.Left, Y, margins.Width, sf);
        }

        // Ohne Kürzen wird der Text ganz gedruckt
        protected float DrawTextLine(string Text, Font font, float Y, StringFormat sf, bool Kürzen)
        {
            // With Kürzen true, this is the same as the shortening overload.
            if (Kürzen)
                return DrawTextLine(Text, font, Y, sf);
            // Without shortening, the rectangle spans the full content width and only one
            // unwrapped line is measured for its height.
            SizeF size = g.MeasureString(Text, font);
            if (Draw)
                g.DrawString(Text, font, StandardBrush, new RectangleF(margins.Left - DeviceMargins.leftMargin, Y - DeviceMargins.topMargin, margins.Width, size.Height), sf);
            return Y + size.Height;
        }

        //------------------------------------------------------------
        // Mehrzeiligen Text drucken, was nicht mehr auf die Seite passt
        // kommt in TextCut zurück
        protected float DrawTextBlock(string Text, Font font, float X, float Y, float width, float MarginBottom, StringFormat sf, out string TextCut)
        {
            SizeF size = g.MeasureString(Text, font, (int)width, sf);
            // Space left down to the bottom margin, minus MarginBottom, with a 0.5 mm tolerance so
            // that text that fits within measuring rounding is not cut.
            float available = margins.Bottom - MarginBottom - Y + 0.5f;
            TextCut = "";

            while (size.Height > available)
            {
                // The text is cut at whichever is later, the last space or the last newline.
                int space = Text.LastIndexOf(' ');
                int newline = Text.LastIndexOf("\n");
                int pos = space > newline ? space : newline;
                // The piece from the separator to the end moves to the front of TextCut. For
                // example, "a b c" becomes Text "a b" and TextCut " c".
                if (pos > 0)
                {
                    TextCut = Text.Substring(pos) + TextCut;
                    Text = Text.Substring(0, pos);
                }
                else
                {
                    // With no separator after the first character, single characters are moved one
                    // at a time. An empty Text ends the loop, even if a single empty line still
                    // does not fit.
                    if (Text == "")
                        break;
                    TextCut = Text[Text.Length - 1].ToString() + TextCut;
                    Text = Text.Substring(0, Text.Length - 1);
                }
                size = g.MeasureString(Text, font, (int)width, sf);
            }

            // Leading spaces and line breaks carried over by the cut are removed, so the
            // continuation does not start with blank space.
            TextCut = TextCut.TrimStart(' ', '\n', '\r');

            if (Draw)
                g.DrawString(Text, font, StandardBrush, new RectangleF(X - DeviceMargins.leftMargin, Y - DeviceMargins.topMargin, width, size.Height), sf);
            // Returns Y plus the height of the part kept on this page; TextCut holds what remains,
            // or "" when everything fitted.
            return Y + size.Height;
        }

        protected float DrawTextBlock(string Text, Font font, float X, float Y, float width, float MarginBottom, out string TextCut)
        {
            return DrawTextBlock(Text, font, X, Y, width, MarginBottom, sfLeft, out TextCut);
        }

        protected float DrawTextBlock(string Text, Font font, float X, float Y, out string TextCut)
        {
            // The width runs from X to the content width, and no extra bottom space is reserved.
            return DrawTextBlock(Text, font, X, Y, margins.Width - X, 0, out TextCut);
        }

        protected float DrawTextBlock(string Text, Font font, float Y, out string TextCut)
        {
            return DrawTextBlock(Text, font, margins.Left, Y, margins.Width, 0, out TextCut);
        }

        protected float DrawTextBlock(string Text, Font font, float Y, StringFormat sf, out string TextCut)
        {
            return DrawTextBlock(Text, font, margins.Left, Y, margins.Width, 0, sf, out TextCut);
        }

        // Dasselbe mit ref: C# unterscheidet Überladungen nicht nur nach ref/out, darum ist Y hier double
        protected float DrawTextBlock(string Text, Font font, float X, double Y, float width, float MarginBottom, ref string TextCut)
        {
            // Whatever TextCut held on entry is replaced, just as with the out overloads.
            return DrawTextBlock(Text, font, X, (float)Y, width, MarginBottom, out TextCut);
        }

        protected float DrawTextBlock(string Text, Font font, float X, double Y, ref string TextCut)
        {
            return DrawTextBlock(Text, font, X, (float)Y, out TextCut);
        }

        protected float DrawTextBlock(string Text, Font font, double Y, ref string TextCut)
        {
            return DrawTextBlock(Text, font, (float)Y, out TextCut);
        }

        protected float DrawTextBlock(string Text, Font font, double Y, StringFormat sf, ref string TextCut)
        {
            return DrawTextBlock(Text, font, (float)Y, sf, out TextCut);
        }

        //------------------------------------------------------------
        // Waagerechte Linie drucken
        protected float DrawHorizontalLine(float X, float Y, float width)
        {
            if (Draw)
                g.DrawLine(LinePen, X - DeviceMargins.leftMargin, Y + 0.5f - DeviceMargins.topMargin, X + width - DeviceMargins.leftMargin, Y + 0.5f - DeviceMargins.topMargin);
            // Each rule takes 1 mm of vertical space, whether or not it is drawn.
            return Y + 1;
        }

        protected float DrawHorizontalLine(float Y)
        {
            return DrawHorizontalLine(margins.Left, Y, margins.Width);
        }

        //------------------------------------------------------------
        // Formatierung von Beträgen, Minus hinten
        public static string BetragString(double d)
        {
            // The absolute value is formatted with thousands grouping and two decimals, and the
            // minus sign goes at the end. Separators follow the current culture, so with German
            // settings -1234.5 gives "1.234,50-" and 0 gives "0,00".
            return (d < 0 ? -d : d).ToString("###,###,##0.00") + (d < 0 ? "-" : "");
        }

        public static string BetragString(double d, bool MitVorzeichen)
        {
            string betrag = BetragString(d);
            // Without the sign, negative and positive amounts look the same.
            if (!MitVorzeichen)
                betrag = betrag.Replace("-", "");
            return betrag;
        }

        //------------------------------------------------------------
        // Formatierung von Mengen, Minus hinten
        public static string MengenString(double Menge, int Nachkommastellen)
        {
            string menge = "";
            if (Nachkommastellen > 0)
            {
                string format = "0.";
                // Builds a format with the requested number of decimals; for example, 3 gives
                // "0.000".
                while (Nachkommastellen-- > 0)
                    format += "0";
                // The value is rounded by the format, so -3.456 with 2 decimals gives "3,46-" in a
                // German culture.
                menge = Math.Abs(Menge).ToString(format);
            }
            else
                menge = Math.Abs(Menge).ToString("0");

            if (Menge < 0)
                menge += "-";
            return menge;
        }

        //------------------------------------------------------------
        // Preis mit Verrechnungsmenge
        public static string PreisString(double Preis, double Verrechnungsmenge)
        {
            // A pricing quantity of 0 or 1 prints only the amount; any other value is appended, so
            // 12.5 per 100 gives "12,50/100" in a German culture.
            if (Verrechnungsmenge != 1 && Verrechnungsmenge != 0)
                return BetragString(Preis) + "/" + Verrechnungsmenge.ToString();
            return BetragString(Preis);
        }


        #endregion

        #region Report

        //------------------------------------------------------------
        // Constructor, der den Drucker übergeben bekommt
        protected MLReport() : this(Drucker.StandardDrucker)
        {
        }

        /// <summary>
        /// Page settings are loaded for the company name and printer, and the printer settings are
        /// taken from them. Because Lizensiert is read only here, changing it later does not affect
        /// reports that already exist.
        /// </summary>
        protected MLReport(Drucker Drucker) {
            DefaultPageSettings = StorablePageSettings.GetDefaultSettings(Firmenbezeichnung, Drucker);
            PrinterSettings = DefaultPageSettings.PrinterSettings;

            // An empty watermark still goes through measuring and drawing on each page, but
            // nothing becomes visible.
            if (Lizensiert) Wasserzeichen = "";
        }

        /// <summary>
        /// Called from OnBeginPrint the first time this report is printed, before any page is laid
        /// out.
        /// </summary>
        protected virtual void InitReport()
        {
        }

        //------------------------------------------------------------
        // Auf den Drucker drucken 
        public virtual void PrintToPrinter(int Copies)
        {
            // Counts the first copy as the original and prints the others as separate copy jobs.
            PrintToPrinter(DefaultPageSettings.PrinterSettings, Copies, true);
        }

        //------------------------------------------------------------
        // Auf den Drucker drucken 
        public virtual void PrintToPrinter(int Copies, bool PrintKopie)
        {
            PrintToPrinter(DefaultPageSettings.PrinterSettings, Copies, PrintKopie);
        }

        //------------------------------------------------------------
        // Auf den Drucker drucken 
        public virtual void PrintToPrinter(PrinterSettings ps, int Copies)
        {
            PrintToPrinter(ps, Copies, true);
        }

        //------------------------------------------------------------
        // Auf den Drucker mit übergebenen PrinterSettings drucken
        public virtual void PrintToPrinter(PrinterSettings ps, int Copies, bool PrintKopie)
        {
            // When the static NoPrinting is set, no report prints anything.
            if (NoPrinting == true) return;

            ps.Collate = true;

            PrinterSettings = ps;
            // StandardPrintController prints without the progress dialog that the default
            // controller shows. As it is not a preview controller, OnPrintPage takes the printer
            // path under Mono.
            PrintController = new StandardPrintController();
            if (!PrintKopie)
            {
                // Without separate copies, the whole count goes to the printer as one job with
                // collated copies.
                PrinterSettings.Copies = (short)Copies;
                Print();
            }
            else
            {
                // The first job is the original, printed while Kopie has its current value. A
                // count of 0 or less prints nothing.
                if (Copies-- > 0) Print();
                if (Copies <= 0) return;

                // From here on, Kopie is true for each remaining job, so with Copies 3 there is
                // one original and two copy jobs. It is not reset afterwards.
                Kopie = true;
                for (int i = 0; i < Copies; i++)
                {
                    Print();
                }
            }
        }

        #endregion

        RectangleF MMToPixelConv(Graphics grfx, RectangleF rectf)
        {
            // Millimetres divided by 25.4 give inches, and inches times the device resolution give
            // pixels.
            rectf.X = rectf.X / 25.4f * grfx.DpiX;
            rectf.Width = rectf.Width / 25.4f * grfx.DpiX;
            rectf.Y = rectf.Y / 25.4f * grfx.DpiY;
            rectf.Height = rectf.Height / 25.4f * grfx.DpiY;
            return rectf;
        }

        RectangleF PixelToMMConv(Graphics grfx, RectangleF rectf)
        {
            rectf.X = rectf.X / grfx.DpiX * 25.4f;
            rectf.Width = rectf.Width / grfx.DpiX * 25.4f;
            rectf.Y = rectf.Y / grfx.DpiY * 25.4f;
            rectf.Height = rectf.Height / grfx.DpiY * 25.4f;
            return rectf;
        }

        RectangleF PixelToMMConv(Image img, RectangleF rectf)
        {
            // The image's own resolution sets its physical size; for example, 300 pixels at 300
            // dpi become 25.4 mm.
            rectf.X = rectf.X / img.HorizontalResolution * 25.4f;
            rectf.Width = rectf.Width / img.HorizontalResolution * 25.4f;
            rectf.Y = rectf.Y / img.VerticalResolution * 25.4f;
            rectf.Height = rectf.Height / img.VerticalResolution * 25.4f;
            return rectf;
        }

        protected virtual void DrawLogo(Image logo)
        {
            if (logo != null)
            {
                //Logo drucken
                RectangleF lyout = new RectangleF(margins.Left, 5, margins.Width, margins.Height);
                // The image's physical size in millimetres, used to keep its stated print size.
                RectangleF lbild = PixelToMMConv(logo, new RectangleF(0, 0, logo.Width, logo.Height));
                float ratio = lbild.Width / lbild.Height;
                // Tall logos are scaled down to 50 mm high, keeping their aspect ratio. For
                // example, 101.6 × 50.8 mm becomes 100 × 50 mm.
                if (lbild.Height > 50f)
                {
                    lbild.Height = 50f;
                    lbild.Width = lbild.Height * ratio;
                }
                // A logo still wider than the content area is then scaled down to that width.
                if (lbild.Width > lyout.Width)
                {
                    lbild.Width = lyout.Width;
                    lbild.Height = lbild.Width / ratio;
                }
                // The logo sits flush right, 2 mm inside the right edge of the content area.
                lbild.X = lyout.Width + lyout.Left - lbild.Width - 2;
                lbild.Y = lyout.Top;
                // Drawn regardless of Draw and without subtracting the device margins, unlike the
                // text helpers.
                g.DrawImage(logo, lbild, new RectangleF(0, 0, logo.Width, logo.Height), GraphicsUnit.Pixel);

            }
        }

        /// <summary>
        /// Same placement as DrawLogo(Image), but it also returns where content can start below the
        /// logo.
        /// </summary>
        protected virtual float DrawLogo(Image logo, float Y)
        {
            if (logo != null)
            {
                //Logo drucken
                RectangleF lyout = new RectangleF(margins.Left, 5, margins.Width, margins.Height);
                RectangleF lbild = PixelToMMConv(logo, new RectangleF(0, 0, logo.Width, logo.Height));
                float ratio = lbild.Width / lbild.Height;
                if (lbild.Height > 50f)
                {
                    lbild.Height = 50f;
                    lbild.Width = lbild.Height * ratio;
                }
                if (lbild.Width > lyout.Width)
                {
                    lbild.Width = lyout.Width;
                    lbild.Height = lbild.Width / ratio;
                }
                lbild.X = lyout.Width + lyout.Left - lbild.Width - 2;
                lbild.Y = lyout.Top;
                g.DrawImage(logo, lbild, new RectangleF(0, 0, logo.Width, logo.Height), GraphicsUnit.Pixel);

                // The start is the later of the top margin and 5 mm below the logo. For example, a
                // 50 mm logo at 5 mm gives 60 unless the top margin is lower on the page.
                float Ylogo = margins.Top;
                if (lbild.Height + lyout.Top + 5 > Ylogo)
                    Ylogo = lbild.Height + lyout.Top + 5;

                // When logo is null, Y is returned unchanged.
                Y = Ylogo;
            }
            return Y;
        }

        /// <summary>
        /// Draws the logo at the bottom right of the printable paper area. It returns how many
        /// millimetres the logo reaches above the bottom margin, so that a caller can reserve that
        /// much, for example as MarginBottom.
        /// </summary>
        protected virtual float DrawFooterLogo(Image logo)
        {
            float cutLogoHeight = 0;

            if (logo != null)
            {
                //Logo drucken
                RectangleF lyout = new RectangleF(margins.Left, paperMargins.Top, margins.Width, paperMargins.Height);
                RectangleF lbild = PixelToMMConv(logo, new RectangleF(0, 0, logo.Width, logo.Height));
                float ratio = lbild.Width / lbild.Height;
                if (lbild.Height > 50f)
                {
                    lbild.Height = 50f;
                    lbild.Width = lbild.Height * ratio;
                }
                if (lbild.Width > lyout.Width)
                {
                    lbild.Width = lyout.Width;
                    lbild.Height = lbild.Width / ratio;
                }



                SizeF txtsz = this.g.MeasureString(Lizenznehmer, StandardFont, margins.Size);

                lbild.X = lyout.Width + lyout.Left - lbild.Width - 2;
                // The bottom edge of the logo is aligned with the bottom of the printable area.
                lbild.Y = lyout.Top + lyout.Height - lbild.Height;
                //drohendem Gerätedeltarand entgegenwirken,
                //"Das Programm druckt nicht innerhalb des vom Drucker definierten bedruckbaren Bereichs.
                //Der erforderliche Rand beträgt 4 mm und ist im Programm in der Datei 'Mustang.exe.config' 
                //im Bereich 'PrintMargins' des TopLevel-Biulldingblocks'Settings' so anzupassen das der ausgdruckte 
                //Bereich mit dem definiertem bedruckbaren Bereich übereinstimmt. "

                cutLogoHeight = lbild.Height- (paperMargins.Top + paperMargins.Height - margins.Top - margins.Height);
                // For example, with the printable area ending at 290 mm and the margin at 272 mm,
                // there is an 18 mm gap; a 30 mm logo then reaches 12 mm into the content area.
                if (cutLogoHeight < 0) { cutLogoHeight = 0.0f; }  // negatives Delta wir nicht als zusätzliche 
                                                                 //Druckbereichshöhe verwendet!


                g.DrawImage(logo, lbild, new RectangleF(0, 0, logo.Width, logo.Height), GraphicsUnit.Pixel);
            }
            // Returns 0 when logo is null.
            return cutLogoHeight;
        }
    }
}
