/*
 * Writes database records into per-type text export files, one output line per record. The
 * constructor registers, for each item type, a layout method that writes the fields of one record.
 * ExportItems opens the target file for a type and builds a query limited to a number range. It
 * reports the row count, then wraps each row in an ExportLine and passes it to that layout method.
 * Each layout method calls write operations in a fixed order that must match the column order of
 * the query, because the line object moves through the row's columns by position. A failure while
 * opening the file ends the export silently, and a failure while reading stops it, keeping the
 * lines already written.
 */
namespace DAL.ImportExport
{
	using System;
	using System.Data;
	using System.Collections;
	using System.IO;
	using System.Text;
	using DAL.Stammdaten;
	using DAL.Auftragsbearbeitung;
	using DAL.Master;
	using DAL;
	using DAL.Konstante;
	using DAL.Firmendaten;

	/// <summary>
	/// Zusammenfassung für Export_cmds.
	/// </summary>
	public class Export : DAL.ImportExport.ImportExport
	{
		/// <summary>
		/// Maps each ImportExportItemTyp to the ExportMethod that writes one record's fields.
		/// ExportItems looks the delegate up by the requested type, so a type needs an entry here
		/// before it can be exported.
		/// </summary>
		private SortedList ExportMethods = new SortedList();
		private SortedList ExportCommands = new SortedList();

		//Konstruktor Öffner
		public Export(string Path, FirmenDaten fd): base (Path, fd)
		{
			// Artikel and Internetartikel share Export_Artikel, so both files get the same field
			// layout. They can differ only through the path and resource name that Paths and
			// ResourceNames hold for each type.
			ExportMethods[ImportExportItemTyp.Artikel] = new ExportMethod(Export_Artikel); 
			ExportMethods[ImportExportItemTyp.Internetartikel] = new ExportMethod(Export_Artikel); 
			ExportMethods[ImportExportItemTyp.Artikelzusatzdaten] = new ExportMethod(Export_ArtikelZusatzdaten);
			ExportMethods[ImportExportItemTyp.Einkaufskondition] = new ExportMethod(Export_Einkaufskondition);
			ExportMethods[ImportExportItemTyp.Einkaufspreis] = new ExportMethod(Export_ArtikelEinkaufspreis);
			ExportMethods[ImportExportItemTyp.Konstante] = new ExportMethod(Export_Konstante);
			ExportMethods[ImportExportItemTyp.Kontakt] = new ExportMethod(Export_Kontakt); 
			ExportMethods[ImportExportItemTyp.Kundendaten] = new ExportMethod(Export_Kundenzusatzdaten); 
			ExportMethods[ImportExportItemTyp.Lieferantendaten] = new ExportMethod(Export_Lieferantenzusatzdaten);
			ExportMethods[ImportExportItemTyp.Preisliste] = new ExportMethod(Export_ArtikelPreisliste);
			ExportMethods[ImportExportItemTyp.Verkaufskondition] =new ExportMethod(Export_Verkaufskondition);
			ExportMethods[ImportExportItemTyp.Vertreterprovision] =new ExportMethod(Export_Vertreterprovision);
			ExportMethods[ImportExportItemTyp.Textbaustein] = new ExportMethod(Export_Textbaustein);
			ExportMethods[ImportExportItemTyp.Rechnungsanschrift] = new ExportMethod(Export_Rechnungsanschrift);
			ExportMethods[ImportExportItemTyp.Kundeninfo] = new ExportMethod(Export_Kundeninfo);
			ExportMethods[ImportExportItemTyp.Aktivität] = new ExportMethod(Export_Aktivität);
			ExportMethods[ImportExportItemTyp.Artikelbatchnummer] = new ExportMethod(Export_ArtikelBatchnummer);
			ExportMethods[ImportExportItemTyp.Artikelstaffelpreise] = new ExportMethod(Export_Artikelstaffelpreise);
			ExportMethods[ImportExportItemTyp.Artikelfremdsprache] = new ExportMethod(Export_Artikelfremdsprache);
		}

		/// <summary>
		/// The four calls use the row's columns in order, after the type column that ExportItems
		/// has already skipped, so reordering them swaps fields in the output.
		/// </summary>
		private void Export_Konstante(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(15);		//(KONST_KENNUNG)C(15)
			_ExportLine.WriteInteger(4);		//(KONST_LFDNR)N(4)
			_ExportLine.WriteString(50);		//(KONST_TEXT)C(50)
			_ExportLine.WriteString(200,true);	//(KONST_INHALT)C(200)
		}

