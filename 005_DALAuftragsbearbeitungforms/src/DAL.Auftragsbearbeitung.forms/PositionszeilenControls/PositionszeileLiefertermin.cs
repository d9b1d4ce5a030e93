/*
 * Small fixed dialog that shows an article's number and description and offers a date picker. OK
 * and Cancel close it with the matching DialogResult, and the picker is public, so its value can
 * be read afterwards.
 */
using System;
using System.Windows.Forms;

using Galtaza.DoubleTextBox;
using Galtaza.AuswahlControl;
using Galtaza.DateTimeKWPicker;

using DAL.Artikel;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Artikel.Forms;
using DAL.Kontakt.Forms;
using DAL.Lagerplatz;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	public partial class PositionszeileLiefertermin : Form
	{
		public PositionszeileLiefertermin()
		{
			InitializeComponent();
		}

		public PositionszeileLiefertermin(FirmenDaten Firmendaten, Artikel.Artikel Artikel, DateTime Liefertermin) : this()
		{
			// A null or empty article returns early, leaving the designer's labels and the
			// designer's date, not Liefertermin.
			if(Artikel == null)
				return;
			
			if(Artikel.Empty)
				return;
			
			// Viewing the article as an ArtikelItem gives the display number and description.
			ArtikelItem ArtikelItem					= Artikel;
			LabelArtikelnummer.Text					= ArtikelItem.ArtikelnummerView;
			LabelBezeichnung.Text					= ArtikelItem.Bezeichnung;
			
			DateTimeKWPickerLiefertermin.Value		= Liefertermin;
		} //public PositionszeileLiefertermin(FirmenDaten Firmendaten, Artikel.Artikel Artikel, DateTime Liefertermin) : this()
}
}
