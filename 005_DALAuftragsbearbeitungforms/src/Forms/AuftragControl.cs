/*
 * Hosts the editing pages for one document header (purchase order, offer, order or material entry)
 * as pages stacked in one container. The constructor picks the header object and page controls by
 * kind and makes that header the base class's current state item. SwitchTo commits and unbinds the
 * page being left, then binds, refreshes, raises and focuses the chosen one. When the control is
 * created at run time it opens the first page.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using DAL.Common;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Common.Forms;



namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Summary description for AuftragControl.
	/// </summary>
	public class AuftragControl : ControlBaseFirmenDaten
	{
		protected Kopfzeile1Control Kopfzeile1Control;
		protected PositionszeilenControl PositionszeilenControl;
		protected Kopfzeile2Control Kopfzeile2Control;
		protected SpeditionkopfzeileControl SpeditionkopfzeileControl;

		/// <summary>
		/// Set by SwitchTo; it stays null until the first switch, which OnCreateControl performs.
		/// </summary>
		public ControlBase CurrentMaskeControl = null;

		/// <summary>
		/// The only page created for every header kind, so every kind can show the overview.
		/// </summary>
		protected PositionszeilenControl_Simple ÜbersichtControl = new PositionszeilenControl_Simple();

		public Kontakt.Kontakt _AktuellerKunde = null;			
		public Kopfzeile _AktuelleKopfzeile = null;
		public Guid _AktuelleSammelrechnungWährungID = Guid.Empty;

		#region Konstruktoren
		public AuftragControl(FirmenDaten fd, Kopfzeilenart Art) : base(fd)
		{
			// Only Auftrag gets a forwarding page, and Materialerfassung gets no second header
			// page; pages left unset stay null and are skipped below.
			switch (Art)
			{
				case Kopfzeilenart.Bestellung:
					this.HeaderText = "Bestellungsbearbeitung";
					_AktuelleKopfzeile = new BestellKopfzeile((FirmenStammdaten)this._FirmenDaten);
					this.Kopfzeile1Control = new BestellungKopfzeile1Control();
					this.PositionszeilenControl = new BestellPositionszeilenControl();
					this.Kopfzeile2Control = new BestellKopfzeile2Control();
					break;
				case Kopfzeilenart.Angebot:
					this.HeaderText = "Angebotsbearbeitung";
					_AktuelleKopfzeile = new AngebotKopfzeile((FirmenStammdaten)this._FirmenDaten, false);
					this.Kopfzeile1Control = new AngebotKopfzeile1Control();
					this.PositionszeilenControl = new AngebotsPositionszeilenControl();
					this.Kopfzeile2Control = new AngebotKopfzeile2Control();
					break;
				case Kopfzeilenart.Auftrag:
					this.HeaderText = "Auftragsbearbeitung";
					_AktuelleKopfzeile = new AuftragKopfzeile((FirmenStammdaten)this._FirmenDaten, false);
					this.Kopfzeile1Control = new AuftragKopfzeile1Control();
					this.PositionszeilenControl = new AuftragsPositionszeilenControl();
					this.Kopfzeile2Control = new AuftragKopfzeile2Control();
					this.SpeditionkopfzeileControl = new SpeditionkopfzeileControl();
					break;
				case Kopfzeilenart.Materialerfassung:
					this.HeaderText = "Materialerfassung";
					_AktuelleKopfzeile = new MaterialerfassungKopfzeile((FirmenStammdaten)this._FirmenDaten);
					this.Kopfzeile1Control = new MaterialKopfzeile1Control();
					this.PositionszeilenControl = new MaterialPositionszeilenControl();

					break;
			}
			this._AktuellesDALStateItem = this._AktuelleKopfzeile;

			this.Controls.Add(this.Kopfzeile1Control);
			if (this.PositionszeilenControl != null) this.Controls.Add(this.PositionszeilenControl);
			if (this.Kopfzeile2Control != null) this.Controls.Add(this.Kopfzeile2Control);
			if (this.SpeditionkopfzeileControl != null) this.Controls.Add(this.SpeditionkopfzeileControl);
			this.Controls.Add(this.ÜbersichtControl);

			// Every page fills the same area, so which one the user sees depends only on z-order,
			// which SwitchTo sets with BringToFront.
			foreach (Control control in this.Controls) control.Dock = DockStyle.Fill;
		}
		

		#endregion

		#region Eigenschaften
		public int NextPositionsnummer
		{
			get
			{
				int max = 0;
				foreach (PositionszeileItem pzi in this._AktuelleKopfzeile.PositionszeileList)
				{
					if (pzi.Positionsnummer > max) max = pzi.Positionsnummer;
				}
				// Gives the next multiple of ten strictly above the highest position number: with
				// no positions max 0 gives 10, max 25 gives 30, and max 30 gives 40.
				return ((max / 10) + 1) * 10;
			}
		}
		#endregion

		#region Methoden
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			// In the designer no header data is present, so no page is bound.
			if (this.DesignMode) return;
			this.SwitchTo(AuftragMaske.Maske1);
		}

		public override void InitViewLists()
		{
			if (this.CurrentMaskeControl != null) this.CurrentMaskeControl.InitViewLists();
		}

		/// <summary>
		/// Change to specified maske
		/// </summary>
		/// <param name="Maske"></param>
		public	void SwitchTo(AuftragMaske Maske)
		{
			// Ending the edit first pushes pending input into the header before the bindings that
			// carry it are removed.
			if (this.CurrentMaskeControl != null)
			{
				this.CurrentMaskeControl.EndCurrentEdit();
				this.CurrentMaskeControl.ClearDataBindings();
			}

			this._AktuellesDALStateItem = this._AktuelleKopfzeile;



			switch (Maske)
			{
				case AuftragMaske.Maske1:
					this.CurrentMaskeControl = this.Kopfzeile1Control;
					Kopfzeile1Control.UpdateKopfzeilenÜbersicht();

					break;
				case AuftragMaske.Maske2:
					// Clearing the selected position makes the page open without a stale position;
					// SwitchToPositionszeileControl selects one afterwards.
					this.PositionszeilenControl._AktuellePositionszeile = null;
					this.CurrentMaskeControl = this.PositionszeilenControl;

					break;
				case AuftragMaske.Maske3:
					this.CurrentMaskeControl = this.Kopfzeile2Control;

					break;
				case AuftragMaske.Übersicht:
					this.CurrentMaskeControl = this.ÜbersichtControl;
					
					break;
				case AuftragMaske.Speditionkopfdaten:
					this.CurrentMaskeControl = this.SpeditionkopfzeileControl;
					break;

			}

			// Falls back to the first page when the requested page was not built for this kind,
			// e.g. Maske3 for Materialerfassung.
			if (this.CurrentMaskeControl == null) this.CurrentMaskeControl = this.Kopfzeile1Control;
			this.CurrentMaskeControl.SetupDataBindings();
			this.CurrentMaskeControl.UpdateView();
			// Preselects the first row only when the list has items.
			if (this.CurrentMaskeControl == this.PositionszeilenControl) if (this.PositionszeilenControl.PositionszeileListView.ItemCount > 0) this.PositionszeilenControl.PositionszeileListView.SelectedItem = 0;
			this.CurrentMaskeControl.BringToFront();
			this.CurrentMaskeControl.Select();
			this.CurrentMaskeControl.Focus();
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			this.CurrentMaskeControl.Focus();
		}

		public void SwitchToPositionszeileControl(PositionszeileItemView pziv)
		{
			this.SwitchTo(AuftragMaske.Maske2);
			// Must follow SwitchTo, because SwitchTo clears the current position.
			this.PositionszeilenControl.SelectPositionszeile(pziv);
		}
		#endregion
	}
}
