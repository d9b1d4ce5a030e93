/*
 * Dialog for a position's additional data. The constructor that takes arguments shows the
 * article's number and name as labels, and preloads supplier, purchase price and stock flag.
 */
using System.Windows.Forms;

using Galtaza.DoubleTextBox;
using Galtaza.AuswahlControl;
using Galtaza.YesNoControl;

using DAL.Artikel;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Artikel.Forms;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Lagerplatz;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	public partial class Positionszeilezusatzdaten : Form
	{
		public Positionszeilezusatzdaten()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Suppliers are picked from the company's supplier list. The given supplier, price and
		/// flag are the initial values.
		/// </summary>
		public Positionszeilezusatzdaten(FirmenDaten Firmendaten, Artikel.Artikel Artikel, KontaktItemView Lieferant, double Einstandspreis, bool Lagerartikel) : this()
		{
			// Without an article, or with an empty one, nothing is filled in beyond what
			// InitializeComponent sets up.
			if(Artikel == null)
				return;
			
			if(Artikel.Empty)
				return;
			
			ArtikelItem ArtikelItem					= Artikel;
			LabelArtikelnummer.Text					= ArtikelItem.ArtikelnummerView;
			LabelBezeichnung.Text					= ArtikelItem.Bezeichnung;
			
			TextBoxLieferant.KontaktViewList		= Firmendaten.LieferantenViewList;
			TextBoxLieferant.KontaktView			= Lieferant;
			TextBoxEinstandspreis.Value				= Einstandspreis;
			YesNoControlLagerartikel.Value			= Lagerartikel;
		} //public Positionszeilezusatzdaten(FirmenDaten Firmendaten, Artikel.Artikel Artikel, KontaktItemView Lieferant, double Einstandspreis, bool Lagerartikel) : this()
}
}
