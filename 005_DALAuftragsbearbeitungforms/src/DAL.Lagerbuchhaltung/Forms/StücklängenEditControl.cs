/*
 * Edits one StücklängenItem as fifteen pairs of piece count and length, together with a number, a
 * description and a gross weight, and shows a running total. Init binds the editable boxes to the
 * item's properties. Every count and length box raises TextChanged into UpdateGesamtMenge. That
 * method sums count times length over all fifteen pairs, scales the sum by the conversion factor
 * box and writes it, followed by Einheit, into LabelGesamtMenge. Editing the conversion factor box
 * pushes the new factor into every length box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Teslab.DoubleTextBox;

using DAL.Common.Forms;

using DAL;
using DAL.Stammdaten.Forms;
namespace DAL.Lagerbuchhaltung.Forms
{
	/// <summary>
	/// Zusammenfassung für StücklängenEditControl.
	/// </summary>
	public class StücklängenEditControl : ControlBase
	{
        private DoubleTextBox TextBoxUmrechnungsfaktor;
        private System.Windows.Forms.Label LabelUmrechnungsfaktor;
        private System.Windows.Forms.Label LabelNummer;
        private DoubleTextBox TextBoxNummer;
        private System.Windows.Forms.Label LabelBezeichnung;
        private System.Windows.Forms.TextBox TextBoxBezeichnung;
        /// <summary>
        /// The fifteen count/length pairs form a grid of three rows (y 128, 144, 160) and five
        /// columns. Pairs 1–5 fill the first row, 6–10 the second and 11–15 the third, and the tab
        /// order moves through each pair count-then-length from index 4 to 33.
        /// </summary>
        private DoubleTextBox TextBoxStück1;
        private System.Windows.Forms.Label label1;
        private StücklängenMengenTextBox TextBoxMenge1;
        private System.Windows.Forms.Label label2;
        private DoubleTextBox TextBoxStück6;
        private StücklängenMengenTextBox TextBoxMenge6;
        private System.Windows.Forms.Label label3;
        private StücklängenMengenTextBox TextBoxMenge11;
        private DoubleTextBox TextBoxStück11;
        private StücklängenMengenTextBox TextBoxMenge2;
        private System.Windows.Forms.Label label4;
        private DoubleTextBox TextBoxStück2;
        private System.Windows.Forms.Label label5;
        private DoubleTextBox TextBoxStück7;
        private StücklängenMengenTextBox TextBoxMenge7;
        private System.Windows.Forms.Label label6;
        private StücklängenMengenTextBox TextBoxMenge12;
        private DoubleTextBox TextBoxStück12;
        private StücklängenMengenTextBox TextBoxMenge3;
        private System.Windows.Forms.Label label7;
        private DoubleTextBox TextBoxStück3;
        private System.Windows.Forms.Label label8;
        private DoubleTextBox TextBoxStück8;
        private StücklängenMengenTextBox TextBoxMenge8;
        private System.Windows.Forms.Label label9;
        private StücklängenMengenTextBox TextBoxMenge13;
        private DoubleTextBox TextBoxStück13;
        private StücklängenMengenTextBox TextBoxMenge4;
        private System.Windows.Forms.Label label10;
        private DoubleTextBox TextBoxStück4;
        private System.Windows.Forms.Label label11;
        private DoubleTextBox TextBoxStück9;
        private StücklängenMengenTextBox TextBoxMenge9;
        private System.Windows.Forms.Label label12;
        private StücklängenMengenTextBox TextBoxMenge14;
        private DoubleTextBox TextBoxStück14;
        private StücklängenMengenTextBox TextBoxMenge5;
        private System.Windows.Forms.Label label13;
        private DoubleTextBox TextBoxStück5;
        private System.Windows.Forms.Label label14;
        private DoubleTextBox TextBoxStück10;
        private StücklängenMengenTextBox TextBoxMenge10;
        private System.Windows.Forms.Label label15;
        private StücklängenMengenTextBox TextBoxMenge15;
        private DoubleTextBox TextBoxStück15;
        private System.Windows.Forms.Label label16;
        private DoubleTextBox TextBoxGewicht;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label LabelArtikelbezeichnung;
        private System.Windows.Forms.Label LabelArtikelnummer1;
        private System.Windows.Forms.Label LabelArtikelnummer;
        private System.Windows.Forms.Label LabelGesamtMenge;

        /// <summary>
        /// Unit text appended to the total after a space; with the default empty string the label
        /// ends in a bare trailing space.
        /// </summary>
        public string Einheit = "";


		public StücklängenEditControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Count boxes use zero decimals and length boxes two, and no numeric box accepts
        /// negatives. Every count and length box is wired to UpdateGesamtMenge, while the
        /// conversion factor box has its own handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextBoxUmrechnungsfaktor = new Teslab.DoubleTextBox.DoubleTextBox();
            this.LabelUmrechnungsfaktor = new System.Windows.Forms.Label();
            this.LabelNummer = new System.Windows.Forms.Label();
            this.TextBoxNummer = new Teslab.DoubleTextBox.DoubleTextBox();
            this.LabelBezeichnung = new System.Windows.Forms.Label();
            this.TextBoxBezeichnung = new System.Windows.Forms.TextBox();
            this.TextBoxStück1 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TextBoxMenge1 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TextBoxStück6 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge6 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TextBoxMenge11 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.TextBoxStück11 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge2 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TextBoxStück2 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TextBoxStück7 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge7 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.TextBoxMenge12 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.TextBoxStück12 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge3 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.TextBoxStück3 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.TextBoxStück8 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge8 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.TextBoxMenge13 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.TextBoxStück13 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge4 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.TextBoxStück4 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.TextBoxStück9 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge9 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.TextBoxMenge14 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.TextBoxStück14 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge5 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.TextBoxStück5 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.TextBoxStück10 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxMenge10 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.TextBoxMenge15 = new DAL.Lagerbuchhaltung.Forms.StücklängenMengenTextBox();
            this.TextBoxStück15 = new Teslab.DoubleTextBox.DoubleTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.TextBoxGewicht = new Teslab.DoubleTextBox.DoubleTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.LabelGesamtMenge = new System.Windows.Forms.Label();
            this.LabelArtikelbezeichnung = new System.Windows.Forms.Label();
            this.LabelArtikelnummer1 = new System.Windows.Forms.Label();
            this.LabelArtikelnummer = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TextBoxUmrechnungsfaktor
            // 
            this.TextBoxUmrechnungsfaktor.AllowNegativeNumbers = false;
            this.TextBoxUmrechnungsfaktor.Decimal = 3;
            this.TextBoxUmrechnungsfaktor.Location = new System.Drawing.Point(120, 72);
            this.TextBoxUmrechnungsfaktor.Name = "TextBoxUmrechnungsfaktor";
            this.TextBoxUmrechnungsfaktor.Size = new System.Drawing.Size(96, 20);
            this.TextBoxUmrechnungsfaktor.TabIndex = 1;
            this.TextBoxUmrechnungsfaktor.Text = "1";
            this.TextBoxUmrechnungsfaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxUmrechnungsfaktor.Value = 1;
            this.TextBoxUmrechnungsfaktor.TextChanged += new System.EventHandler(this.TextBoxUmrechnungsfaktor_TextChanged);
            // 
            // LabelUmrechnungsfaktor
            // 
            this.LabelUmrechnungsfaktor.Location = new System.Drawing.Point(0, 72);
            this.LabelUmrechnungsfaktor.Name = "LabelUmrechnungsfaktor";
            this.LabelUmrechnungsfaktor.Size = new System.Drawing.Size(120, 23);
            this.LabelUmrechnungsfaktor.TabIndex = 102;
            this.LabelUmrechnungsfaktor.Text = "Umrechnungsfaktor:";
            this.LabelUmrechnungsfaktor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelNummer
            // 
            this.LabelNummer.Location = new System.Drawing.Point(0, 88);
            this.LabelNummer.Name = "LabelNummer";
            this.LabelNummer.Size = new System.Drawing.Size(24, 23);
            this.LabelNummer.TabIndex = 102;
            this.LabelNummer.Text = "Nr.";
            this.LabelNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxNummer
            // 
            this.TextBoxNummer.AllowNegativeNumbers = false;
            this.TextBoxNummer.Decimal = 3;
            this.TextBoxNummer.Location = new System.Drawing.Point(32, 96);
            this.TextBoxNummer.Name = "TextBoxNummer";
            this.TextBoxNummer.Size = new System.Drawing.Size(64, 20);
            this.TextBoxNummer.TabIndex = 2;
            this.TextBoxNummer.Text = "0";
            this.TextBoxNummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxNummer.Value = 0;
            // 
            // LabelBezeichnung
            // 
            this.LabelBezeichnung.Location = new System.Drawing.Point(120, 96);
            this.LabelBezeichnung.Name = "LabelBezeichnung";
            this.LabelBezeichnung.Size = new System.Drawing.Size(96, 23);
            this.LabelBezeichnung.TabIndex = 102;
            this.LabelBezeichnung.Text = "Bezeichnung";
            this.LabelBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxBezeichnung
            // 
            this.TextBoxBezeichnung.Location = new System.Drawing.Point(256, 96);
            this.TextBoxBezeichnung.MaxLength = 30;
            this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
            this.TextBoxBezeichnung.Size = new System.Drawing.Size(192, 20);
            this.TextBoxBezeichnung.TabIndex = 3;
            this.TextBoxBezeichnung.Text = "";
            // 
            // TextBoxStück1
            // 
            this.TextBoxStück1.AllowNegativeNumbers = false;
            this.TextBoxStück1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück1.Decimal = 0;
            this.TextBoxStück1.Location = new System.Drawing.Point(32, 128);
            this.TextBoxStück1.Name = "TextBoxStück1";
            this.TextBoxStück1.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück1.TabIndex = 4;
            this.TextBoxStück1.Text = "0";
            this.TextBoxStück1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück1.Value = 0;
            this.TextBoxStück1.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(64, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 23);
            this.label1.TabIndex = 105;
            this.label1.Text = "x";
            // 
            // TextBoxMenge1
            // 
            this.TextBoxMenge1.AllowNegativeNumbers = false;
            this.TextBoxMenge1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge1.Decimal = 2;
            this.TextBoxMenge1.Location = new System.Drawing.Point(80, 128);
            this.TextBoxMenge1.Name = "TextBoxMenge1";
            this.TextBoxMenge1.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge1.TabIndex = 5;
            this.TextBoxMenge1.Text = "0";
            this.TextBoxMenge1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge1.Value = 0;
            this.TextBoxMenge1.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(64, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 23);
            this.label2.TabIndex = 105;
            this.label2.Text = "x";
            // 
            // TextBoxStück6
            // 
            this.TextBoxStück6.AllowNegativeNumbers = false;
            this.TextBoxStück6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück6.Decimal = 0;
            this.TextBoxStück6.Location = new System.Drawing.Point(32, 144);
            this.TextBoxStück6.Name = "TextBoxStück6";
            this.TextBoxStück6.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück6.TabIndex = 14;
            this.TextBoxStück6.Text = "0";
            this.TextBoxStück6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück6.Value = 0;
            this.TextBoxStück6.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge6
            // 
            this.TextBoxMenge6.AllowNegativeNumbers = false;
            this.TextBoxMenge6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge6.Decimal = 2;
            this.TextBoxMenge6.Location = new System.Drawing.Point(80, 144);
            this.TextBoxMenge6.Name = "TextBoxMenge6";
            this.TextBoxMenge6.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge6.TabIndex = 15;
            this.TextBoxMenge6.Text = "0";
            this.TextBoxMenge6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge6.Value = 0;
            this.TextBoxMenge6.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(64, 160);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 23);
            this.label3.TabIndex = 105;
            this.label3.Text = "x";
            // 
            // TextBoxMenge11
            // 
            this.TextBoxMenge11.AllowNegativeNumbers = false;
            this.TextBoxMenge11.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge11.Decimal = 2;
            this.TextBoxMenge11.Location = new System.Drawing.Point(80, 160);
            this.TextBoxMenge11.Name = "TextBoxMenge11";
            this.TextBoxMenge11.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge11.TabIndex = 25;
            this.TextBoxMenge11.Text = "0";
            this.TextBoxMenge11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge11.Value = 0;
            this.TextBoxMenge11.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxStück11
            // 
            this.TextBoxStück11.AllowNegativeNumbers = false;
            this.TextBoxStück11.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück11.Decimal = 0;
            this.TextBoxStück11.Location = new System.Drawing.Point(32, 160);
            this.TextBoxStück11.Name = "TextBoxStück11";
            this.TextBoxStück11.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück11.TabIndex = 24;
            this.TextBoxStück11.Text = "0";
            this.TextBoxStück11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück11.Value = 0;
            this.TextBoxStück11.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge2
            // 
            this.TextBoxMenge2.AllowNegativeNumbers = false;
            this.TextBoxMenge2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge2.Decimal = 2;
            this.TextBoxMenge2.Location = new System.Drawing.Point(208, 128);
            this.TextBoxMenge2.Name = "TextBoxMenge2";
            this.TextBoxMenge2.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge2.TabIndex = 7;
            this.TextBoxMenge2.Text = "0";
            this.TextBoxMenge2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge2.Value = 0;
            this.TextBoxMenge2.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(192, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 23);
            this.label4.TabIndex = 149;
            this.label4.Text = "x";
            // 
            // TextBoxStück2
            // 
            this.TextBoxStück2.AllowNegativeNumbers = false;
            this.TextBoxStück2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück2.Decimal = 0;
            this.TextBoxStück2.Location = new System.Drawing.Point(160, 128);
            this.TextBoxStück2.Name = "TextBoxStück2";
            this.TextBoxStück2.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück2.TabIndex = 6;
            this.TextBoxStück2.Text = "0";
            this.TextBoxStück2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück2.Value = 0;
            this.TextBoxStück2.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(192, 144);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 23);
            this.label5.TabIndex = 148;
            this.label5.Text = "x";
            // 
            // TextBoxStück7
            // 
            this.TextBoxStück7.AllowNegativeNumbers = false;
            this.TextBoxStück7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück7.Decimal = 0;
            this.TextBoxStück7.Location = new System.Drawing.Point(160, 144);
            this.TextBoxStück7.Name = "TextBoxStück7";
            this.TextBoxStück7.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück7.TabIndex = 16;
            this.TextBoxStück7.Text = "0";
            this.TextBoxStück7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück7.Value = 0;
            this.TextBoxStück7.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge7
            // 
            this.TextBoxMenge7.AllowNegativeNumbers = false;
            this.TextBoxMenge7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge7.Decimal = 2;
            this.TextBoxMenge7.Location = new System.Drawing.Point(208, 144);
            this.TextBoxMenge7.Name = "TextBoxMenge7";
            this.TextBoxMenge7.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge7.TabIndex = 17;
            this.TextBoxMenge7.Text = "0";
            this.TextBoxMenge7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge7.Value = 0;
            this.TextBoxMenge7.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(192, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 23);
            this.label6.TabIndex = 147;
            this.label6.Text = "x";
            // 
            // TextBoxMenge12
            // 
            this.TextBoxMenge12.AllowNegativeNumbers = false;
            this.TextBoxMenge12.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge12.Decimal = 2;
            this.TextBoxMenge12.Location = new System.Drawing.Point(208, 160);
            this.TextBoxMenge12.Name = "TextBoxMenge12";
            this.TextBoxMenge12.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge12.TabIndex = 27;
            this.TextBoxMenge12.Text = "0";
            this.TextBoxMenge12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge12.Value = 0;
            this.TextBoxMenge12.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxStück12
            // 
            this.TextBoxStück12.AllowNegativeNumbers = false;
            this.TextBoxStück12.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück12.Decimal = 0;
            this.TextBoxStück12.Location = new System.Drawing.Point(160, 160);
            this.TextBoxStück12.Name = "TextBoxStück12";
            this.TextBoxStück12.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück12.TabIndex = 26;
            this.TextBoxStück12.Text = "0";
            this.TextBoxStück12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück12.Value = 0;
            this.TextBoxStück12.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge3
            // 
            this.TextBoxMenge3.AllowNegativeNumbers = false;
            this.TextBoxMenge3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge3.Decimal = 2;
            this.TextBoxMenge3.Location = new System.Drawing.Point(328, 128);
            this.TextBoxMenge3.Name = "TextBoxMenge3";
            this.TextBoxMenge3.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge3.TabIndex = 9;
            this.TextBoxMenge3.Text = "0";
            this.TextBoxMenge3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge3.Value = 0;
            this.TextBoxMenge3.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(312, 128);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 23);
            this.label7.TabIndex = 159;
            this.label7.Text = "x";
            // 
            // TextBoxStück3
            // 
            this.TextBoxStück3.AllowNegativeNumbers = false;
            this.TextBoxStück3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück3.Decimal = 0;
            this.TextBoxStück3.Location = new System.Drawing.Point(280, 128);
            this.TextBoxStück3.Name = "TextBoxStück3";
            this.TextBoxStück3.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück3.TabIndex = 8;
            this.TextBoxStück3.Text = "0";
            this.TextBoxStück3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück3.Value = 0;
            this.TextBoxStück3.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(312, 144);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(24, 23);
            this.label8.TabIndex = 158;
            this.label8.Text = "x";
            // 
            // TextBoxStück8
            // 
            this.TextBoxStück8.AllowNegativeNumbers = false;
            this.TextBoxStück8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück8.Decimal = 0;
            this.TextBoxStück8.Location = new System.Drawing.Point(280, 144);
            this.TextBoxStück8.Name = "TextBoxStück8";
            this.TextBoxStück8.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück8.TabIndex = 18;
            this.TextBoxStück8.Text = "0";
            this.TextBoxStück8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück8.Value = 0;
            this.TextBoxStück8.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge8
            // 
            this.TextBoxMenge8.AllowNegativeNumbers = false;
            this.TextBoxMenge8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge8.Decimal = 2;
            this.TextBoxMenge8.Location = new System.Drawing.Point(328, 144);
            this.TextBoxMenge8.Name = "TextBoxMenge8";
            this.TextBoxMenge8.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge8.TabIndex = 19;
            this.TextBoxMenge8.Text = "0";
            this.TextBoxMenge8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge8.Value = 0;
            this.TextBoxMenge8.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(312, 160);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(24, 23);
            this.label9.TabIndex = 157;
            this.label9.Text = "x";
            // 
            // TextBoxMenge13
            // 
            this.TextBoxMenge13.AllowNegativeNumbers = false;
            this.TextBoxMenge13.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge13.Decimal = 2;
            this.TextBoxMenge13.Location = new System.Drawing.Point(328, 160);
            this.TextBoxMenge13.Name = "TextBoxMenge13";
            this.TextBoxMenge13.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge13.TabIndex = 29;
            this.TextBoxMenge13.Text = "0";
            this.TextBoxMenge13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge13.Value = 0;
            this.TextBoxMenge13.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxStück13
            // 
            this.TextBoxStück13.AllowNegativeNumbers = false;
            this.TextBoxStück13.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück13.Decimal = 0;
            this.TextBoxStück13.Location = new System.Drawing.Point(280, 160);
            this.TextBoxStück13.Name = "TextBoxStück13";
            this.TextBoxStück13.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück13.TabIndex = 28;
            this.TextBoxStück13.Text = "0";
            this.TextBoxStück13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück13.Value = 0;
            this.TextBoxStück13.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge4
            // 
            this.TextBoxMenge4.AllowNegativeNumbers = false;
            this.TextBoxMenge4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge4.Decimal = 2;
            this.TextBoxMenge4.Location = new System.Drawing.Point(448, 128);
            this.TextBoxMenge4.Name = "TextBoxMenge4";
            this.TextBoxMenge4.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge4.TabIndex = 11;
            this.TextBoxMenge4.Text = "0";
            this.TextBoxMenge4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge4.Value = 0;
            this.TextBoxMenge4.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(432, 128);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 23);
            this.label10.TabIndex = 169;
            this.label10.Text = "x";
            // 
            // TextBoxStück4
            // 
            this.TextBoxStück4.AllowNegativeNumbers = false;
            this.TextBoxStück4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück4.Decimal = 0;
            this.TextBoxStück4.Location = new System.Drawing.Point(400, 128);
            this.TextBoxStück4.Name = "TextBoxStück4";
            this.TextBoxStück4.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück4.TabIndex = 10;
            this.TextBoxStück4.Text = "0";
            this.TextBoxStück4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück4.Value = 0;
            this.TextBoxStück4.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(432, 144);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(24, 23);
            this.label11.TabIndex = 168;
            this.label11.Text = "x";
            // 
            // TextBoxStück9
            // 
            this.TextBoxStück9.AllowNegativeNumbers = false;
            this.TextBoxStück9.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück9.Decimal = 0;
            this.TextBoxStück9.Location = new System.Drawing.Point(400, 144);
            this.TextBoxStück9.Name = "TextBoxStück9";
            this.TextBoxStück9.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück9.TabIndex = 20;
            this.TextBoxStück9.Text = "0";
            this.TextBoxStück9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück9.Value = 0;
            this.TextBoxStück9.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge9
            // 
            this.TextBoxMenge9.AllowNegativeNumbers = false;
            this.TextBoxMenge9.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge9.Decimal = 2;
            this.TextBoxMenge9.Location = new System.Drawing.Point(448, 144);
            this.TextBoxMenge9.Name = "TextBoxMenge9";
            this.TextBoxMenge9.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge9.TabIndex = 21;
            this.TextBoxMenge9.Text = "0";
            this.TextBoxMenge9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge9.Value = 0;
            this.TextBoxMenge9.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(432, 160);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(24, 23);
            this.label12.TabIndex = 167;
            this.label12.Text = "x";
            // 
            // TextBoxMenge14
            // 
            this.TextBoxMenge14.AllowNegativeNumbers = false;
            this.TextBoxMenge14.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge14.Decimal = 2;
            this.TextBoxMenge14.Location = new System.Drawing.Point(448, 160);
            this.TextBoxMenge14.Name = "TextBoxMenge14";
            this.TextBoxMenge14.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge14.TabIndex = 31;
            this.TextBoxMenge14.Text = "0";
            this.TextBoxMenge14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge14.Value = 0;
            this.TextBoxMenge14.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxStück14
            // 
            this.TextBoxStück14.AllowNegativeNumbers = false;
            this.TextBoxStück14.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück14.Decimal = 0;
            this.TextBoxStück14.Location = new System.Drawing.Point(400, 160);
            this.TextBoxStück14.Name = "TextBoxStück14";
            this.TextBoxStück14.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück14.TabIndex = 30;
            this.TextBoxStück14.Text = "0";
            this.TextBoxStück14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück14.Value = 0;
            this.TextBoxStück14.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge5
            // 
            this.TextBoxMenge5.AllowNegativeNumbers = false;
            this.TextBoxMenge5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge5.Decimal = 2;
            this.TextBoxMenge5.Location = new System.Drawing.Point(568, 128);
            this.TextBoxMenge5.Name = "TextBoxMenge5";
            this.TextBoxMenge5.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge5.TabIndex = 13;
            this.TextBoxMenge5.Text = "0";
            this.TextBoxMenge5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge5.Value = 0;
            this.TextBoxMenge5.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(552, 128);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(24, 23);
            this.label13.TabIndex = 179;
            this.label13.Text = "x";
            // 
            // TextBoxStück5
            // 
            this.TextBoxStück5.AllowNegativeNumbers = false;
            this.TextBoxStück5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück5.Decimal = 0;
            this.TextBoxStück5.Location = new System.Drawing.Point(520, 128);
            this.TextBoxStück5.Name = "TextBoxStück5";
            this.TextBoxStück5.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück5.TabIndex = 12;
            this.TextBoxStück5.Text = "0";
            this.TextBoxStück5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück5.Value = 0;
            this.TextBoxStück5.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(552, 144);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(24, 23);
            this.label14.TabIndex = 178;
            this.label14.Text = "x";
            // 
            // TextBoxStück10
            // 
            this.TextBoxStück10.AllowNegativeNumbers = false;
            this.TextBoxStück10.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück10.Decimal = 0;
            this.TextBoxStück10.Location = new System.Drawing.Point(520, 144);
            this.TextBoxStück10.Name = "TextBoxStück10";
            this.TextBoxStück10.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück10.TabIndex = 22;
            this.TextBoxStück10.Text = "0";
            this.TextBoxStück10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück10.Value = 0;
            this.TextBoxStück10.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxMenge10
            // 
            this.TextBoxMenge10.AllowNegativeNumbers = false;
            this.TextBoxMenge10.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge10.Decimal = 2;
            this.TextBoxMenge10.Location = new System.Drawing.Point(568, 144);
            this.TextBoxMenge10.Name = "TextBoxMenge10";
            this.TextBoxMenge10.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge10.TabIndex = 23;
            this.TextBoxMenge10.Text = "0";
            this.TextBoxMenge10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge10.Value = 0;
            this.TextBoxMenge10.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(552, 160);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(24, 23);
            this.label15.TabIndex = 177;
            this.label15.Text = "x";
            // 
            // TextBoxMenge15
            // 
            this.TextBoxMenge15.AllowNegativeNumbers = false;
            this.TextBoxMenge15.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMenge15.Decimal = 2;
            this.TextBoxMenge15.Location = new System.Drawing.Point(568, 160);
            this.TextBoxMenge15.Name = "TextBoxMenge15";
            this.TextBoxMenge15.Size = new System.Drawing.Size(32, 13);
            this.TextBoxMenge15.TabIndex = 33;
            this.TextBoxMenge15.Text = "0";
            this.TextBoxMenge15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMenge15.Value = 0;
            this.TextBoxMenge15.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // TextBoxStück15
            // 
            this.TextBoxStück15.AllowNegativeNumbers = false;
            this.TextBoxStück15.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxStück15.Decimal = 0;
            this.TextBoxStück15.Location = new System.Drawing.Point(520, 160);
            this.TextBoxStück15.Name = "TextBoxStück15";
            this.TextBoxStück15.Size = new System.Drawing.Size(32, 13);
            this.TextBoxStück15.TabIndex = 32;
            this.TextBoxStück15.Text = "0";
            this.TextBoxStück15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStück15.Value = 0;
            this.TextBoxStück15.TextChanged += new System.EventHandler(this.UpdateGesamtMenge);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(0, 184);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(96, 23);
            this.label16.TabIndex = 102;
            this.label16.Text = "Gewicht brutto:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxGewicht
            // 
            this.TextBoxGewicht.AllowNegativeNumbers = false;
            this.TextBoxGewicht.Decimal = 2;
            this.TextBoxGewicht.Location = new System.Drawing.Point(96, 184);
            this.TextBoxGewicht.Name = "TextBoxGewicht";
            this.TextBoxGewicht.Size = new System.Drawing.Size(56, 20);
            this.TextBoxGewicht.TabIndex = 34;
            this.TextBoxGewicht.Text = "0";
            this.TextBoxGewicht.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxGewicht.Value = 0;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(192, 184);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 23);
            this.label17.TabIndex = 184;
            this.label17.Text = "Gesamtmenge:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelGesamtMenge
            // 
            this.LabelGesamtMenge.Location = new System.Drawing.Point(288, 184);
            this.LabelGesamtMenge.Name = "LabelGesamtMenge";
            this.LabelGesamtMenge.Size = new System.Drawing.Size(272, 23);
            this.LabelGesamtMenge.TabIndex = 185;
            this.LabelGesamtMenge.Text = "0m";
            this.LabelGesamtMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelArtikelbezeichnung
            // 
            this.LabelArtikelbezeichnung.Location = new System.Drawing.Point(120, 24);
            this.LabelArtikelbezeichnung.Name = "LabelArtikelbezeichnung";
            this.LabelArtikelbezeichnung.Size = new System.Drawing.Size(472, 40);
            this.LabelArtikelbezeichnung.TabIndex = 187;
            this.LabelArtikelbezeichnung.Text = "Artikelbezeichnung";
            // 
            // LabelArtikelnummer1
            // 
            this.LabelArtikelnummer1.Location = new System.Drawing.Point(0, 0);
            this.LabelArtikelnummer1.Name = "LabelArtikelnummer1";
            this.LabelArtikelnummer1.Size = new System.Drawing.Size(72, 21);
            this.LabelArtikelnummer1.TabIndex = 186;
            this.LabelArtikelnummer1.Text = "Artikel-Nr.";
            // 
            // LabelArtikelnummer
            // 
            this.LabelArtikelnummer.Location = new System.Drawing.Point(120, 0);
            this.LabelArtikelnummer.Name = "LabelArtikelnummer";
            this.LabelArtikelnummer.Size = new System.Drawing.Size(472, 21);
            this.LabelArtikelnummer.TabIndex = 186;
            this.LabelArtikelnummer.Text = "Artikel-Nr.";
            // 
            // StücklängenEditControl
            // 
            this.Controls.Add(this.LabelArtikelbezeichnung);
            this.Controls.Add(this.LabelArtikelnummer1);
            this.Controls.Add(this.TextBoxMenge15);
            this.Controls.Add(this.TextBoxMenge10);
            this.Controls.Add(this.TextBoxMenge5);
            this.Controls.Add(this.TextBoxMenge14);
            this.Controls.Add(this.TextBoxMenge9);
            this.Controls.Add(this.TextBoxMenge4);
            this.Controls.Add(this.TextBoxMenge13);
            this.Controls.Add(this.TextBoxMenge8);
            this.Controls.Add(this.TextBoxMenge3);
            this.Controls.Add(this.TextBoxMenge12);
            this.Controls.Add(this.TextBoxMenge7);
            this.Controls.Add(this.TextBoxMenge2);
            this.Controls.Add(this.TextBoxMenge11);
            this.Controls.Add(this.TextBoxMenge6);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.TextBoxStück15);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.TextBoxStück14);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.TextBoxStück13);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.TextBoxStück12);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TextBoxStück11);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.TextBoxStück10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.TextBoxStück9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.TextBoxStück8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TextBoxStück7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TextBoxStück6);
            this.Controls.Add(this.LabelGesamtMenge);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.TextBoxGewicht);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.TextBoxStück5);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.TextBoxStück4);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.TextBoxStück3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TextBoxStück2);
            this.Controls.Add(this.TextBoxMenge1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TextBoxBezeichnung);
            this.Controls.Add(this.TextBoxNummer);
            this.Controls.Add(this.LabelUmrechnungsfaktor);
            this.Controls.Add(this.TextBoxUmrechnungsfaktor);
            this.Controls.Add(this.LabelNummer);
            this.Controls.Add(this.LabelBezeichnung);
            this.Controls.Add(this.TextBoxStück1);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.LabelArtikelnummer);
            this.Name = "StücklängenEditControl";
            this.Size = new System.Drawing.Size(600, 208);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Copies the article number and description into read-only labels, then binds the item's
        /// properties: Value for the counts, number and weight, Text for the description, and Menge
        /// for the length boxes.
        /// </summary>
        public void Init(StücklängenItem Stücklängen)
        {
            LabelArtikelnummer.Text      = Stücklängen.Artikel.ArtikelnummerView;
            LabelArtikelbezeichnung.Text = Stücklängen.Artikel.Bezeichnung;

            // Runs before any binding is added, because WinForms throws when a second binding
            // targets the same control property; calling Init again for another item relies on
            // this step.
            ClearDataBindings();
            TextBoxNummer.DataBindings.Add("Value", Stücklängen, "Nummer");
            TextBoxBezeichnung.DataBindings.Add("Text", Stücklängen, "Bezeichnung");
            TextBoxGewicht.DataBindings.Add("Value", Stücklängen, "BruttoGewicht");

            TextBoxStück1.DataBindings.Add("Value", Stücklängen, "Stück1");
            TextBoxStück2.DataBindings.Add("Value", Stücklängen, "Stück2");
            TextBoxStück3.DataBindings.Add("Value", Stücklängen, "Stück3");
            TextBoxStück4.DataBindings.Add("Value", Stücklängen, "Stück4");
            TextBoxStück5.DataBindings.Add("Value", Stücklängen, "Stück5");

            TextBoxStück6.DataBindings.Add("Value", Stücklängen, "Stück6");
            TextBoxStück7.DataBindings.Add("Value", Stücklängen, "Stück7");
            TextBoxStück8.DataBindings.Add("Value", Stücklängen, "Stück8");
            TextBoxStück9.DataBindings.Add("Value", Stücklängen, "Stück9");
            TextBoxStück10.DataBindings.Add("Value", Stücklängen, "Stück10");

            TextBoxStück11.DataBindings.Add("Value", Stücklängen, "Stück11");
            TextBoxStück12.DataBindings.Add("Value", Stücklängen, "Stück12");
            TextBoxStück13.DataBindings.Add("Value", Stücklängen, "Stück13");
            TextBoxStück14.DataBindings.Add("Value", Stücklängen, "Stück14");
            TextBoxStück15.DataBindings.Add("Value", Stücklängen, "Stück15");

            // Length boxes bind through their Menge property, while UpdateGesamtMenge multiplies
            // with their Value.
            TextBoxMenge1.DataBindings.Add ("Menge", Stücklängen, "Menge1");
            TextBoxMenge2.DataBindings.Add ("Menge", Stücklängen, "Menge2");
            TextBoxMenge3.DataBindings.Add ("Menge", Stücklängen, "Menge3");
            TextBoxMenge4.DataBindings.Add ("Menge", Stücklängen, "Menge4");
            TextBoxMenge5.DataBindings.Add ("Menge", Stücklängen, "Menge5");

            TextBoxMenge6.DataBindings.Add ("Menge", Stücklängen, "Menge6");
            TextBoxMenge7.DataBindings.Add ("Menge", Stücklängen, "Menge7");
            TextBoxMenge8.DataBindings.Add ("Menge", Stücklängen, "Menge8");
            TextBoxMenge9.DataBindings.Add ("Menge", Stücklängen, "Menge9");
            TextBoxMenge10.DataBindings.Add("Menge", Stücklängen, "Menge10");

            TextBoxMenge11.DataBindings.Add("Menge", Stücklängen, "Menge11");
            TextBoxMenge12.DataBindings.Add("Menge", Stücklängen, "Menge12");
            TextBoxMenge13.DataBindings.Add("Menge", Stücklängen, "Menge13");
            TextBoxMenge14.DataBindings.Add("Menge", Stücklängen, "Menge14");
            TextBoxMenge15.DataBindings.Add("Menge", Stücklängen, "Menge15");
        }

        /// <summary>
        /// The designer leaves "0m" in the total label; this call replaces it with the total of
        /// whatever the boxes hold when the control is created.
        /// </summary>
        protected override void OnCreateControl()
        {
            UpdateGesamtMenge(this, EventArgs.Empty);
            base.OnCreateControl();
        }

        /// <summary>
        /// Multiplies each count by its length, adds the fifteen products and scales the sum by the
        /// conversion factor. Example: counts 3 and 4 with lengths 2.5 and 1.25, all other pairs 0,
        /// factor 2: (3×2.5 + 4×1.25) × 2 = (7.5 + 5) × 2 = 25, shown as "25 m" when Einheit is
        /// "m". Pairs left at their designer default of 0 add nothing.
        /// </summary>
        private void UpdateGesamtMenge(object sender, EventArgs e)
        {
            Double g = 0.0;
            g += TextBoxStück1.Value * TextBoxMenge1.Value;
            g += TextBoxStück2.Value * TextBoxMenge2.Value;
            g += TextBoxStück3.Value * TextBoxMenge3.Value;
            g += TextBoxStück4.Value * TextBoxMenge4.Value;
            g += TextBoxStück5.Value * TextBoxMenge5.Value;
            g += TextBoxStück6.Value * TextBoxMenge6.Value;
            g += TextBoxStück7.Value * TextBoxMenge7.Value;
            g += TextBoxStück8.Value * TextBoxMenge8.Value;
            g += TextBoxStück9.Value * TextBoxMenge9.Value;
            g += TextBoxStück10.Value * TextBoxMenge10.Value;
            g += TextBoxStück11.Value * TextBoxMenge11.Value;
            g += TextBoxStück12.Value * TextBoxMenge12.Value;
            g += TextBoxStück13.Value * TextBoxMenge13.Value;
            g += TextBoxStück14.Value * TextBoxMenge14.Value;
            g += TextBoxStück15.Value * TextBoxMenge15.Value;
            // Applied once to the finished sum rather than to each product; because multiplication
            // distributes, the result is the same either way.
            g *= TextBoxUmrechnungsfaktor.Value;
            // ToString uses the current culture and no fixed precision, so the decimal separator
            // follows the UI culture and the total is not rounded to the boxes' two decimals.
            LabelGesamtMenge.Text = g.ToString() + " " + Einheit;
        }

        /// <summary>
        /// Reads the factor once and hands it to each length box. Only the direct children in
        /// Controls are visited, which reaches all fifteen length boxes because InitializeComponent
        /// adds them straight to this control.
        /// </summary>
        private void TextBoxUmrechnungsfaktor_TextChanged(object sender, System.EventArgs e)
        {
            Double f = TextBoxUmrechnungsfaktor.Value;
            foreach (Control c in Controls)
            {
                // The type test skips the count boxes, labels and the other DoubleTextBox fields,
                // so only the length boxes receive the factor.
                if (c is StücklängenMengenTextBox)
                {
                    StücklängenMengenTextBox tb = (StücklängenMengenTextBox)c;
                    tb.Umrechnungsfaktor = f;
                }
            }
        }
    }
}
