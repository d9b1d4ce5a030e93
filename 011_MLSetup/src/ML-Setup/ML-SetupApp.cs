/*
 * Starts the setup application through the base class's login flow. After login, only the user
 * named "Administrator" gets the setup window.
 */
using System;
using System.Windows.Forms;
using DAL.Masterdaten;


namespace ML_Setup
{
    public class ML_SetupApp : ApplicationBase.ApplicationBase
    {
        #region StartUp-Login

        [STAThread]
        static int Main()
        {
           ML_SetupApp appStartUp = new ML_SetupApp();
           return (appStartUp.StartUpLogin(true));
        }

        public override int MainFunction(MasterDaten md, BenutzerItemView Benutzer)
        {
            if (Benutzer.Benutzername != "Administrator") return 0;

            // The exit code is 1 only when the window closes with DialogResult.Retry. Every other
            // result, including a non-administrator login, gives 0.
            if (new MLSetupMainWindow(_Server.CurrentDatabase, md, Benutzer).ShowDialog() == DialogResult.Retry)
                return 1;
            else
                return 0;
        }
        #endregion
    }
}
