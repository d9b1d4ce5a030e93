using System;
using DAL.Common.DBAL;
using DAL.Konfiguration;
using DAL.Konfiguration.DBAL;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Programmeinstellungen der Firma. Die Tabelle wird beim ersten Zugriff gelesen
	/// und für die Firma gehalten (_DataAdapters); CheckTableVersion lässt sie neu lesen.
	/// </summary>
	public partial class FirmenStammdaten
	{
		#region Konfigurationen
		private Konfigurationen _Konfigurationen = null;

		public Konfigurationen Konfigurationen
		{
			get
			{
				if(_Konfigurationen == null)
				{
					KonfigurationViewDataAdapter da = new KonfigurationViewDataAdapter(Database.ServerConnection, Tabellennamen);
					Registrieren(Tabellennamen.Programmeinstellungen, da);
					_Konfigurationen = new Konfigurationen(da);
				}
				return _Konfigurationen;
			}
		}

		// Die Datei mit dem Logo der Firma für die Belege, "" ohne Logo
		public string FirmenLogoDatei
		{
			get { return Konfigurationen.Einstellung(KonfigurationKennung.FirmenLogoDatei, 0, 0).Wert; }
		}

		// Die Datei mit dem zweiten Logo der Firma, unten rechts auf der letzten Seite der Belege, "" ohne Logo
		public string FirmenLogo2Datei
		{
			get { return Konfigurationen.Einstellung(KonfigurationKennung.FirmenLogo2Datei, 0, 0).Wert; }
		}
		#endregion
	}
}
