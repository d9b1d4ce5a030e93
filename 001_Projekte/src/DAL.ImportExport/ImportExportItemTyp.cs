/*
 * Names the kinds of data item that the import/export count and status callbacks report on.
 */
namespace DAL.ImportExport
{
	public enum ImportExportItemTyp
	{
		Konstante,
		Kontakt,
		Kundendaten,
		Kundeninfo,
		Lieferantendaten,
		Vertreterprovision,
		Artikel,
		Artikelzusatzdaten,
		Einkaufspreis,
		Preisliste,
		Einkaufskondition,
		Verkaufskondition,
		Textbaustein,
		Rechnungsanschrift,
		Aktivität,
		Internetartikel,
		Artikelbatchnummer,
		Artikelstaffelpreise,
		Artikelfremdsprache
	}
}
