using System;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Die Arten der Programmeinstellungen, wie das Programm sie anfragt. Mehrere Namen einer Art
	/// haben denselben Wert; in der Tabelle steht die Kennung (KonfigurationItemView.Tabellenkennung).
	/// </summary>
	public enum KonfigurationKennung
	{
		// Letzte vergebene Belegnummer; Nummer: Belegart
		Belegnummer = 1,

		// Texte der Belege je Sprache: Formulartexte (Nummer: Nummer des Textes),
		// Einleitungs- und Abschlusstexte (Nummer: Belegart), Werbetext
		Formulartext = 2,
		Belegtext = 3,
		Werbetext = 4,

		// Belegeinstellungen (Schalter BelegKonfigId); Nummer: Auftragsart, 0 für alle Auftragsarten
		Beleg = 10,
		Belegkonfiguration = Beleg,
		Beleginformation = Beleg,

		// Angebot und Auftragsbestätigung
		ABAngebotKonfig = 11,
		ABBestellKonfig = 12,
		ABLieferscheinKonfig = 13,
		DRUCK_RECHNUNG_25 = ABLieferscheinKonfig,
		ABRechnungKonfig = 14,
		Rechnung = ABRechnungKonfig,
		DRUCK_RECHNUNG_02 = ABRechnungKonfig,
		ABAbholkundenKonfig = 15,
		Sammelrechnung = 16,
		DRUCK_RECHNUNG_03 = Sammelrechnung,
		// Gutschrift
		DRUCK_RECHNUNG_04 = 17,
		// Monatsrechnung
		DRUCK_RECHNUNG_24 = 18,
		Mahnung = 19,

		// Einstellungen je Auftragsart (Nummer: Auftragsart, 0 für alle)
		Belege = 30,
		Valutadatum = 31,
		Sofortdruck = 32,
		VertreterAndrucken = 33,
		GedruckteRechnungÄnderbar = 34,

		// Einstellungen der Firma (Nummer 0)
		PreisAnfangPos = 50,
		LagerabbuchungBeiLSDruck = 51,
		Einzelstückverwaltung = 52,
		ResetRückstandsmengen = 53,
		DeleteIndividualtexte = 54,
		FirmenLogoDatei = 55,
		FirmenLogo2Datei = 56
	}
}
