/*
 * Hosts the application's screens in one window, with a tree menu on the left and the selected
 * screen, under its header bar, filling the rest. The constructor fills the status bar from the
 * login and database. OnLoad then lets a subclass create its screens and fill MenuXML, and builds
 * the tree from that XML. Every menu action funnels into the virtual MenuItem_Click as a string
 * ID: tree nodes, the File menu and screens themselves all use it. Subclasses handle their IDs
 * there and call SwitchTo, which hides the previous screen of an ApplicationControls set and
 * activates the new one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DBAL;
using DAL.Common.Forms;
using DAL.Masterdaten;

namespace ApplicationBase
{
	/// <summary>
	/// Das Hauptfenster der Programme: links das Menü (aus MenuXML), rechts der gewählte Bildschirm
	/// mit seiner Überschrift. Die Programme legen ihre Bildschirme an (InitializeCommonApplicationControls)
	/// und schalten in MenuItem_Click auf sie um (SwitchTo).
	/// </summary>
	public class MainWindowFrame : Form
	{
		#region Felder
		protected Database _Database;
		protected MasterDaten _MasterDaten;
		protected BenutzerItemView _BenutzerItemView;
		/// <summary>
		/// Passed to GetSecurity when the menu tree is built in OnLoad.
		/// </summary>
		protected ApplicationControls _AktuelleControls = new ApplicationControls();
		/// <summary>
		/// Stays empty unless a subclass loads it, at the latest in
		/// InitializeCommonApplicationControls; with no document element no menu tree is built.
		/// </summary>
		protected XmlDocument MenuXML = new XmlDocument();

		private TreeView TreeViewMenu;
		private Splitter SplitterMenu;
		private Panel PanelControl;
		private HeaderBar HeaderBar;
		private StatusBar StatusBar;
		private MainMenu MainMenu;
		private MenuItem MenuItemDatei;
		private MenuItem MenuItemAbmelden;
		private MenuItem MenuItemBeenden;
		#endregion

		#region Konstruktoren
		public MainWindowFrame()
		{
			InitializeComponent();
		}

		/// <summary>
		/// this() runs InitializeComponent first, so StatusBar already exists when its text is set
		/// below.
		/// </summary>
		public MainWindowFrame(Database Database, MasterDaten MasterDaten, BenutzerItemView BenutzerItemView)
			: this()
		{
			_Database = Database;
			_MasterDaten = MasterDaten;
			_BenutzerItemView = BenutzerItemView;
			StatusBar.Text = BenutzerItemView.Benutzername + " - " + Database.Name;
		}
		#endregion

		#region Bildschirme
		/// <summary>
		/// The returned string is handed to MenuReader.CreateTreeViewItems together with the menu
		/// XML; the base returns an empty string.
		/// </summary>
		protected virtual string GetSecurity(ApplicationControls ac)
		{
			return "";
		}

		protected virtual void InitializeCommonApplicationControls()
		{
		}

		/// <summary>
		/// Every screen starts hidden and docked to fill the panel, so only the one SwitchTo makes
		/// visible is seen. Its menu requests and status text are routed back through this frame.
		/// </summary>
		protected void SetupControl(ControlBase c)
		{
			c.Dock = DockStyle.Fill;
			c.Visible = false;
			c.MenuItemClick = new EventHandler(ControlMenuItemClick);
			c.UpdateStatusBar += new EventHandler(ControlUpdateStatusBar);
			PanelControl.Controls.Add(c);
		}

		/// <summary>
		/// The old screen is hidden only if it differs from the new one, so switching to the
		/// current key keeps it visible. The EventArgs are forwarded to the screen only when not
		/// null, which is how OnLoad's "MainWindow.Load" call differs from a real click. UpdateView
		/// runs after the click is handled, so the view reflects any change the click made.
		/// </summary>
		protected void SwitchTo(ApplicationControls ac, object Key, EventArgs e)
		{
			ControlBase Alt = ac.CurrentActiveControl;
			ControlBase Neu = ac[Key];
			if(Alt != null && Alt != Neu)
				Alt.Visible = false;
			ac.CurrentActiveControlKey = Key;
			HeaderBar.Text = Neu.HeaderText;
			Neu.Visible = true;
			Neu.BringToFront();
			if(e != null)
				Neu.HandleMenuItemClick(e);
			Neu.UpdateView();
			Neu.Focus();
		}

		// Ein Bildschirm ruft einen Menüeintrag auf (ControlBase.PerformMenuItemClick)
		private void ControlMenuItemClick(object sender, EventArgs e)
		{
			// Screens pass the menu ID as the sender, so it must be a string.
			MenuItem_Click((string)sender, e);
		}

		private void ControlUpdateStatusBar(object sender, EventArgs e)
		{
			Control c = sender as Control;
			// A sender without an AccessibleDescription leaves the current status text unchanged.
			if(c != null && c.AccessibleDescription != null)
				StatusBar.Text = c.AccessibleDescription;
		}
		#endregion

		#region Menü
		/// <summary>
		/// The dialog result tells a ShowDialog caller how the window closed: Retry for logging
		/// off, Cancel for quitting. Other IDs are ignored here and left to overrides.
		/// </summary>
		protected virtual void MenuItem_Click(string ID, EventArgs e)
		{
			switch(ID)
			{
				case "Abmelden":
					DialogResult = DialogResult.Retry;
					Close();
					break;
				case "Beenden":
					DialogResult = DialogResult.Cancel;
					Close();
					break;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Runs before the tree is built so a subclass can create its screens and fill MenuXML
			// first.
			InitializeCommonApplicationControls();
			if(MenuXML.DocumentElement != null)
				TreeViewMenu.Nodes.AddRange(MenuReader.CreateTreeViewItems(null, MenuXML.DocumentElement, GetSecurity(_AktuelleControls)));
			TreeViewMenu.ExpandAll();
			// Passing null EventArgs lets subclasses show a start screen without a click being
			// forwarded to it.
			MenuItem_Click("MainWindow.Load", null);
		}

		private void TreeViewMenu_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Nodes without a Tag, such as pure group nodes, do nothing when selected; a Tag must
			// be the string ID.
			if(e.Node.Tag != null)
				MenuItem_Click((string)e.Node.Tag, EventArgs.Empty);
		}

		private void MenuItemAbmelden_Click(object sender, EventArgs e)
		{
			MenuItem_Click("Abmelden", e);
		}

		private void MenuItemBeenden_Click(object sender, EventArgs e)
		{
			MenuItem_Click("Beenden", e);
		}
		#endregion

		/// <summary>
		/// Controls added later are docked first. The status bar, tree, splitter and header bar
		/// therefore take their edges before PanelControl, added first, fills what is left.
		/// </summary>
		private void InitializeComponent()
		{
			this.TreeViewMenu = new System.Windows.Forms.TreeView();
			this.SplitterMenu = new System.Windows.Forms.Splitter();
			this.PanelControl = new System.Windows.Forms.Panel();
			this.HeaderBar = new DAL.Common.Forms.HeaderBar();
			this.StatusBar = new System.Windows.Forms.StatusBar();
			this.MainMenu = new System.Windows.Forms.MainMenu();
			this.MenuItemDatei = new System.Windows.Forms.MenuItem();
			this.MenuItemAbmelden = new System.Windows.Forms.MenuItem();
			this.MenuItemBeenden = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// TreeViewMenu
			// 
			this.TreeViewMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this.TreeViewMenu.HideSelection = false;
			this.TreeViewMenu.Name = "TreeViewMenu";
			this.TreeViewMenu.Size = new System.Drawing.Size(200, 550);
			this.TreeViewMenu.TabIndex = 0;
			this.TreeViewMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewMenu_AfterSelect);
			// 
			// SplitterMenu
			// 
			this.SplitterMenu.Location = new System.Drawing.Point(200, 0);
			this.SplitterMenu.Name = "SplitterMenu";
			this.SplitterMenu.Size = new System.Drawing.Size(3, 550);
			this.SplitterMenu.TabIndex = 1;
			// 
			// HeaderBar
			// 
			this.HeaderBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderBar.Name = "HeaderBar";
			this.HeaderBar.Size = new System.Drawing.Size(797, 32);
			this.HeaderBar.TabIndex = 0;
			// 
			// PanelControl
			// 
			this.PanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelControl.Name = "PanelControl";
			this.PanelControl.TabIndex = 2;
			// 
			// StatusBar
			// 
			this.StatusBar.Name = "StatusBar";
			this.StatusBar.Size = new System.Drawing.Size(1000, 22);
			this.StatusBar.TabIndex = 3;
			// 
			// MainMenu
			// 
			this.MainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.MenuItemDatei });
			this.MenuItemDatei.Index = 0;
			this.MenuItemDatei.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.MenuItemAbmelden, this.MenuItemBeenden });
			this.MenuItemDatei.Text = "&Datei";
			this.MenuItemAbmelden.Index = 0;
			this.MenuItemAbmelden.Text = "&Abmelden";
			this.MenuItemAbmelden.Click += new System.EventHandler(this.MenuItemAbmelden_Click);
			this.MenuItemBeenden.Index = 1;
			this.MenuItemBeenden.Text = "&Beenden";
			this.MenuItemBeenden.Click += new System.EventHandler(this.MenuItemBeenden_Click);
			// 
			// MainWindowFrame
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.PanelControl);
			this.Controls.Add(this.HeaderBar);
			this.Controls.Add(this.SplitterMenu);
			this.Controls.Add(this.TreeViewMenu);
			this.Controls.Add(this.StatusBar);
			this.Menu = this.MainMenu;
			this.Name = "MainWindowFrame";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = System.Reflection.Assembly.GetEntryAssembly() == null ? "GalleLin" : System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
			this.ResumeLayout(false);
		}
	}
}
