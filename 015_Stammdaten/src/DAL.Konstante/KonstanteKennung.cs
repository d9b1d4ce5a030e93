using System;

namespace DAL.Konstante
{
	/// <summary>
	/// Die Arten der Konstanten, wie das Programm sie anfragt (FirmenStammdaten.Konstanten[...],
	/// FirmenStammdaten.Standardwerte[...]). Welche Kennung der Tabelle $KONSTANTEN$ zu einer Art
	/// gehört, steht in DAL.Stammdaten.Konstanten.Kennung; mehrere Namen können dieselbe Art meinen.
	/// </summary>
	public enum KonstanteKennung
	{
		Abgangsdatum,
		ArtikelObjekt,
		Artikel_Typ,
		Auftragsart,
		Auftragsnummernstamm,
		Bankverbindungstext,
		BIC,
		Blanko_RechnungsanschriftItem,
		BUCHUNGSJAHR,
		ERLOESKONTOGRUPPEN,
		FIBU,
		FIBUPFADE,
		FremdsystemNr,
		InterneNotiz,
		Intrastatnummer,
		konst_REPORT_17,
		konst_REPORT_18,
		konst_REPORT_19,
		konst_REPORT_20,
		Kostenstelle,
		Kostentraeger,
		Kundengruppe,
		Lager,
		LagerbewegungSatzart,
		Land,
		Letzteeingabeparameter,
		Lieferantengruppe,
		Liefersperre,
		Losegroesse,
		Mengeneinheit,
		PCKasse,
		Preisberechnungsmethode,
		preis_Preiscode_standard,
		Preisgruppe,
		Preisliste,
		Prompte_Auftragsart,
		Prompte_Mengeneinheit,
		Satzart,
		Versandart,
		Waehrung,
		Warengruppen,
		Zahlungsart,
		Zugangsdatum
	}
}
