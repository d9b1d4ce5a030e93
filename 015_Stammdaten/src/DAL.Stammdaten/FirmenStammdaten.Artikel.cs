using System;
using DAL.Common.DBAL;
using DAL.Artikel;
using DAL.Artikel.DBAL;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Artikel der Firma. Die Artikeltabelle wird beim ersten Zugriff gelesen und für die Firma
	/// gehalten (_DataAdapters, FirmenDaten legt den DataAdapter schon beim Anlegen an);
	/// CheckTableVersion lässt sie neu lesen.
	/// </summary>
	public partial class FirmenStammdaten
	{
		#region Artikel
		public ArtikelViewList ArtikelViewList()
		{
			return ArtikelViewList(false, false);
		}

		public ArtikelViewList ArtikelViewList(bool NurEinzelstückverwaltung)
		{
			return ArtikelViewList(NurEinzelstückverwaltung, false);
		}

		// NurEinzelstückverwaltung: die Artikel, für die es Stücklängen gibt; NurAktive: die aktiven, nicht gelöschten
		public ArtikelViewList ArtikelViewList(bool NurEinzelstückverwaltung, bool NurAktive)
		{
			ArtikelViewDataAdapter da = (ArtikelViewDataAdapter)GetDataAdapter(Tabellennamen.Artikel);
			if(da == null)
			{
				da = new ArtikelViewDataAdapter(Database.ServerConnection, Tabellennamen);
				Registrieren(Tabellennamen.Artikel, da);
			}
			return new ArtikelViewList(da, NurEinzelstückverwaltung, NurAktive);
		}

		// Die Nachkommastellen der Verrechnungsmenge in den Eingabefeldern (wie die Artikeldaten: 3)
		public int VerrechnungsmengeNachkommastellen
		{
			get { return 3; }
		}

		// Ein schon gesetzter Positionspreis wird bei einer neuen Menge nicht neu aus den Konditionen
		// berechnet; die Firmen des ersten Stands berechnen ihn neu
		public bool PositionsPreisNichtNeuBerechnen
		{
			get { return false; }
		}
		#endregion
	}
}
