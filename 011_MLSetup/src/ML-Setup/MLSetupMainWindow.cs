/*
 * Runs the setup main window. It loads its menu from an embedded XML resource and registers one
 * screen control for each MLSetupControl value. Menu item IDs decide which screen is shown. The
 * base frame calls InitializeCommonApplicationControls to build the screens, and MenuItem_Click
 * uses the resulting collection.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using DAL.Masterdaten;
using DAL.Masterdaten.Forms;
using DBAL;


namespace ML_Setup
{
    /// <summary>
    /// These values are the keys of _AktuelleControls. The IDs in MenuItem_Click map onto them.
    /// </summary>
    public enum MLSetupControl
    {
        Übersicht = 0,
        Tabellen,
        Firma,
        Lizensierung,
        Benutzer,
        Sicherung

    }

    public class MLSetupMainWindow : ApplicationBase.MainWindowFrame
    {
        public MLSetupMainWindow()
            : base()
        {}

        public MLSetupMainWindow(Database Database, MasterDaten MasterDaten, BenutzerItemView BenutzerItemView)
            : base(Database, MasterDaten, BenutzerItemView)
        {
            // The resource name is the assembly's default namespace plus the file name. If no such
            // resource exists, GetManifestResourceStream returns null.
            string myResourceName = "ML_Setup.MainMenu.xml";
            MenuXML.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream(myResourceName));
        }

        protected override string GetSecurity(ApplicationBase.ApplicationControls ac)
        {
            // Every control gets the same security string "A", whatever ac is.
            return "A";
        }

        protected override void InitializeCommonApplicationControls()
        {

            // The collection is rebuilt on each call, and the overview screen starts as the active
            // one.
            _AktuelleControls = new ApplicationBase.ApplicationControls();
            _AktuelleControls[MLSetupControl.Übersicht] = new UebersichtControl(_Database, _MasterDaten);
            _AktuelleControls[MLSetupControl.Tabellen] = new TabellenControl(_Database, _MasterDaten);
            _AktuelleControls[MLSetupControl.Firma] = new FirmaControl(_MasterDaten, _BenutzerItemView);
            _AktuelleControls[MLSetupControl.Lizensierung] = new LizensierungControl(_MasterDaten);
            _AktuelleControls[MLSetupControl.Benutzer] = new BenutzerControl(_MasterDaten);
            _AktuelleControls[MLSetupControl.Sicherung] = new SicherungControl( _Database, _MasterDaten);
            _AktuelleControls.CurrentActiveControlKey = MLSetupControl.Übersicht;


            // SetupControl runs only after all six controls are registered.
            foreach (DAL.Common.Forms.ControlBase c in _AktuelleControls.AllControls)
                SetupControl(c);
        }

        protected override void MenuItem_Click(string ID, System.EventArgs e)
        {
            try
            {
                switch (ID)
                {
                    // The initial load shows the overview with null event arguments instead of the
                    // click's e.
                    case "MainWindow.Load": SwitchTo(_AktuelleControls, MLSetupControl.Übersicht, null); break;
                    case "Uebersicht":  SwitchTo(_AktuelleControls, MLSetupControl.Übersicht, e); break;
                    case "Tabellen":    SwitchTo(_AktuelleControls, MLSetupControl.Tabellen, e); break;
                    case "Firmen":      SwitchTo(_AktuelleControls, MLSetupControl.Firma, e); break;
                    case "Lizensierung":    SwitchTo(_AktuelleControls, MLSetupControl.Lizensierung, e); break;
                    case "Benutzer":    SwitchTo(_AktuelleControls, MLSetupControl.Benutzer, e); break;
                    case "Backup": SwitchTo(_AktuelleControls, MLSetupControl.Sicherung, e); break;

                    // IDs not listed here are left to the base frame.
                    default:            base.MenuItem_Click(ID, e); break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from switching screens is shown to the user and not rethrown.
                MessageBox.Show(ex.Message, "Exception in MenuItemClick");
            }
        }

    }
}
