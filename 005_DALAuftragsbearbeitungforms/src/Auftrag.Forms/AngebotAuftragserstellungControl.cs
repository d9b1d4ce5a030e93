/*
 * Supplies the base order-creation control with offer headers. InitViewLists loads the offer list
 * from the company data before the base class hands it to the number boxes, and GetKopfzeile turns
 * each chosen list entry into a loaded offer header for the base Create to copy into an order.
 */
using DAL;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Steuerelement, mit dessen Hilfe aus mehreren Angeboten Aufträge (pro Angebot ein Auftrag) erstellt werden können.
	/// </summary>
	public class AngebotAuftragserstellungControl : AuftragserstellungControl
	{
		public AngebotAuftragserstellungControl() : base(null)
		{
			InitializeComponent();
		}

		public AngebotAuftragserstellungControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}

		public override void InitViewLists()
		{
			// Returns early in design mode so no data is loaded in the designer.
			if (DesignMode)
				return;

			KontaktItemView adresse = KontaktItemView.KeineAdresse;
			KopfzeileViewList kzl = _FirmenDaten.AngebotViewList(adresse, false);
			// Kopfzeilen must be set before base.InitViewLists, which passes it on to the three
			// number text boxes.
			Kopfzeilen = kzl;
			base.InitViewLists();
		}

		private void InitializeComponent()
		{
		}

		protected override Kopfzeile GetKopfzeile(KopfzeileItemView kziv)
		{
			AngebotKopfzeile kz = new AngebotKopfzeile((FirmenStammdaten) _FirmenDaten, false);
			kz.Refresh(kziv, ((FirmenStammdaten) _FirmenDaten).Konstanten);
			return kz;
		}
	}
}
