using System;

namespace DAL.Konstante
{
	/// <summary>
	/// Die Projektschalter der Firma: Konstanten der Kennung 'PRJSCHALTER', der Wert des Schalters ist die Nummer.
	/// FirmenStammdaten.Projektschalter(ID) gibt den Wert (eine Zeichenkette) zurück.
	/// Mehrere Namen fragen denselben Schalter ab.
	/// </summary>
	public enum ProjektschalterID
	{
		// 2: Sonderfunktionen der Firma, z.B. "SPEDITION", "GETRÄNKE"
		_2 = 2,
		Allgemein = 2,
		Auftragsbearbeitung = 2,
		Auftragserfassung2 = 2,
		SONDERFUNKTIONEN = 2,
		P05_01 = 2,

		// 99: das Projekt (der Kunde), für den die Firma eingerichtet ist, z.B. "FLIESEN", "SELSATRO", "MIBEDOR"
		_99 = 99,
		ProKunde = 99,
		AB_wie_AuftragsNr = 99,
		ANGEBOT_EXCEL_DRUCKEN = 99,
		AnhangStandard = 99,
		AUFTRAG_BENUTZERDEFINIERT = 99,
		AutoLagerverwaltung = 99,
		BeachteMwStNummer = 99,
		Benutzeranpassungen_individuell = 99,
		ExceptionLogging = 99,
		gesamterPfad_Schlüssel = 99,
		IgnorierteVergleichsfelder = 99,
		LB_Ausweitung = 99,
		P01_0100 = 99,
		ProjektschalterB = 99,
		Report_Getränke = 99,
		RM_TEXTE = 99,
		TRASPED_FURNIER_SERVICE = 99,
		Wellpappe = 99,
		WINMARK_VERSION = 99,

		// 101: Liefermenge anzeigen J/N
		MengenManuell = 101,
		// 102: Auftragsbezeichnung anzeigen J/N
		KennzeichenVorKopfzeile = 102,
		// 103: Inventur: gezählte Menge mit 0 vorbelegen J/N
		AnzeigeMengeFix = 103,
		// 104: Auftragsrabatt als Betrag (0) oder in Prozent (1)
		AuftragsrabatteAls = 104
	}
}
