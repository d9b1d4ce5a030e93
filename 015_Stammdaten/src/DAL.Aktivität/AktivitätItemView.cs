using System;
using System.Data;
using DAL.Common;

namespace DAL.Aktivität
{
	/// <summary>
	/// Eine Aktivität (Tabelle $AKTIVITÄTEN$): ihr Termin, die Adresse (Kontakt) und der Verantwortliche
	/// mit Zuname und Vorname, die Bemerkung und der Status als Nummer (dreistellig) und Bezeichnung.
	/// </summary>
	public class AktivitätItemView : DALItemView
	{
		public readonly DateTime Termin;
		public readonly string Kontakt;
		public readonly string Bemerkung;
		public readonly string Verantwortlicher;
		public readonly string Status;

		public AktivitätItemView(DataRow drAktivität) : base(drAktivität)
		{
			Termin = (DateTime)drAktivität["Termin"];
			Kontakt = (string)drAktivität["Kontakt"];
			Bemerkung = (string)drAktivität["Bemerkung"];
			Verantwortlicher = (string)drAktivität["Verantwortlicher"];
			Status = (string)drAktivität["Status"];
		}
	}
}