		/// <summary>
		/// Writes an address record: contact number, company, five street lines, postal code, city
		/// and country, salutation forms and communication fields. It ends with five numeric
		/// telephone parts taken from a single column.
		/// </summary>
		private void Export_Kontakt(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();	//(KONST_KONTAKT)N(8)
			_ExportLine.WriteString(45);							//(KONST_FIRMA)C(45)
			_ExportLine.WriteBool();								//(KONST_FIRMA_MIT_BRIEFKOPF)L(1)
			_ExportLine.WriteString(35);							//(KONST_STRASSE)C(35)
			_ExportLine.WriteString(35);							//(KONST_STRASSE_2)C(35)
			_ExportLine.WriteString(35);							//(KONST_STRASSE_3)C(35)
			_ExportLine.WriteString(35);							//(KONST_STRASSE_4)C(35)
			_ExportLine.WriteString(35);							//(KONST_STRASSE_5)C(35)
			_ExportLine.WriteString(3);								//(KONST_PLZ)C(3)
			_ExportLine.WriteString(8);								//(KONST_ORT)C(8)
			_ExportLine.WriteString(30);							//(KONST_LAND)C(30)
			_ExportLine.WriteString(35);							//(KONST_ZFORM)C(35)
			_ExportLine.WriteString(35);							//(KONST_PFORM 1)C(35)
			_ExportLine.WriteString(35);							//(KONST_PFORM 2)C(35)
			_ExportLine.WriteString(35);							//(KONST_PFORM 3)C(35)
			_ExportLine.WriteString(35);							//(KONST_PFORM 4)C(35)
			_ExportLine.WriteString(35);							//(KONST_PFORM 5)C(35)
			_ExportLine.WriteString(50);							//(KONST_ANREDE)C(80)
			_ExportLine.WriteString(50);							//(KONST_EMAIL)C(50)
			_ExportLine.WriteString(40);							//(KONST_INTERNET)C(40)
			_ExportLine.WriteString(20);							//(KONST_TELEFON_FUNK)C(20)
			_ExportLine.WriteString(20);							//(KONST_TELEFAX)C(20)
			// Reads the current column directly from Values at ColumnCounter instead of through a
			// Write call, and splits it on single spaces. The five WriteInteger calls below then
			// write the pieces.
			string[] foo = _ExportLine.Values[_ExportLine.ColumnCounter].ToString().Split(" ".ToCharArray());
			for(int counter=0; counter<5; counter++)				//(KONST_TELEFON 1-5)N(4)
			{
				// Each of the five slots starts at 0. A missing piece (the text had fewer than
				// five parts) or a piece that int.Parse rejects is written as 0 instead of
				// aborting the record.
				int _value =0;
				try
				{
					// Example: "089 1234 56" gives 89, 1234, 56, 0, 0. The text "12  34" splits
					// into "12", an empty piece and "34"; the empty piece fails to parse, giving
					// 12, 0, 34, 0, 0.
					if(counter<foo.Length)_value = int.Parse(foo[counter]);
				}
				catch
				{
				}
				// The value overload is used because the number comes from the split text, not
				// from a reader column.
				_ExportLine.WriteInteger(_value,4);
			}
		}

		/// <summary>
		/// Writes customer supplementary data. It mixes WriteKontakt for contact references,
		/// WriteKonst for fields tied to a constant identifier, and plain typed writes, all in a
		/// fixed column order.
		/// </summary>
		private void Export_Kundenzusatzdaten(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();													//Kundenstamm
			_ExportLine.WriteKonst(KonstanteKennung.InterneNotiz);					//(KONST_INTERNE_NOTIZ)M
			_ExportLine.WriteKonst(KonstanteKennung.Zahlungsart);					//(KONST_ZAHLUNGSART)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.Kundengruppe);					//(KONST_KUNDENGRUPPE)C(15)
			_ExportLine.WriteKonst(KonstanteKennung.FremdsystemNr);					//(KONST_FREMDSYSTEM_NR)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.BIC);							//(KONST_BIC)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.Liefersperre);					//(KONST_LIEFERSPERRE)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.Preisgruppe);					//(KONST_PREISGRUPPE)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung);
			_ExportLine.WriteInteger(2);											//(KONST_RABATTGRUPPE)N(2)
			_ExportLine.WriteInteger(2);											//(KONST_KUNDENGRUPPE_1)N(2)
			_ExportLine.WriteInteger(2);											//(KONST_KUNDENGRUPPE_2)N(2)
			_ExportLine.WriteInteger(2);											//(KONST_KUNDENGRUPPE_3)N(2)
			// The invoice recipient and the invoicing party are contact references and therefore
			// go through WriteKontakt. The representative further down is written as a plain
			// eight-digit integer.
			_ExportLine.WriteKontakt();												//(KONST_RECHNUNGSEMPFÄNGER)N(8)
			_ExportLine.WriteKontakt();												//(KONST_RECHNUNGSTELLER)N(8)
			_ExportLine.WriteInteger(6);											//(KONST_ZAHLUNGSZIEL)N(2)
			_ExportLine.WriteKonst(KonstanteKennung.Versandart);					//(KONST_VERSANDART)C(15)
			_ExportLine.WriteString(15);											//(KONST_UST_ID_NR)C(15)
			_ExportLine.WriteKonst(KonstanteKennung.Land);							//(KONST_LAND_NEU)C(5)
			_ExportLine.WriteInteger(5);											//(KONST_KUNDENNUMMER)N(5)
			_ExportLine.WriteString(12);											//(KONST_AUFTRAGSNUMMER)N(5)
			_ExportLine.WriteInteger(8);											//(KONST_VERTRETER)N(8)
			_ExportLine.WriteKonst(KonstanteKennung.Kostenstelle);					//(KONST_KOSTENSTELLE)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.Kostentraeger);					//(KONST_KOSTENTRAEGER)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.Zugangsdatum);					//(KONST_ZUGANGSDATUM)D
			_ExportLine.WriteKonst(KonstanteKennung.Abgangsdatum);					//(KONST_ABGANGSDATUM)D
			_ExportLine.WriteBool();												//(KONST_RECHNUNGSFREI)Boolean
			_ExportLine.WriteString(30);											//(KONST_USER_TEXT_1)C(30)
			_ExportLine.WriteString(30);											//(KONST_USER_TEXT_2)C(30)
			_ExportLine.WriteString(30);											//(KONST_USER_TEXT_3)C(30)
		}
		
