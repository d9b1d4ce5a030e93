using System;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Die Schalter einer Belegeinstellung: der Wert ist die Stelle im Wert der Einstellung,
	/// an der 'J' (ja) oder 'N' (nein) steht. Stelle 0 ist die Zahl der Leerzeilen zwischen den
	/// Positionen (BelegKonfigurationItemView.LeerzeilenZwischenPositionen).
	/// Mehrere Namen eines Schalters haben dieselbe Stelle.
	/// </summary>
	public enum BelegKonfigId
	{
		// Kopfzeilen des Belegs
		Belegnummer = 1,
		AuftragsDatum = 2,
		AuftragsDatumRechnung = 3,
		Kd_Telefonnr = 4,
		TeilProjekt = 5,
		// Lieferdatum als Datum (sonst als Kalenderwoche)
		BelegFooter_15 = 6,

		// Fußtexte
		Zahlungsbedingung = 7,
		Lieferbedingung = 8,
		Versandart = 9,
		Bankverbindung = 10,

		// Bestellung: Liefertermin, als Datum (sonst als Kalenderwoche)
		Lieferdatum = 11,
		Lieferdatum_kalenderwoche = 12,

		Kundennummer = 13,
		KundennummerDrucken = Kundennummer,
		kundenummer = Kundennummer,

		Preis_drucken = 14,
		zeigePreis = Preis_drucken,

		Firmenlogo = 15,
		Firmenlogo_drucken = Firmenlogo,
		FirmenlogoDrucken = Firmenlogo,
		FirmenLogoAndrucken = Firmenlogo,
		Logo = Firmenlogo,
		MitFirmenKopf = Firmenlogo,

		// Kopien
		Kopiekennzeichnung = 16,
		SchriftzugKopieanUnterkantemitPaginierung = 17,

		LieferdatumalsDatum = 18,
		Gewichtandrucken = 19,
		NachDruckenAlsGegenscheinDrucken = 20,
		Original = 21,
		DruckErfolgte = 22,
		ProduktbildAufBelegenDrucken = 23
	}
}
