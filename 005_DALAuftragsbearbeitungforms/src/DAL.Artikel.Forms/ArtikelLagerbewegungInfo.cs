/*
 * A small tool window that shows one article's number, description, storage place and stock above
 * a list of its stock movements. The article constructor first runs the parameterless one so that
 * all labels and the list exist. It then builds a data adapter for the article's ID, binds the
 * list sorted by Satzart and fills the labels. Pressing a dialog key closes the window, and the
 * list view class below supplies the eight columns for those movements.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Lagerbuchhaltung.DBAL;
using DAL.Firmendaten;
using DAL.Artikel;
using DAL.Lagerbuchhaltung;
using DAL.Stammdaten;
namespace DAL.Artikel.Forms
{
	/// <summary>
	/// ArtikelLagerbewegungInfo
	/// </summary>
	public class ArtikelLagerbewegungInfo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Labels ending in 1 hold the fixed captions, and their counterparts without the suffix
		/// receive the article values.
		/// </summary>
		private System.Windows.Forms.Label LabelArtikelnummer1;
		private System.Windows.Forms.Label LabelArtikelnummer;
		private System.Windows.Forms.Label LabelBezeichnung1;
		private System.Windows.Forms.Label LabelBezeichnung;
		private System.Windows.Forms.Label LabelLagerbestand;
		private System.Windows.Forms.Label LabelLagerbestand1;
		private System.Windows.Forms.Label LabelLagerplatz1;
		private DAL.Artikel.Forms.ArtikelLagerbewegungItemListView LagerbewegungListe;
		private System.Windows.Forms.Label LabelLagerplatz;

		/// <summary>
		/// Erzeugt eine Instanz der ArtikelLagerbewegungInfo-Dialog-Klasse.
		/// </summary>
		public  ArtikelLagerbewegungInfo()
		{
			InitializeComponent();
		}
		//------------------------------------------
		/// <summary>
		/// Erzeugt eine Instanz der ArtikelLagerbewegungInfo-Dialog-Klasse.
		/// </summary>
		/// <param name="Artikel"></param>
		/// <param name="fd"></param>
		public  ArtikelLagerbewegungInfo(Artikel Artikel,
											FirmenDaten fd)
												: this()
		{
			// For a null or empty article the window opens with the placeholder texts from
			// InitializeComponent, such as "0" for the stock, and with an unbound list.
			if(Artikel == null) return;
			if(Artikel.Empty) return;
			// Throws InvalidCastException unless the article is an ArtikelItem, whose
			// ArtikelnummerView, Bezeichnung and Lagerplatz fill the labels.
			ArtikelItem artikelItem = (ArtikelItem)Artikel;
			// The adapter takes the server connection and table names from fd, so fd must be
			// non-null and carry a database, and it also receives the article ID.
			LagerbewegungViewDataAdapter apa = new LagerbewegungViewDataAdapter(fd.Database.ServerConnection,
																				fd.Tabellennamen,
																				Artikel.ID);
			LagerbewegungListe.LagerbewegungViewList = new LagerbewegungViewList(apa);
			// Set only after the list is assigned, because the getter reads the list back from the
			// view; before that assignment it would be null and this line would throw.
			LagerbewegungListe.LagerbewegungViewList.SortColumn = LagerbewegungViewListSortColumns.Satzart;

			this.LabelArtikelnummer.Text = artikelItem.ArtikelnummerView;
			this.LabelBezeichnung.Text = artikelItem.Bezeichnung;
			// An empty storage place is shown as "keine Angabe" instead of a blank label.
			this.LabelLagerplatz.Text = (artikelItem.Lagerplatz == "" ? "keine Angabe" : artikelItem.Lagerplatz);
			this.LabelLagerbestand.Text = Artikel.Bestand.ToString();
			
		}
		/// <summary>
		/// Any key that reaches dialog-key processing closes the form, and returning true marks the
		/// key as handled so it goes no further.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keydata)
		{
			this.Close();
			return true;
		}

		private void InitializeComponent() 
		{
			this.LabelArtikelnummer1 = new System.Windows.Forms.Label();
			this.LabelArtikelnummer = new System.Windows.Forms.Label();
			this.LabelBezeichnung1 = new System.Windows.Forms.Label();
			this.LabelBezeichnung = new System.Windows.Forms.Label();
			this.LabelLagerbestand = new System.Windows.Forms.Label();
			this.LabelLagerbestand1 = new System.Windows.Forms.Label();
			this.LabelLagerplatz1 = new System.Windows.Forms.Label();
			this.LabelLagerplatz = new System.Windows.Forms.Label();
			this.LagerbewegungListe = new DAL.Artikel.Forms.ArtikelLagerbewegungItemListView();
			this.SuspendLayout();
			// 
			// LabelArtikelnummer1
			// 
			this.LabelArtikelnummer1.Location = new System.Drawing.Point(13, 21);
			this.LabelArtikelnummer1.Name = "LabelArtikelnummer1";
			this.LabelArtikelnummer1.Size = new System.Drawing.Size(100, 20);
			this.LabelArtikelnummer1.TabIndex = 0;
			this.LabelArtikelnummer1.Text = "Artikelnummer:";
			// 
			// LabelArtikelnummer
			// 
			this.LabelArtikelnummer.Location = new System.Drawing.Point(113, 21);
			this.LabelArtikelnummer.Name = "LabelArtikelnummer";
			this.LabelArtikelnummer.Size = new System.Drawing.Size(84, 20);
			this.LabelArtikelnummer.TabIndex = 0;
			this.LabelArtikelnummer.Text = "0";
			// 
			// LabelBezeichnung1
			// 
			this.LabelBezeichnung1.Location = new System.Drawing.Point(13, 42);
			this.LabelBezeichnung1.Name = "LabelBezeichnung1";
			this.LabelBezeichnung1.Size = new System.Drawing.Size(100, 20);
			this.LabelBezeichnung1.TabIndex = 0;
			this.LabelBezeichnung1.Text = "Bezeichnung:";
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(113, 42);
			this.LabelBezeichnung.Name = "LabelBezeichnung";
			this.LabelBezeichnung.Size = new System.Drawing.Size(541, 69);
			this.LabelBezeichnung.TabIndex = 0;
			this.LabelBezeichnung.Text = "Bezeichnung";
			// 
			// LabelLagerbestand
			// 
			this.LabelLagerbestand.Location = new System.Drawing.Point(571, 21);
			this.LabelLagerbestand.Name = "LabelLagerbestand";
			this.LabelLagerbestand.Size = new System.Drawing.Size(83, 20);
			this.LabelLagerbestand.TabIndex = 0;
			this.LabelLagerbestand.Text = "0";
			this.LabelLagerbestand.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelLagerbestand1
			// 
			this.LabelLagerbestand1.Location = new System.Drawing.Point(465, 21);
			this.LabelLagerbestand1.Name = "LabelLagerbestand1";
			this.LabelLagerbestand1.Size = new System.Drawing.Size(100, 20);
			this.LabelLagerbestand1.TabIndex = 0;
			this.LabelLagerbestand1.Text = "Lagerbestand:";
			// 
			// LabelLagerplatz1
			// 
			this.LabelLagerplatz1.Location = new System.Drawing.Point(240, 21);
			this.LabelLagerplatz1.Name = "LabelLagerplatz1";
			this.LabelLagerplatz1.Size = new System.Drawing.Size(100, 20);
			this.LabelLagerplatz1.TabIndex = 0;
			this.LabelLagerplatz1.Text = "Lagerplatz:";
			// 
			// LabelLagerplatz
			// 
			this.LabelLagerplatz.Location = new System.Drawing.Point(340, 21);
			this.LabelLagerplatz.Name = "LabelLagerplatz";
			this.LabelLagerplatz.Size = new System.Drawing.Size(83, 20);
			this.LabelLagerplatz.TabIndex = 0;
			this.LabelLagerplatz.Text = "0";
			this.LabelLagerplatz.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LagerbewegungListe
			// 
			this.LagerbewegungListe.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.LagerbewegungListe.ImageList = null;
			this.LagerbewegungListe.ItemCount = 0;
			this.LagerbewegungListe.LagerbewegungViewList = null;
			this.LagerbewegungListe.Location = new System.Drawing.Point(0, 122);
			this.LagerbewegungListe.Name = "LagerbewegungListe";
			this.LagerbewegungListe.SelectedItem = -1;
			this.LagerbewegungListe.Size = new System.Drawing.Size(685, 210);
			this.LagerbewegungListe.SortColumn = null;
			this.LagerbewegungListe.TabIndex = 1;
			this.LagerbewegungListe.Text = "Lagerbewegungen";
			// 
			// ArtikelLagerbewegungInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(683, 332);
			this.Controls.Add(this.LagerbewegungListe);
			this.Controls.Add(this.LabelArtikelnummer1);
			this.Controls.Add(this.LabelArtikelnummer);
			this.Controls.Add(this.LabelBezeichnung1);
			this.Controls.Add(this.LabelBezeichnung);
			this.Controls.Add(this.LabelLagerbestand);
			this.Controls.Add(this.LabelLagerbestand1);
			this.Controls.Add(this.LabelLagerplatz1);
			this.Controls.Add(this.LabelLagerplatz);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Location = new System.Drawing.Point(0, 100);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Lagerabgang PreisInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Lagerabgang PreisInfo";
			this.ResumeLayout(false);
		}

	}

	/// <summary>
	/// ArtikelLagerbewegungItemListView
	/// </summary>
	public class ArtikelLagerbewegungItemListView : DALItemListView
	{
		/// <summary>
		/// Column descriptions shared by every instance and built once by the static constructor.
		/// The array holds exactly eight slots, so adding a column means enlarging it.
		/// </summary>
		private static DALItemListViewColumn[] LagerbewegungItemListViewColumns;
		static ArtikelLagerbewegungItemListView() 
		{
			LagerbewegungItemListViewColumns = new DALItemListViewColumn[8];
			LagerbewegungItemListViewColumns[0] = new DALItemListViewColumn("Datum",70, 
															LagerbewegungViewListSortColumns.Satzart,
															System.Windows.Forms.HorizontalAlignment.Right,
															typeof(LagerbewegungItemView), "Datum");
			LagerbewegungItemListViewColumns[1] = new DALItemListViewColumn("Beleg-Nr.",75, 
															LagerbewegungViewListSortColumns.Satzart,
															System.Windows.Forms.HorizontalAlignment.Right,
															typeof(LagerbewegungItemView), "Belegnummer");
			LagerbewegungItemListViewColumns[2] = new DALItemListViewColumn("Matchcode",100, 
															LagerbewegungViewListSortColumns.Satzart,
															System.Windows.Forms.HorizontalAlignment.Left,
															typeof(LagerbewegungItemView), "Matchcode");
			LagerbewegungItemListViewColumns[3] = new DALItemListViewColumn("Menge",75, 
															LagerbewegungViewListSortColumns.Satzart,
															System.Windows.Forms.HorizontalAlignment.Right,
															typeof(LagerbewegungItemView), "Menge");
			LagerbewegungItemListViewColumns[4] = new DALItemListViewColumn("VK-Preis",75, 
															LagerbewegungViewListSortColumns.Satzart,
															System.Windows.Forms.HorizontalAlignment.Right,
															typeof(LagerbewegungItemView), "Verkaufspreis");
			LagerbewegungItemListViewColumns[5] = new DALItemListViewColumn("K-Rab",75, 
															LagerbewegungViewListSortColumns.Satzart,
															System.Windows.Forms.HorizontalAlignment.Right,
															typeof(LagerbewegungItemView), "Konditionenrabatt");
			LagerbewegungItemListViewColumns[6] = new DALItemListViewColumn("S-Rab",75, 
															LagerbewegungViewListSortColumns.Satzart,
															System.Windows.Forms.HorizontalAlignment.Right,
															typeof(LagerbewegungItemView), "Sonderrabatt");
			// The only column here without an explicit alignment, so it uses the column class's
			// default.
			LagerbewegungItemListViewColumns[7] = new DALItemListViewColumn("Belegart",100, 
															LagerbewegungViewListSortColumns.Satzart, 
															typeof(LagerbewegungItemView), "Auftragsart");
		}
		/// <summary>
		/// Erstellt eine neue Instanz der ArtikelLagerbewegungItemListView-Klasse.
		/// </summary>
		public ArtikelLagerbewegungItemListView() : base(LagerbewegungItemListViewColumns)
		{
		}

		/// <summary>
		/// Ermittelt/Setzt die ItemViewList der DALItemListView
		/// </summary>
		public LagerbewegungViewList LagerbewegungViewList
		{
			set
			{
				base.DALItemViewList = value;
			}
			get
			{
				// Yields null rather than throwing when nothing is bound or the bound list is of
				// another type.
				return base.DALItemViewList as LagerbewegungViewList;
			}
		}
	}
}
