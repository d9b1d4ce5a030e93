using System;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Die Arten der Belege. Mehrere Namen einer Art haben denselben Wert (z.B. AB, Auftragsbestätigung
	/// und Auftragsbestaetigung). Der Wert ist die Nummer der Belegart in den Programmeinstellungen
	/// (Belegnummer und Belegtext je Belegart).
	/// Die Reihenfolge der Namen eines Werts bestimmt, welcher Name angezeigt wird (ToString, z.B. in der
	/// Auswahl des Wiederholungsdrucks): so zeigt Mono Angebot, Auftragsbestätigung, Bestellung, Materialbestellung.
	/// </summary>
	public enum Belegart
	{
		Kundeninformation = 1,
		Angebot = 1,

		Auftrag = 2,

		AB = 3,
		Auftragsbestätigung = 3,
		Auftragsbestaetigung = 3,
		Bestellungsbestätigung = 3,

		Lieferschein = 4,
		Rechnung = 5,
		Sammelrechnung = 6,
		Monatsrechnung = 7,
		Gutschrift = 8,
		Abholkunden = 9,
		Nachnahme = 10,
		Mahnung = 11,

		// Bestellung beim Lieferanten (Belegtabelle $BELEGE_BE$)
		Bestellung = 12,
		Bestellanforderung = 12,
		Lieferanteninformation = 12,

		Anfrage = 13,

		// Materialerfassung ($MATERIAL$)
		Materialbestellung = 14,
		Werkzeugbestellung = 14
	}
}
