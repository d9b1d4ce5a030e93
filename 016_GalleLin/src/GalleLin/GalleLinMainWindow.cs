/*
 * Builds the main window for one company: every screen in the GalleLinControl enum gets one
 * control, all sharing the same FirmenDaten, and menu clicks are routed to them by ID. The
 * constructor sets the title and loads the menu, and InitializeCommonApplicationControls fills the
 * control collection and runs SetupControl on each control. MenuItem_Click then switches between
 * those controls. A menu ID that matches an enum member name reaches its control without further
 * code. Any other ID is passed to the base window.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DBAL;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Masterdaten;
using DAL.Auftrag.Forms;
using DAL.Auftragsbearbeitung;
using DAL.Lagerbuchhaltung.Forms;
using DAL.Rechnungsjournal.Forms;
using DAL.Verwaltung.Forms;
using DAL.ImportExport.Forms;
using DAL.Statistik.Forms;
using DAL.Inventur.Forms;

namespace GalleLin
{
	/// <summary>
	/// Keys for the control collection. MenuItem_Click matches menu IDs to these member names,
	/// case-sensitively, so renaming a member changes which menu ID opens that screen.
	/// </summary>
	public enum GalleLinControl
	{
		/// <summary>
		/// Only Angebot has an explicit value; the rest count up from it in declaration order.
		/// </summary>
		Angebot = 0,
		Auftrag,
		Bestellung,
		Material,
		RESchnellerfassung,
		AngebotSchnellerfassung,
		AngebotAuftragserstellung,
		MaterialscheinAuftragserstellung,
		AuftragKopieren,
		AuftragArchivieren,
		Auftragsliste,
		Angebotsliste,
		Materialliste,
		Stapeldruck,
		Wiederholungsdruck,
		ZusammenfassendeRechnung,
		Mahnung,
		Rechnungsjournal,
		OffenePosten,
		Fibu,
		Tagesabschluss,
		Fakturierungsfreigabe,
		Lagerbewegung,
		Stücklängen,
		MaterialpreiseAktualisieren,
		Kundenkonten,
		Provisionen,
		Lagerbewegungen,
		RechnungsjournalÜbersicht,
		OffenePostenÜbersicht,
		CheckDatabase,
		PreisListenAenderung,
		ExcelVerarbeitung,
		Export,
		Import,
		Kundenstatistik,
		Artikelstatistik,
		CocaColaStatistik,
		Lagerliste,
		CSVExport,
		Inventur,
		InventurAbwertung,
		Artikelbestand,
		InventurLöschen,
		Inventurliste,
		Artikelbestandliste,
		NegativBestandNull,
		InventurÜbersicht
	}

	/// <summary>
	/// Das Hauptfenster von GalleLin: die Bildschirme für die Firma des angemeldeten Benutzers.
	/// </summary>
	public class GalleLinMainWindow : ApplicationBase.MainWindowFrame
	{
		/// <summary>
		/// The same instance is handed to every control, so they all work on the company chosen at
		/// login.
		/// </summary>
		private readonly FirmenDaten _FirmenDaten;

		/// <summary>
		/// The base constructor runs first with database, master data and user; only then are the
		/// company data stored and the menu loaded.
		/// </summary>
		public GalleLinMainWindow(Database Database, MasterDaten MasterDaten, BenutzerItemView BenutzerItemView, FirmenDaten FirmenDaten)
			: base(Database, MasterDaten, BenutzerItemView)
		{
			_FirmenDaten = FirmenDaten;
			Text = "GalleLin - " + FirmenDaten.Bezeichnung;
			// The menu is read from a resource embedded in this assembly.
			// GetManifestResourceStream returns null if that resource name is not present.
			MenuXML.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("GalleLin.MainMenu.xml"));
		}

		/// <summary>
		/// Returns the same value for every control and ignores the argument, so no screen is
		/// treated differently here.
		/// </summary>
		protected override string GetSecurity(ApplicationBase.ApplicationControls ac)
		{
			return "A";
		}

		/// <summary>
		/// Replaces any earlier collection with a new one, so calling this again discards the
		/// previous control instances.
		/// </summary>
		protected override void InitializeCommonApplicationControls()
		{
			FirmenDaten fd = _FirmenDaten;
			_AktuelleControls = new ApplicationBase.ApplicationControls();
			// Four instances of the same control type are registered; only the Kopfzeilenart
			// argument tells them apart.
			_AktuelleControls[GalleLinControl.Angebot] = new AuftragControl(fd, Kopfzeilenart.Angebot);
			_AktuelleControls[GalleLinControl.Auftrag] = new AuftragControl(fd, Kopfzeilenart.Auftrag);
			_AktuelleControls[GalleLinControl.Bestellung] = new AuftragControl(fd, Kopfzeilenart.Bestellung);
			_AktuelleControls[GalleLinControl.Material] = new AuftragControl(fd, Kopfzeilenart.Material);
			_AktuelleControls[GalleLinControl.RESchnellerfassung] = new RESchnellerfassungControl(fd);
			_AktuelleControls[GalleLinControl.AngebotSchnellerfassung] = new AngebotSchnellerfassungControl(fd);
			_AktuelleControls[GalleLinControl.AngebotAuftragserstellung] = new AngebotAuftragserstellungControl(fd);
			_AktuelleControls[GalleLinControl.MaterialscheinAuftragserstellung] = new MaterialscheinAuftragserstellungControl(fd);
			_AktuelleControls[GalleLinControl.AuftragKopieren] = new KopfzeileKopierenControl(fd, Kopfzeilenart.Auftrag);
			_AktuelleControls[GalleLinControl.AuftragArchivieren] = new KopfzeileArchivierenControl(fd, Kopfzeilenart.Auftrag);
			_AktuelleControls[GalleLinControl.Auftragsliste] = new AuftragsListenControl(fd);
			_AktuelleControls[GalleLinControl.Angebotsliste] = new AngebotsListenControl(fd);
			_AktuelleControls[GalleLinControl.Materialliste] = new MaterialListenControl(fd);
			_AktuelleControls[GalleLinControl.Stapeldruck] = new StapeldruckControl(fd);
			_AktuelleControls[GalleLinControl.Wiederholungsdruck] = new WiederholungsdruckControl(fd);
			_AktuelleControls[GalleLinControl.ZusammenfassendeRechnung] = new ZusammenfassendeRechnungDruckControl(fd);
			_AktuelleControls[GalleLinControl.Mahnung] = new MahnungDruckControl(fd);
			_AktuelleControls[GalleLinControl.Rechnungsjournal] = new RechnungsjournalControl(fd);
			_AktuelleControls[GalleLinControl.OffenePosten] = new OffenePostenControl(fd);
			_AktuelleControls[GalleLinControl.Fibu] = new FibuControl(fd);
			_AktuelleControls[GalleLinControl.Tagesabschluss] = new TagesabschlussControl(fd);
			_AktuelleControls[GalleLinControl.Fakturierungsfreigabe] = new FakturierungsfreigabeControl(fd);
			_AktuelleControls[GalleLinControl.Lagerbewegung] = new LagerbewegungsControl(fd);
			_AktuelleControls[GalleLinControl.Stücklängen] = new StücklängenControl(fd);
			_AktuelleControls[GalleLinControl.MaterialpreiseAktualisieren] = new MaterialPreiseAktualisierenControl(fd);
			_AktuelleControls[GalleLinControl.Kundenkonten] = new KundenkontenÜbersichtControl(fd);
			_AktuelleControls[GalleLinControl.Provisionen] = new ProvisionenÜbersichtControl(fd);
			_AktuelleControls[GalleLinControl.Lagerbewegungen] = new LagerbewegungenÜbersichtControl(fd);
			_AktuelleControls[GalleLinControl.RechnungsjournalÜbersicht] = new RechnungsjournalÜbersichtControl(fd);
			_AktuelleControls[GalleLinControl.OffenePostenÜbersicht] = new OffenePostenÜbersichtControl(fd);
			_AktuelleControls[GalleLinControl.CheckDatabase] = new CheckDatabaseControl(fd);
			_AktuelleControls[GalleLinControl.PreisListenAenderung] = new PreisListenAenderung(fd);
			_AktuelleControls[GalleLinControl.ExcelVerarbeitung] = new ValdarelExcelVerarbeitung(fd);
			_AktuelleControls[GalleLinControl.Export] = new ExportControl(fd);
			_AktuelleControls[GalleLinControl.Import] = new ImportControl(fd);
			_AktuelleControls[GalleLinControl.Kundenstatistik] = new Kundenstatistik(fd);
			_AktuelleControls[GalleLinControl.Artikelstatistik] = new Artikelstatistik(fd);
			_AktuelleControls[GalleLinControl.CocaColaStatistik] = new CocaColaStatistik(fd);
			_AktuelleControls[GalleLinControl.Lagerliste] = new LagerlisteControl(fd);
			_AktuelleControls[GalleLinControl.CSVExport] = new CSVExportControl(fd);
			_AktuelleControls[GalleLinControl.Inventur] = new InventurControl(fd);
			_AktuelleControls[GalleLinControl.InventurAbwertung] = new InventurAbwertungControl(fd);
			_AktuelleControls[GalleLinControl.Artikelbestand] = new ArtikelbestandControl(fd);
			_AktuelleControls[GalleLinControl.InventurLöschen] = new InventurLöschenControl(fd);
			_AktuelleControls[GalleLinControl.Inventurliste] = new InventurlisteControl(fd);
			_AktuelleControls[GalleLinControl.Artikelbestandliste] = new ArtikelbestandlisteControl(fd);
			_AktuelleControls[GalleLinControl.NegativBestandNull] = new NegativBestandNullControl(fd);
			_AktuelleControls[GalleLinControl.InventurÜbersicht] = new InventurÜbersichtControl(fd);
			// Auftrag is the starting screen, the same one MainWindow.Load switches to.
			_AktuelleControls.CurrentActiveControlKey = GalleLinControl.Auftrag;

			// Runs only after every key has been filled, so each registered control, including the
			// last, gets set up.
			foreach (DAL.Common.Forms.ControlBase c in _AktuelleControls.AllControls)
				SetupControl(c);
		}

		/// <summary>
		/// The branch order matters. Wiederholungsdruck is also an enum name, so it must be checked
		/// before the generic enum branch. Otherwise that branch would take it and pass the menu's
		/// own event args instead of the Rechnung Belegart.
		/// </summary>
		protected override void MenuItem_Click(string ID, System.EventArgs e)
		{
			try
			{
				// On load the start screen gets null instead of event args.
				if (ID == "MainWindow.Load")
					SwitchTo(_AktuelleControls, GalleLinControl.Auftrag, null);
				else if (ID == "Wiederholungsdruck")
					// der Wiederholungsdruck liest die Belegart aus dem Menüaufruf (WiederholungsdruckControl.HandleMenuItemClick)
					SwitchTo(_AktuelleControls, GalleLinControl.Wiederholungsdruck, new WiederholungsdruckEventArg(DAL.Konfiguration.Belegart.Rechnung));
				else if (Enum.IsDefined(typeof(GalleLinControl), ID))
					SwitchTo(_AktuelleControls, Enum.Parse(typeof(GalleLinControl), ID), e);
				else
					base.MenuItem_Click(ID, e);
			}
			catch (Exception ex)
			{
				// Any failure while switching is reported here and goes no further than this
				// handler. Only the message text is shown, without the exception type or stack
				// trace.
				MessageBox.Show(ex.Message, "Exception in MenuItemClick");
			}
		}
	}
}
