using System.Windows.Forms;

using Galtaza.DoubleTextBox;

using DAL.Artikel.Forms;
using DAL.Projekt.Forms;
using DAL.Common.Forms;
using DAL.Textbaustein;
using DAL.Textbaustein.Forms;
using DAL.Firmendaten;
using DAL.Kontakt.Forms;
using DAL.Konstante;

namespace DAL.Auftrag.Forms
{
	partial class PanelPositionsZeileAngebot
	{
		private DoubleTextBox tbPositionsnummer				= new DoubleTextBox();
		private TextBoxArtikel tbArtikel				= new TextBoxArtikel();
		private TextBox tbText					= new TextBox();
		private DoubleTextBox tbMenge				= new DoubleTextBox();
		private ComboBoxDALItemView cbMenge				= new ComboBoxDALItemView();
		private DoubleTextBox tbPreis				= new DoubleTextBox();
	}
}