		/// <summary>
		/// Supplier counterpart to the customer layout. It starts with the supplier contact, uses a
		/// shorter set of constant-backed fields and ends with the price list constant.
		/// </summary>
		private void Export_Lieferantenzusatzdaten(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();													//(KONST_LIEFERANT)N(8)
			_ExportLine.WriteKonst(KonstanteKennung.InterneNotiz);					//(KONST_INTERNE_NOTIZ)M
			_ExportLine.WriteKonst(KonstanteKennung.Zahlungsart);					//(KONST_ZAHLUNGSART)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.Lieferantengruppe);				//(KONST_LIEFERANTENGRUPPE)C(15)
			_ExportLine.WriteKonst(KonstanteKennung.BIC);							//(KONST_BIC)C(50)
			// This field has no note of its own but still uses one column position, so removing
			// the call would shift the fields after it.
			_ExportLine.WriteKonst(KonstanteKennung.Liefersperre);
			_ExportLine.WriteKonst(KonstanteKennung.Preisgruppe);					//(KONST_PREISGRUPPE)C(50)
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung);
			_ExportLine.WriteInteger(6);											//(KONST_ZAHLUNGSZIEL)N(2)
			_ExportLine.WriteKonst(KonstanteKennung.Versandart);					//(KONST_VERSANDART)C(50)
			_ExportLine.WriteInteger(2);											//(KONST_AUSLIEFERUNGSLAGER)N(2)
			_ExportLine.WriteKonst(KonstanteKennung.Zugangsdatum);					//(KONST_ZUGANGSDATUM)D
			_ExportLine.WriteString(10);											//(KONST_LIEFERANTENNR)C(10)
			_ExportLine.WriteKonst(KonstanteKennung.Preisliste);
		}

