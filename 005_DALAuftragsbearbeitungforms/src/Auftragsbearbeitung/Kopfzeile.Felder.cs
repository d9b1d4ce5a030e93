using System;
using DAL.Kontakt;
using DAL.Konstante;

namespace DAL.Auftrag
{
	/// <summary>
	/// Der Zeitpunkt, zu dem ein Auftrag nach einer Änderung neu gelesen werden muss.
	/// </summary>
	public enum AktualisierungNotwendigZeitpunkt
	{
		Gleich
	}

	/// <summary>
	/// Die Felder der Kopfzeile (KopfzeileItem), die die Masken direkt an der Kopfzeile lesen und setzen.
	/// </summary>
	public abstract partial class Kopfzeile
	{
		#region Felder

		private AktualisierungNotwendigZeitpunkt _AktualisierungNotwendigZeitpunkt = AktualisierungNotwendigZeitpunkt.Gleich;

		#endregion

		#region Eigenschaften

		public KontaktItemView Kunde
		{
			get { return KopfzeileItem.Kunde; }
		}

		public KonstanteItemView Währung
		{
			get { return KopfzeileItem.Währung; }
		}

		public KonstanteItemView Auftragsart
		{
			get { return KopfzeileItem.Auftragsart; }
		}

		public KonstanteItemView Status
		{
			get { return KopfzeileItem.Status; }
			set { KopfzeileItem.Status = value; }
		}

		public bool AB_Drucken
		{
			get { return KopfzeileItem.AB_Drucken; }
			set { KopfzeileItem.AB_Drucken = value; }
		}

		public bool LS_Drucken
		{
			get { return KopfzeileItem.LS_Drucken; }
			set { KopfzeileItem.LS_Drucken = value; }
		}

		public bool RE_Drucken
		{
			get { return KopfzeileItem.RE_Drucken; }
			set { KopfzeileItem.RE_Drucken = value; }
		}

		public int Lieferscheinnummer
		{
			get { return KopfzeileItem.Lieferscheinnummer; }
			set { KopfzeileItem.Lieferscheinnummer = value; }
		}

		public int Rechnungsnummer
		{
			get { return KopfzeileItem.Rechnungsnummer; }
			set { KopfzeileItem.Rechnungsnummer = value; }
		}

		public Guid VerwaltungsID
		{
			get { return KopfzeileItem.VerwaltungsID; }
			set { KopfzeileItem.VerwaltungsID = value; }
		}

		/// <summary>
		/// Wann der Auftrag nach einer Änderung neu gelesen werden muss.
		/// </summary>
		public AktualisierungNotwendigZeitpunkt AktualisierungNotwendigZeitpunkt
		{
			get { return _AktualisierungNotwendigZeitpunkt; }
			set { _AktualisierungNotwendigZeitpunkt = value; }
		}

		#endregion
	}
}
