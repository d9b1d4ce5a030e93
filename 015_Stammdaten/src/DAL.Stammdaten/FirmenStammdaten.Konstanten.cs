using System;
using DAL.Common.DBAL;
using DAL.Konstante;
using DAL.Konstante.DBAL;
using DAL.Textbaustein;
using DAL.Textbaustein.DBAL;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Konstanten und Textbausteine der Firma. Die Tabellen werden beim ersten Zugriff gelesen
	/// und für die Firma gehalten (_DataAdapters); CheckTableVersion lässt sie neu lesen.
	/// </summary>
	public partial class FirmenStammdaten
	{
		#region Konstanten
		private Konstanten _Konstanten = null;
		private Programmsteuerkonstanten _Programmsteuerkonstanten = null;
		private Standardwerte _Standardwerte = null;

		public Konstanten Konstanten
		{
			get
			{
				if(_Konstanten == null)
				{
					KonstanteViewDataAdapter da = new KonstanteViewDataAdapter(Database.ServerConnection, Tabellennamen);
					Registrieren(Tabellennamen.Konstanten, da);
					_Konstanten = new Konstanten(da);
				}
				return _Konstanten;
			}
		}

		public Programmsteuerkonstanten Programmsteuerkonstanten
		{
			get
			{
				if(_Programmsteuerkonstanten == null)
					_Programmsteuerkonstanten = new Programmsteuerkonstanten(Konstanten);
				return _Programmsteuerkonstanten;
			}
		}

		public Standardwerte Standardwerte
		{
			get
			{
				if(_Standardwerte == null)
					_Standardwerte = new Standardwerte(Konstanten);
				return _Standardwerte;
			}
		}

		// Der Wert des Projektschalters (Konstante 'PRJSCHALTER' mit der Nummer des Schalters), "" ohne Schalter
		public string Projektschalter(ProjektschalterID ID)
		{
			return Konstanten.Konstante(Konstanten.PROJEKTSCHALTER, (int)ID).Wert;
		}
		#endregion

		#region Textbausteine
		public TextbausteinViewList Textbausteine
		{
			get
			{
				TextbausteinViewDataAdapter da = (TextbausteinViewDataAdapter)GetDataAdapter(Tabellennamen.Textbausteine);
				if(da == null)
				{
					da = new TextbausteinViewDataAdapter(Database.ServerConnection, Tabellennamen);
					Registrieren(Tabellennamen.Textbausteine, da);
				}
				return new TextbausteinViewList(da);
			}
		}
		#endregion
	}
}