		/// <summary>
		/// Writes a representative's commission terms for a customer. The order is: two contact
		/// references, article object and name, the validity range, five commission percentages,
		/// then five discounts. The values are grouped by kind, not by tier.
		/// </summary>
		private void Export_Vertreterprovision(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();													//(KONST_VERTRETER)N(8)
			_ExportLine.WriteKontakt();													//(KONST_KUNDE)N(8)
			_ExportLine.WriteKonst(KonstanteKennung.InterneNotiz);					//(KONST_INTERNE_NOTIZ)M
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelObjekt);					//(KONST_ARTIKELOBJEKT)C(20)
			_ExportLine.WriteString(20);											//(KONST_ARTIKEL_BEZ)C(20)
			_ExportLine.WriteDate();												//(KONST_GULTIG_VON)D
			_ExportLine.WriteDate();												//(KONST_GULTIG_BIS)D
			_ExportLine.WriteDouble(11, 3);											//(KONST_PROV_PROZENTSATZ_1)F(11,3)
			_ExportLine.WriteDouble(11, 3);											//(KONST_PROV_PROZENTSATZ_2)F(11,3)
			_ExportLine.WriteDouble(11, 3);											//(KONST_PROV_PROZENTSATZ_3)F(11,3)
			_ExportLine.WriteDouble(11, 3);											//(KONST_PROV_PROZENTSATZ_4)F(11,3)
			_ExportLine.WriteDouble(11, 3);											//(KONST_PROV_PROZENTSATZ_5)F(11,3)
			_ExportLine.WriteDouble(5, 2);											//(KONST_RABATT_1)F(5,2)
			_ExportLine.WriteDouble(5, 2);											//(KONST_RABATT_2)F(5,2)
			_ExportLine.WriteDouble(5, 2);											//(KONST_RABATT_3)F(5,2)
			_ExportLine.WriteDouble(5, 2);											//(KONST_RABATT_4)F(5,2)
			_ExportLine.WriteDouble(5, 2);											//(KONST_RABATT_5)F(5,2)
		}

		/// <summary>
		/// Writes the article master record, the longest layout here. Every call uses the next
		/// column, so inserting or removing one shifts every field after it.
		/// </summary>
		private void Export_Artikel(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20);											//(KONST_ARTIKELNR)C(20)
			_ExportLine.WriteString(45);											//(KONST_ARTIKELBEZEICHNUNG1)C(45)
			_ExportLine.WriteBool();												//(KONST_SERIENNUMMERNPFLICHT)Boolean
			_ExportLine.WriteString(15);											//(KONST_EAN_CODE)C(15)
			_ExportLine.WriteString(15);											//(KONST_ARTIKELZUSATZ)C(15)
			_ExportLine.WriteString(4,45);											//(KONST_ARTIKELBEZEICHNUNG2)C(45)
			_ExportLine.WriteString(20);											//(KONST_ARKELRUECKVERW)C(20)
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelObjekt);					//(KONST_ARTIKELKENNZEICHEN)C(15)
			_ExportLine.WriteKonst(KonstanteKennung.Artikel_Typ);
			_ExportLine.WriteString(6);												//(KONST_MENGENEINHEIT)C(6)
			_ExportLine.WriteDouble(8,3);											//(KONST_TEILERAUFPREIS_PROZENT)F(8,3)
			// The unit of measure appears twice in this layout, here and again after the surcharge
			// percentage, and each call uses its own column.
			_ExportLine.WriteKonst(KonstanteKennung.Mengeneinheit);
			_ExportLine.WriteInteger(2);											//(KONST_ANZAHL_KOMPONENTE)N(2)
			_ExportLine.WriteBool();												//(KONST_SPERRKENNZ)L(1)
			_ExportLine.WriteDouble(11,2);											//(KONST_FESTPREIS)F(11,2)
			_ExportLine.WriteDate( );												//(KONST_FESTPREIS_GÜLTIG)D(8)
			_ExportLine.WriteDouble(8,3);											//(KONST_ZUSCHLAG_PROZENT)F(8,3)
			_ExportLine.WriteKonst(KonstanteKennung.Mengeneinheit);
			_ExportLine.WriteKonst(KonstanteKennung.Preisberechnungsmethode);		//(KONST_PREISBERECHNUNG)N(1)
			_ExportLine.WriteKonst(KonstanteKennung.Losegroesse);					//(KONST_LOSEGROESSE)N
			// Six boolean columns in a row follow. The last one has no field note but must be kept
			// so that the order-number constant after it stays aligned.
			_ExportLine.WriteBool();												//(KONST_VARIABLE_ARTIKEL)L
			_ExportLine.WriteBool();												//(KONST_ZUSATZZAHLEN)L
			_ExportLine.WriteBool();												//(KONST_ATTRIBUTE)L
			_ExportLine.WriteBool();												//(KONST_TIMESTAMP)L
			_ExportLine.WriteBool();												//(KONST_AUFPREISLOT)L
			_ExportLine.WriteBool();
			_ExportLine.WriteKonst(KonstanteKennung.Auftragsnummernstamm);			//(KONST_AUFTRAGSNUMMER_STAMM)C
			_ExportLine.WriteBool();												//(KONST_HERSTELLMENGENABH_PRICING)L
			_ExportLine.WriteBool();												//(KONST_BEARBEITUNGSZEIT_ART)N (1)
			_ExportLine.WriteDouble(11,2);											//(KONST_GEWICHT)F(11,2)
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung);						//(KONST_WAEHRUNG)C(3)
			_ExportLine.WriteDouble(7,3);											//(KONST_MIN_VERKAUFSABSCHLAG)F(7,3)
			_ExportLine.WriteBool();												//(KONST_VK_ARTIKEL_EKEXPORT)L
			_ExportLine.WriteKonst(KonstanteKennung.Preisliste);					//(KONST_PREISLISTE_AUSKEHREN)C(80)
			_ExportLine.WriteDouble(11,2);											//(KONST_STAFFELINK)F(11,2)
			// The Intrastat number is followed by an unlabeled four-digit integer column, which is
			// written as well to keep the columns in step.
			_ExportLine.WriteKonst(KonstanteKennung.Intrastatnummer);				//(KONST_INTRASTATCODE)N
			_ExportLine.WriteInteger(4);
			_ExportLine.WriteBool();												//(KONST_INTRASTAT_VON_PARENT)L
			_ExportLine.WriteBool();												//(KONST_LIEFERANTENZUSATZDATEN)L
			_ExportLine.WriteString(20);											//(KONST_USER_1)C(20)
			_ExportLine.WriteString(15);											//(KONST_USER_2)C(15)
			_ExportLine.WriteInteger(4);											//(KONST_USER_3)N(4)
			_ExportLine.WriteBool();												//(KONST_DOKUMENT)L(1)
			_ExportLine.WriteDouble(11,2);											//(KONST_DEFAULT_WARENWERT)F(11,2)
			// The final field uses the three-argument overload. It is the last column of the
			// record before ExportItems ends the line.
			_ExportLine.WriteString(20,true,false);									//(KONST_ERSATZARTIKEL)C(20)
		}
		
		/// <summary>
		/// Writes article supplementary data: minimum quantity, two pricing surcharges, margin
		/// values, two user texts, two unit-of-measure constants, tolerance, an info field and a
		/// material calculation flag.
		/// </summary>
		private void Export_ArtikelZusatzdaten(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20);											//(KONST_ARTIKELNR)C(20)
			_ExportLine.WriteDouble(7,2);											//(KONST_MINDESTMENGE)F(7,2)
			_ExportLine.WriteDouble(11,2);											//(KONST_PRICINGAUFPREIS_1)F(11,2)
			_ExportLine.WriteDouble(11,2);											//(KONST_PRICINGAUFPREIS_2)F(11,2)
			_ExportLine.WriteInteger(2);											//(KONST_KOMPONENTENNETZ)N(2)
			_ExportLine.WriteString(15);											//(KONST_KALKULATIONSEINHEIT)C(15)
			_ExportLine.WriteString(15);											//(KONST_GARANTIEFRIST)C(15)
			_ExportLine.WriteDouble(6,2);											//(KONST_MIN_VERKAUFSMARGE)F(6,2)
			_ExportLine.WriteDouble(11,2);											//(KONST_MIN_VERKAUFSMARGE_ABSOLUT)F(11,2)
			_ExportLine.WriteDouble(11,2);											//(KONST_MIN_VERKAUFSMARGE_WERT)F(11,2)
			_ExportLine.WriteString(29);											//(KONST_USER_1)C(29)
			_ExportLine.WriteString(29);											//(KONST_USER_2)C(29)
			// User fields 3 and 4 both go through WriteKonst with Mengeneinheit instead of plain
			// string writes.
			_ExportLine.WriteKonst(KonstanteKennung.Mengeneinheit);					//(KONST_USER_3)C(3)
			_ExportLine.WriteKonst(KonstanteKennung.Mengeneinheit);					//(KONST_USER_4)C(3)
			_ExportLine.WriteDouble(7,2);											//(KONST_TOLERANZ)F(7,2)
			_ExportLine.WriteString(20);											//(KONST_ONLINEINFO_URL)C(20)
			_ExportLine.WriteBool();												//(KONST_MATERIALBERECHNUNG)L(1)
		}

		/// <summary>
		/// Batch record: article number, running number, the batch number written with two
		/// different overloads, and a date.
		/// </summary>
		private void Export_ArtikelBatchnummer(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20);	//(KONST_ARTIKELNR)C(20)
			_ExportLine.WriteInteger(10);									//(KONST_LFD_NR)N(10)
			_ExportLine.WriteString(45);									//(KONST_BATCHNUMMER)C(45)
			_ExportLine.WriteString(4,45);									//(KONST_BATCHNUMMER_4)C(45)
			_ExportLine.WriteDate();										//(KONST_DATUM)D
		}

		/// <summary>
		/// Writes ten quantity-price tiers as alternating pairs, each quantity with three decimals
		/// and each price with two. The pairs must stay interleaved to match the columns.
		/// </summary>
		private void Export_Artikelstaffelpreise(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20);	//(KONST_ARTIKELNR)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE1)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS1)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE2)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS2)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE3)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS3)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE4)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS4)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE5)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS5)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE6)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS6)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE7)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS7)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE8)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS8)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE9)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS9)
			_ExportLine.WriteDouble(11,3);									//(KONST_FMENGE10)
			_ExportLine.WriteDouble(11,2);									//(KONST_FPREIS10)
		}

		/// <summary>
		/// Foreign-language article text: article number, a column tied to the Versandart constant,
		/// the description, and two short filler fields of width 4.
		/// </summary>
		private void Export_Artikelfremdsprache(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20);		//(KONST_ARTIKELNR)C(20)
			_ExportLine.WriteKonst(KonstanteKennung.Versandart);
			_ExportLine.WriteString(4,45);										//(KONST_ARTIKELBEZEICHNUNG2)C(45)
			_ExportLine.WriteString(4);											//(KONST_DUMMY1)C(4)
			_ExportLine.WriteString(4);											//(KONST_DUMMY2)C(4)
		}

		/// <summary>
		/// Purchase price per supplier: article and supplier, then supplier article number and
		/// description and trading unit. Next come price, currency and conversion, unit and order
		/// size, gross and net weight, and finally a price change with the new purchase price.
		/// </summary>
		private void Export_ArtikelEinkaufspreis(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20);										//(KONST_ARTIKELNR)C(20)
			_ExportLine.WriteKontakt();											//(KONST_LIEFERANT)N(8)
			_ExportLine.WriteString(20);										//(KONST_LIEFERANTENARTIKEL)C(20)
			_ExportLine.WriteString(4,45);										//(KONST_LIEFERANTENBEZEICHNUNG)C(45)
			_ExportLine.WriteString(30);										//(KONST_HANDELSEINHEIT)C(30)
			_ExportLine.WriteDouble(11,2);										//(KONST_EINKAUFSPREIS)F(11,2)
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung);					//(KONST_WAEHRUNG)C(3)
			_ExportLine.WriteDouble(7,2);										//(KONST_UMRECHNUNG)F(7,2)
			_ExportLine.WriteKonst(KonstanteKennung.Mengeneinheit);				//(KONST_MENGENEINHEIT)C(6)
			_ExportLine.WriteDouble(7,2);										//(KONST_BESTELLGROESSE)F(7,2)
			_ExportLine.WriteDouble(7,3);										//(KONST_BRUTTOGEWICHT)F(7,3)
			_ExportLine.WriteDouble(7,3);										//(KONST_NETTOGEWICHT)F(7,3)
			_ExportLine.WriteDouble(12,3);										//(KONST_PREISAENDERUNG)F(12,3)
			_ExportLine.WriteDouble(12,3);										//(KONST_NEUER_EKPREIS)F(12,3)
		}

		/// <summary>
		/// Price list entry: article number, a constant-backed note, start of validity, discount,
		/// unit, and pricing surcharge.
		/// </summary>
		private void Export_ArtikelPreisliste(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20);										//(KONST_ARTIKELNR)C(20)
			_ExportLine.WriteKonst(KonstanteKennung.InterneNotiz);
			_ExportLine.WriteDate();											//(KONST_GULTIG_VON)D
			_ExportLine.WriteDouble(8,3);										//(KONST_RABATT)F(7,3)
			_ExportLine.WriteKonst(KonstanteKennung.Mengeneinheit);				//(KONST_MENGENEINHEIT)C(6)
			_ExportLine.WriteDouble(11,2);										//(KONST_PRICINGAUFPREIS)F(11,2)
		}

		/// <summary>
		/// Purchase conditions for a supplier. The five tiers are written as five quantities, then
		/// five percentage surcharges, then five absolute deductions.
		/// </summary>
		private void Export_Einkaufskondition(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();											//(KONST_LIEFERANT)N(8)
			_ExportLine.WriteKonst(KonstanteKennung.InterneNotiz);				//(KONST_INTERNE_NOTIZ)M
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelObjekt);				//(KONST_ARTIKELOBJEKT)C(20)
			_ExportLine.WriteString(20);										//(KONST_ARTIKELBEZEICHNUNG)C(20)
			_ExportLine.WriteDate();											//(KONST_GULTIG_VON)D
			_ExportLine.WriteDate();											//(KONST_GULTIG_BIS)D
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_1)F(11,3)
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_2)F(11,3)
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_3)F(11,3)
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_4)F(11,3)
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_5)F(11,3)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_1)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_2)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_3)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_4)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_5)F(5,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_1)F(11,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_2)F(11,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_3)F(11,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_4)F(11,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_5)F(11,2)
		}
		
		/// <summary>
		/// Sales conditions for a customer. After the leading contact, the field order matches
		/// Export_Einkaufskondition call for call.
		/// </summary>
		private void Export_Verkaufskondition(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();											//(KONST_KUNDE)N(8)
			_ExportLine.WriteKonst(KonstanteKennung.InterneNotiz);				//(KONST_INTERNE_NOTIZ)M
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelObjekt);				//(KONST_ARTIKELOBJEKT)C(20)
			_ExportLine.WriteString(20);										//(KONST_ARTIKELBEZEICHNUNG)C(20)
			_ExportLine.WriteDate();											//(KONST_GULTIG_VON)D
			_ExportLine.WriteDate();											//(KONST_GULTIG_BIS)D
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_1)F(11,3)
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_2)F(11,3)
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_3)F(11,3)
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_4)F(11,3)
			_ExportLine.WriteDouble(11,3);										//(KONST_AUFSCHLAG_MENGE_5)F(11,3)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_1)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_2)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_3)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_4)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_ZUSCHLAG_5)F(5,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_1)F(11,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_2)F(11,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_3)F(11,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_4)F(11,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_5)F(11,2)
		}

		/// <summary>
		/// Text module: an identifier and running number as in the constant layout, then three
		/// constant-backed article fields, a title, and content written with width 3000.
		/// </summary>
		private void Export_Textbaustein(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(15);										//(KONST_SI_KENNUNG)C(15)
			_ExportLine.WriteInteger(4);										//(KONST_SI_LFDNR)N(4)
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelObjekt);				//(KONST_SI_ARTIKELOBJEKT)C(20)
			_ExportLine.WriteKonst(KonstanteKennung.Preisberechnungsmethode);
			_ExportLine.WriteKonst(KonstanteKennung.Losegroesse);
			_ExportLine.WriteKonst(KonstanteKennung.Mengeneinheit);
			_ExportLine.WriteString(50);										//(KONST_SI_BEZEICHNUNG)C(50)
			_ExportLine.WriteString(3000);										//(KONST_SI_INHALT)M
		}
	
		/// <summary>
		/// Billing address for a customer: two contact references (customer and billing address),
		/// then five street lines, salutation form, postal code, city, and both country fields.
		/// </summary>
		private void Export_Rechnungsanschrift(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();											//(KONST_KUNDE)N(8)
			_ExportLine.WriteKontakt();											//(KONST_RECHNUNGSANSCHRIFT)N(8)
			_ExportLine.WriteString(35);										//(KONST_STRASSE)C(35)
			_ExportLine.WriteString(35);										//(KONST_STRASSE_2)C(35)
			_ExportLine.WriteString(35);										//(KONST_STRASSE_3)C(35)
			_ExportLine.WriteString(35);										//(KONST_STRASSE_4)C(35)
			_ExportLine.WriteString(35);										//(KONST_STRASSE_5)C(35)
			_ExportLine.WriteString(35);										//(KONST_ZFORM)C(35)
			_ExportLine.WriteString(3);											//(KONST_PLZ)C(3)
			_ExportLine.WriteString(8);											//(KONST_ORT)C(8)
			_ExportLine.WriteString(30);										//(KONST_LAND)C(30)
			_ExportLine.WriteString(15);										//(KONST_LAND_NEU)C(15)
		}

		/// <summary>
		/// Unlike most contact-keyed layouts here, the customer and related contact numbers are
		/// written with WriteInteger(8) rather than WriteKontakt.
		/// </summary>
		private void Export_Kundeninfo(ExportLine _ExportLine)
		{
			_ExportLine.WriteInteger(8);										//(KONST_KUNDE)N(8)
			_ExportLine.WriteInteger(8);										//(KONST_EPKON_KUNDE)N(8)
			_ExportLine.WriteDate();											//(KONST_MAHNDATUM)D
			_ExportLine.WriteInteger(8);										//(KONST_VERTRETER)N(8)
			_ExportLine.WriteInteger(4);										//(KONST_PREISSTUFE)N(4)
			_ExportLine.WriteString(20);										//(KONST_PREISGRUPPE)C(15)
			// This field is passed a literal value through the string overload instead of using
			// the width-only form used for the other fields.
			_ExportLine.WriteString("",200,false);								//(KONST_LIEFERSPERRE)C(200)
			_ExportLine.WriteDouble(11, 3);										//(KONST_KREDITCHECK_AKTIV)F(11,3)
			_ExportLine.WriteDouble(11, 2);										//(KONST_KREDITCHECK_BETRAG)F(11,2)
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung);					//(KONST_KREDITCHECK_WAEHRUNG)C(3)
			_ExportLine.WriteBool();											//(KONST_REPAIRSET)L(1)
			_ExportLine.WriteString(3000);										//(KONST_KREDITCHECK_NOTIZ)Memo(3000)
			_ExportLine.WriteDouble(5,2);										//(KONST_RABATT_1)F(5,2)
			_ExportLine.WriteDouble(5,2);										//(KONST_RABATT_2)F(5,2)
			_ExportLine.WriteDouble(11,2);										//(KONST_ABSCHLAG_ABS_1)F(11,2)
		}

		/// <summary>
		/// Activity record. It begins with its date rather than a key, followed by contact, time
		/// text, reminder date, type, staff contact, status, and a protocol text of width 3000.
		/// </summary>
		private void Export_Aktivität(ExportLine _ExportLine)
		{
			_ExportLine.WriteDate();											//(KONST_AKTIVITÄT_DATUM)D
			_ExportLine.WriteInteger(8);										//(KONST_AKTIVITÄT_KONTAKT)N(8)
			_ExportLine.WriteString(35);										//(KONST_AKTIVITÄT_TIME)C(35)
			_ExportLine.WriteDate();											//(KONST_AKTIVITÄT_DATUM_ERINNERUNG)D
			_ExportLine.WriteInteger(8);										//(KONST_AKTIVITÄT_ART)N(8)
			_ExportLine.WriteInteger(8);										//(KONST_AKTIVITÄT_KONTAKTMITARBEITER)N(8)
			_ExportLine.WriteInteger(4);										//(KONST_AKTIVITÄT_STATUS)N(4)
			_ExportLine.WriteString(3000);										//(KONST_AKTIVITÄT_PROTOKOLL)M(10)
		}

		/// <summary>
		/// Exports all records of one item type to its configured file. It opens the file, sets the
		/// query range, reports the row count, then writes one line per row through the registered
		/// layout method.
		/// </summary>
		public void ExportItems(ImportExportItemTyp ItemTyp)
		{
			StreamWriter Output = null;
			try
			{
				// Opens Paths[ItemTyp] with append set to false, so an existing file is replaced.
				// Text is encoded with Encoding.Default.
				Output = new StreamWriter((string)Paths[ItemTyp],false, Encoding.Default);
			}
			catch (Exception)
			{
				// Any failure while opening the file, such as no path stored for the type, an
				// invalid path or denied access, ends the call. Nothing is exported, no events are
				// raised, and the caller gets no signal.
				return;
			}

			//Komand vorbereiten um aus der Datenbank zu lesen
			ExportCommand _Cmd = new ExportCommand(ImportExportServerConnection, FirmenDaten.Tabellennamen, (string) ResourceNames[ItemTyp]);

			//Einstellung f-r die Filter abfragen
			switch(ItemTyp)
			{
				// Constants are always read over the fixed range 0 to 999999, whatever contact or
				// article bounds are set.
				case ImportExportItemTyp.Konstante:
					_Cmd.Von=0;
					_Cmd.Bis=999999;
					break;
				case ImportExportItemTyp.Kontakt:
				case ImportExportItemTyp.Kundendaten:
				case ImportExportItemTyp.Lieferantendaten:
				case ImportExportItemTyp.Vertreterprovision:
				case ImportExportItemTyp.Rechnungsanschrift:
				case ImportExportItemTyp.Kundeninfo:
					// The contact lower bound is raised to at least 1: KontaktVon 0 or a negative
					// value gives 1, while KontaktVon 250 stays 250. The upper bound is used
					// unchanged.
					_Cmd.Von = (KontaktVon < 1 ? 1 : KontaktVon);
					_Cmd.Bis= KontaktBis;
					break;
				case ImportExportItemTyp.Artikel:
				case ImportExportItemTyp.Internetartikel:
				case ImportExportItemTyp.Artikelzusatzdaten:
				case ImportExportItemTyp.Einkaufskondition:
				case ImportExportItemTyp.Einkaufspreis:
				case ImportExportItemTyp.Preisliste:
				case ImportExportItemTyp.Verkaufskondition:
				case ImportExportItemTyp.Artikelbatchnummer:
				case ImportExportItemTyp.Artikelstaffelpreise:
				case ImportExportItemTyp.Artikelfremdsprache:
					// Article-related types take both article bounds unchanged, with no clamping.
					_Cmd.Von= ArtikelVon;
					_Cmd.Bis= ArtikelBis;
					break;
				// Types not listed, such as Textbaustein and Aktivität, leave Von and Bis at
				// whatever value the ExportCommand starts with.
				default:
					break;
			}

			//Anzahl der AUsgelesenen Datens-tze zuweisen
			FireImportExportItemCount(ItemTyp, _Cmd.RowCount);

			// Die Export Methode fuer ItemTyp aus der Liste holen
			ExportMethod exportMethod = (ExportMethod)ExportMethods[ItemTyp];

			// dr stays null if ExecuteReader throws. The finally block then relies on its own
			// inner try to absorb the failing Close.
			IDataReader dr = null;
			try
			{
				// Daten aus der Datenbank lesen und schreiben
				dr = _Cmd.ExecuteReader();

				// Each row becomes one output line: a fresh ExportLine wraps the writer, company
				// data and current row. The first column is skipped, the layout method writes the
				// fields, WriteLn ends the line, and a status event is raised for the row.
				while (dr.Read())
				{
					// Neue Zeile
					ExportLine _ExportLine = new ExportLine(Output, FirmenDaten, dr);

					// Die erste Spalte (immer ImportExportItemTyp) ueberspringen
					_ExportLine.SkipColumn();

					// Die entsprechende Exportmethode aufrufen, Spalten werden ausgelesen und geschrieben
					exportMethod(_ExportLine);

					// Neue Zeile hinzufuegen
					_ExportLine.WriteLn();

					// Anzeige aktualisieren
					FireImportExportStatus(ItemTyp, true);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Closing the reader is wrapped separately so that a failure here, including dr
				// being null, does not stop the writer from being flushed and closed below.
				try
				{
					dr.Close();
				}
				catch (Exception)
				{
				}
			}

			// Flush and Close run after any read error has been absorbed, so lines written before
			// a failure still reach the file and the file handle is released.
			Output.Flush();
			Output.Close();
		}
	}
}
