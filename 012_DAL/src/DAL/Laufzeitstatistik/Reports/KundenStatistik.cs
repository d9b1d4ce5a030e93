/*
 * Builds and prints a customer sales statistic: the constructor reads the position rows of the
 * chosen period from KundenStatistikSQLCommand, folds them into one StatistikreportData record per
 * customer, product group, article or invoice, and adds each invoice's order discount on top. Each
 * row's value goes into four period buckets: the last month, the current range, the same range one
 * year earlier, and the whole calendar year before the end date. The records collect in tmpData in
 * reader order. NeuSortieren then copies them into the SortedList data under string keys that
 * encode the chosen sort. Print is called page by page and walks data through the iIndex position,
 * drawing detail lines, customer totals, totals for the outer sort group and a grand total. The
 * page-to-page state lives in the prev* fields and the three families of running sums, which Print
 * clears only after the last record.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using DAL.Auftrag;
using DAL.Auftragsbearbeitung;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Statistik.DBAL;
using DAL.Stammdaten;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// Zusammenfassung für Kundenstatistik.
	/// </summary>
	public class KundenStatistik : StatistikReport
	{
		/// <summary>
		/// Grand totals over every record Print has walked so far; DrawReportFooter prints them and
		/// Print clears them after the last page.
		/// </summary>
		private double GesamtMonat=0.0;
		private double GesamtJahr=0.0;
		private double GesamtJahrRohaufschlag=0.0;
		private double GesamtVorjahrmonat=0.0;
		private double GesamtVorjahr=0.0;
		/// <summary>
		/// Totals of the current customer; DrawGroupFooter prints them and they are cleared at each
		/// customer change.
		/// </summary>
		private double GruppeMonat=0.0;
		private double GruppeJahr=0.0;
		private double GruppeJahrRohaufschlag=0.0;
		private double GruppeVorjahrmonat=0.0;
		private double GruppeVorjahr=0.0;
		/// <summary>
		/// Totals of the outer break group (Vertreter, Branche, Kundengruppe or Verkaufsgebiet);
		/// they are only printed when the sort is neither "Kunde" nor "Wert/Umsatz".
		/// </summary>
		private double Gruppe1Monat=0.0;
		private double Gruppe1Jahr=0.0;
		private double Gruppe1JahrRohaufschlag=0.0;
		private double Gruppe1Vorjahrmonat=0.0;
		private double Gruppe1Vorjahr=0.0;
		/// <summary>
		/// Filter and layout options; the constructor may shorten DatumBis on this object before
		/// any other use.
		/// </summary>
		private KundenReportRestrictions Kriterien;
		/// <summary>
		/// Records keyed by the strings NeuSortieren builds; Print reads them by position in key
		/// order.
		/// </summary>
		private SortedList data;
		/// <summary>
		/// Customer number mapped to the summed current-range value (laufendesJahr), including
		/// discounts; it is filled only when sorting by "Wert/Umsatz" and supplies the sort key
		/// there.
		/// </summary>
		private Hashtable kndUmsatz;
		/// <summary>
		/// Records in the order they were built from the reader; discount rows may be inserted into
		/// it before sorting.
		/// </summary>
		private ArrayList tmpData;
		private string ÜberschriftSortierkriterium ="";
		/// <summary>
		/// Customer number and name of the last printed record; they persist across Print calls so
		/// a customer change is still detected across a page break.
		/// </summary>
		private int prevKunden=0;
		private string prevKundenname="";
		/// <summary>
		/// Number and label of the outer sort group of the last printed record, used for the Group1
		/// break and its footer text.
		/// </summary>
		private int prevbreakGroup1 =0;
		private string prevbreakGroup1Bez ="";
		/// <summary>
		/// Number of report columns: 10 with the markup columns, 8 without; it must be set before
		/// InitSpalten runs.
		/// </summary>
		private int Spaltenzahl = 10;

		/// <summary>
		/// Does all data work up front: clamp the range, read and group the rows, collect and
		/// distribute order discounts, sort, then set the heading texts and columns. Print relies
		/// on data, Spaltenzahl and Spalten being complete when the constructor returns.
		/// </summary>
		public KundenStatistik(FirmenDaten fd, KundenReportRestrictions Kriterien) : base(fd)
		{
			this.Kriterien = Kriterien;
			data=new SortedList();
			kndUmsatz=new Hashtable();
			tmpData=new ArrayList();
			// Rechnungsrabatt jeweils aufsummieren und letztendlich auf die DataCollection setzen
			int aktuellerMonat=Kriterien.DatumBis.Month;
			int aktuellesJahr=Kriterien.DatumBis.Year;
			int prevMonatJahr= aktuellerMonat;
			// Rows whose calendar year equals the end date's year minus one count toward
			// Vorjahresumsatz, independent of the start date.
			int prevMonatVorJahr= aktuellesJahr-1;
			int prevKndNr=0;
			int prevWgr=0;
			int prevRechNr=0;
			DateTime prevRechDat=DateTime.Today;
			// Rabatte holds one discount entry per invoice number; RabatteZ sums those entries per
			// SortNummer, which is either the invoice or the customer number.
			SortedList<int,auftragsRabatt> Rabatte=new SortedList<int,auftragsRabatt>();
			SortedList<int,auftragsRabatt> RabatteZ=new SortedList<int,auftragsRabatt>();
			// Zeitraum darf max. ein Jahr umfassen
			if(this.Kriterien.DatumBis.Date>this.Kriterien.DatumVon.AddYears(1).Date)
			{
				// The end is moved to one year after the start, then back by its own day count,
				// which lands on the last day of the previous month at 23:59:59; a start in
				// mid-March thus ends on the last day of February one year later.
				Kriterien.DatumBis=this.Kriterien.DatumVon.AddYears(1);
				Kriterien.DatumBis=Kriterien.DatumBis.AddDays(-Kriterien.DatumBis.Day);
				Kriterien.DatumBis=new DateTime(Kriterien.DatumBis.Year,Kriterien.DatumBis.Month,Kriterien.DatumBis.Day,23,59,59);
				// The clamped restrictions are stored again, and month and year are recomputed
				// from the new end date so the later bucket tests use the shortened range.
				this.Kriterien=Kriterien;
				aktuellerMonat=this.Kriterien.DatumBis.Month;
				aktuellesJahr=this.Kriterien.DatumBis.Year;
				prevMonatJahr= aktuellerMonat;
				prevMonatVorJahr= aktuellesJahr-1;
			}
			// Monate als JJJJMM (wie in der Artikelstatistik): der Zeitraum und sein Vorjahreszeitraum dürfen über einen Jahreswechsel gehen
			int vonMonat=Kriterien.DatumVon.Year*100+Kriterien.DatumVon.Month;
			int bisMonat=Kriterien.DatumBis.Year*100+Kriterien.DatumBis.Month;
			KundenStatistikSQLCommand sql=new KundenStatistikSQLCommand(fd.Database.ServerConnection,fd.Tabellennamen,Kriterien);
			IDataReader reader = sql.ExecuteReader();
			StatistikreportData dta=new StatistikreportData();
			while (reader.Read())
			{
				// This row's month in the same year*100+month form, used for every bucket test
				// below.
				int zeileMonat=Convert.ToInt32(reader["Jahr"])*100+Convert.ToInt32(reader["Monat"]);
				// alle Auftragsrabatt-Zeilen einlesen
				if(!Rabatte.ContainsKey((Convert.ToInt32(reader["Rechnungsnummer"]))))
				{
					auftragsRabatt NeuerAuftragsRabatt=new auftragsRabatt();
					NeuerAuftragsRabatt.Rechnungsnummer=Convert.ToInt32(reader["Rechnungsnummer"]);
					// With invoice compression the discount stays per invoice; otherwise it is
					// later summed per customer.
					if (Kriterien.RechnungVerdichten)
					{
						NeuerAuftragsRabatt.SortNummer=NeuerAuftragsRabatt.Rechnungsnummer;
					}
					else
					{
						NeuerAuftragsRabatt.SortNummer=Convert.ToInt32(reader["Kundennummer"]);
					}
					// A negative Auftragsrabatt is read as a percentage of Auftragswert, and a
					// positive one as an absolute amount. Both end up as a deduction: -5 with
					// Auftragswert 200 gives -10, and 10 gives -10.
					double rabattWert=Convert.ToDouble(reader["Auftragsrabatt"]);
					if (rabattWert<0)
						rabattWert=Convert.ToDouble(reader["Auftragswert"])*rabattWert/100;
					else
						rabattWert=-rabattWert;
					if (Convert.ToInt32(reader["Auftragsart"])>10)
					{
						rabattWert*=-1;
					}
					// The four buckets are not exclusive: a row in the end month is counted in
					// Monat and in Jahr, and a prior-year row can fall into both VorJahr and
					// VorJahrMonat.
					if(Convert.ToInt32(reader["Jahr"])==prevMonatVorJahr)
					{
						// Vorjahr
						NeuerAuftragsRabatt.VorJahr=rabattWert;
					}
					// The single & evaluates both comparisons but gives the same result as &&.
					if(zeileMonat >= vonMonat-100 & zeileMonat <= bisMonat-100)
					{
						NeuerAuftragsRabatt.VorJahrMonat=rabattWert;
					}
					if(zeileMonat >= vonMonat & zeileMonat <= bisMonat)
					{
						// laufendes Jahr
						NeuerAuftragsRabatt.Jahr=rabattWert;
					}
					if(zeileMonat==bisMonat)
					{
						NeuerAuftragsRabatt.Monat=rabattWert;
					}
					Rabatte.Add(NeuerAuftragsRabatt.Rechnungsnummer,NeuerAuftragsRabatt);
				}
								
				// Kundenzeile vorhanden?
				if(Kriterien.WarengruppeVerdichten)
				{
					// auf Warengruppen verdichten
					if(prevKndNr!=Convert.ToInt32(reader["Kundennummer"]) | prevWgr !=Convert.ToInt32(reader["Warengruppenummer"]))
					{
						DataAdd(dta);
						dta=new StatistikreportData();
						dta.Kundennummer=Convert.ToInt32(reader["Kundennummer"]);
						dta.Name=(Convert.ToString(reader["Vorname"])+" "+Convert.ToString(reader["Zuname"]));
						dta.Vertreternummer=Convert.ToInt32(reader["Vertreter1"]);
						dta.Vertretername=(Convert.ToString(reader["Vertreter1Vorname"])+" "+Convert.ToString(reader["Vertreter1Zuname"]));
						dta.Warengruppenummer= Convert.ToInt32(reader["Warengruppenummer"]);
						dta.Warengruppebezeichnung= Convert.ToString(reader["Warengruppebezeichnung"]);
						dta.Branchenummer=Convert.ToInt32(reader["Branchennummer"]);
						dta.Branchebezeichnung=Convert.ToString(reader["Branchenbezeichnung"]);	
						dta.Kundengruppenummer=Convert.ToInt32(reader["Kundengruppenummer"]);
						dta.Kundengruppebezeichnung=Convert.ToString(reader["Kundengruppebezeichnung"]);
						dta.Verkaufsgebietnummer=Convert.ToInt32(reader["Verkaufsgebietnummer"]);
						dta.Verkaufsgebietbezeichnung=Convert.ToString(reader["Verkaufsgebietbezeichnung"]);
					}
				}
				else if(Kriterien.ArtikelnummerVerdichten)
				{
					// auf Artikelnummer verdichten
					if(prevKndNr!=Convert.ToInt32(reader["Kundennummer"]) | prevWgr !=Convert.ToInt32(reader["Artikelnummer"]))
					{
						DataAdd(dta);
						dta=new StatistikreportData();
						dta.Kundennummer=Convert.ToInt32(reader["Kundennummer"]);
						dta.Name=(Convert.ToString(reader["Vorname"])+" "+Convert.ToString(reader["Zuname"]));
						dta.Vertreternummer=Convert.ToInt32(reader["Vertreter1"]);
						dta.Vertretername=(Convert.ToString(reader["Vertreter1Vorname"])+" "+Convert.ToString(reader["Vertreter1Zuname"]));
						dta.Warengruppenummer= Convert.ToInt32(reader["Artikelnummer"]);
						dta.Warengruppebezeichnung= Convert.ToString(reader["Artikelbezeichnung"]);
						dta.Branchenummer=Convert.ToInt32(reader["Branchennummer"]);
						dta.Branchebezeichnung=Convert.ToString(reader["Branchenbezeichnung"]);	
						dta.Kundengruppenummer=Convert.ToInt32(reader["Kundengruppenummer"]);
						dta.Kundengruppebezeichnung=Convert.ToString(reader["Kundengruppebezeichnung"]);
						dta.Verkaufsgebietnummer=Convert.ToInt32(reader["Verkaufsgebietnummer"]);
						dta.Verkaufsgebietbezeichnung=Convert.ToString(reader["Verkaufsgebietbezeichnung"]);
					}
				}
				else if (Kriterien.RechnungVerdichten)
				{
					// One record per invoice change; the invoice number and the short invoice date
					// take the places of group number and description.
					if(prevRechNr!=Convert.ToInt32(reader["Rechnungsnummer"]))
					{
						DataAdd(dta);
						dta=new StatistikreportData();
						dta.Kundennummer=Convert.ToInt32(reader["Kundennummer"]);
						dta.Name=(Convert.ToString(reader["Vorname"])+" "+Convert.ToString(reader["Zuname"]));
						dta.Vertreternummer=Convert.ToInt32(reader["Vertreter1"]);
						dta.Vertretername=(Convert.ToString(reader["Vertreter1Vorname"])+" "+Convert.ToString(reader["Vertreter1Zuname"]));
						dta.Warengruppenummer= Convert.ToInt32(reader["Rechnungsnummer"]);
						DateTime d=Convert.ToDateTime(reader["Rechnungsdatum"]);
						dta.Warengruppebezeichnung= d.ToShortDateString();
						dta.Branchenummer=Convert.ToInt32(reader["Branchennummer"]);
						dta.Branchebezeichnung=Convert.ToString(reader["Branchenbezeichnung"]);	
						dta.Kundengruppenummer=Convert.ToInt32(reader["Kundengruppenummer"]);
						dta.Kundengruppebezeichnung=Convert.ToString(reader["Kundengruppebezeichnung"]);
						dta.Verkaufsgebietnummer=Convert.ToInt32(reader["Verkaufsgebietnummer"]);
						dta.Verkaufsgebietbezeichnung=Convert.ToString(reader["Verkaufsgebietbezeichnung"]);
					}
				}
				else
				{
					// Without any compression flag, one record per change of customer number; the
					// group fields keep the values of that customer's first row.
					if(prevKndNr!=Convert.ToInt32(reader["Kundennummer"]))
					{
						DataAdd(dta);
						dta=new StatistikreportData();
						dta.Kundennummer=Convert.ToInt32(reader["Kundennummer"]);
						dta.Name=(Convert.ToString(reader["Vorname"])+" "+Convert.ToString(reader["Zuname"]));
						dta.Vertreternummer=Convert.ToInt32(reader["Vertreter1"]);
						dta.Vertretername=(Convert.ToString(reader["Vertreter1Vorname"])+" "+Convert.ToString(reader["Vertreter1Zuname"]));
						dta.Warengruppenummer= Convert.ToInt32(reader["Warengruppenummer"]);
						dta.Warengruppebezeichnung= Convert.ToString(reader["Warengruppebezeichnung"]);
						dta.Branchenummer=Convert.ToInt32(reader["Branchennummer"]);
						dta.Branchebezeichnung=Convert.ToString(reader["Branchenbezeichnung"]);	
						dta.Kundengruppenummer=Convert.ToInt32(reader["Kundengruppenummer"]);
						dta.Kundengruppebezeichnung=Convert.ToString(reader["Kundengruppebezeichnung"]);
						dta.Verkaufsgebietnummer=Convert.ToInt32(reader["Verkaufsgebietnummer"]);
						dta.Verkaufsgebietbezeichnung=Convert.ToString(reader["Verkaufsgebietbezeichnung"]);
					}
				}
				// A settlement quantity of 0 is replaced by 1 so the divisions below stay finite.
				double menge=Convert.ToDouble(reader["Liefermenge"]);
				double vmenge= Convert.ToDouble(reader["Verrechnungsmenge"]);
				if (vmenge==0) vmenge=1;
				double wert=Auftrag.Position.Positionswert(
					Convert.ToDouble(reader["Preis"]),menge,vmenge,
					Convert.ToDouble(reader["Konditionenrabatt"]),
					Convert.ToDouble(reader["Sonderrabatt"]),
					Convert.ToDouble(reader["Biersteuer"]));
				// Purchase value of the position; a NaN result counts as 0 so it cannot spread NaN
				// into the markup sums.
				double wert_ek = (menge * Convert.ToDouble(reader["Einstandspreis"]))/vmenge;
				if (Double.IsNaN(wert_ek)) wert_ek=0;				
				if (Convert.ToInt32(reader["Auftragsart"])>10)
				{
					wert*=-1;
					wert_ek*=-1;
				}
				// The same bucket rules as for the discounts; the markup (value minus purchase
				// value) is only collected for the current range.
				if(Convert.ToInt32(reader["Jahr"])==prevMonatVorJahr)
				{
					dta.Vorjahresumsatz+=wert;
				}
				if(zeileMonat >= vonMonat-100 & zeileMonat <= bisMonat-100)
				{
					dta.Vorjahresvergleich+=wert;
				}
				if(zeileMonat >= vonMonat & zeileMonat <= bisMonat)
				{
					dta.laufendesJahr+=wert;
					dta.laufendesJahrRohaufschlag+=wert-wert_ek;
				}
				if(zeileMonat==bisMonat)
				{
					dta.laufenderMonat+=wert;
				}
				// prevWgr is taken from the record, so it holds the group, article or invoice
				// number of the current record, depending on the branch.
				prevKndNr = Convert.ToInt32(reader["Kundennummer"]);
				prevWgr = dta.Warengruppenummer;
				prevRechNr= Convert.ToInt32(reader["Rechnungsnummer"]);
				prevRechDat=Convert.ToDateTime(reader["Rechnungsdatum"]);
			}
			reader.Close();
			// The reader loop only flushes a record when a new one starts, so the last record is
			// added here. If there were no rows at all, the empty initial record is passed and
			// dropped by DataAdd.
			DataAdd(dta);
						
			// Auftragsrabatte auf DataCollection addieren, Rabatte kumulieren im Falle der Verarbeitung mehrerer Kunden
			foreach (auftragsRabatt NeuerAuftragsRabatt in Rabatte.Values)
			{
				auftragsRabatt atsRab = NeuerAuftragsRabatt;
				if(atsRab.VorJahr!=0 || atsRab.VorJahrMonat!=0 || atsRab.Jahr!=0 || atsRab.Monat!=0)
				{
					// kumulieren
					if (!RabatteZ.ContainsKey(atsRab.SortNummer))
					{
						RabatteZ.Add(atsRab.SortNummer,atsRab);
					}
					else
					{
						RabatteZ[atsRab.SortNummer].VorJahr+=atsRab.VorJahr;
						RabatteZ[atsRab.SortNummer].VorJahrMonat+=atsRab.VorJahrMonat;
						RabatteZ[atsRab.SortNummer].Jahr+=atsRab.Jahr;
						RabatteZ[atsRab.SortNummer].Monat+=atsRab.Monat;
					}
				}
			}

			// auf DataCollection setzen
			if(Kriterien.ArtikelnummerVerdichten || Kriterien.WarengruppeVerdichten)
			{
				// dazugehöriger Kunde muss gesucht werden
				int index=0;
				int prev_kundenvar=0;
				if (tmpData.Count>0)
				{
					prev_kundenvar=((StatistikreportData)tmpData[index]).Kundennummer;
					// The loop advances index first, then checks whether it hit the end or a
					// different customer. When that happens, index-1 is the last record of the run
					// that just ended, and prev_kundenvar still holds that run's customer.
					while(index <= tmpData.Count-1)
					{
						index++;
						if(index == tmpData.Count || prev_kundenvar != ((StatistikreportData)tmpData[index]).Kundennummer)
						{
							if(RabatteZ.ContainsKey(prev_kundenvar))
							{
								dta = (StatistikreportData)tmpData[index-1];
								StatistikreportData neuerRabatt =new StatistikreportData();
								neuerRabatt.Kundennummer=dta.Kundennummer;
								neuerRabatt.Name=dta.Name;
								neuerRabatt.Vertreternummer=dta.Vertreternummer;
								neuerRabatt.Vertretername=dta.Vertretername;
								// The discount row gets group number 999999 and the label
								// "Auftragsrabatt"; its other customer fields are copied from the
								// run's last record.
								neuerRabatt.Warengruppenummer= 999999;
								neuerRabatt.Warengruppebezeichnung= "Auftragsrabatt";
								neuerRabatt.Branchenummer=dta.Branchenummer;
								neuerRabatt.Branchebezeichnung=dta.Branchebezeichnung;	
								neuerRabatt.Kundengruppenummer=dta.Kundengruppenummer;
								neuerRabatt.Kundengruppebezeichnung=dta.Kundengruppebezeichnung;
								neuerRabatt.Verkaufsgebietnummer=dta.Verkaufsgebietnummer;
								neuerRabatt.Verkaufsgebietbezeichnung=dta.Verkaufsgebietbezeichnung;
								neuerRabatt.Vorjahresumsatz=RabatteZ[prev_kundenvar].VorJahr;
								neuerRabatt.Vorjahresvergleich=RabatteZ[prev_kundenvar].VorJahrMonat;
								neuerRabatt.laufendesJahr=RabatteZ[prev_kundenvar].Jahr;
								// Discounts carry no purchase value, so this row adds nothing to
								// the markup.
								neuerRabatt.laufendesJahrRohaufschlag=0;
								neuerRabatt.laufenderMonat=RabatteZ[prev_kundenvar].Monat;
								// Inserting at index shifts the next run one place down; the extra
								// index++ moves back to that run's first record. At the end it
								// leaves index equal to the new Count, which ends the loop.
								DataInsert(index,neuerRabatt);
								index++;
							}
							// Starts the next run with its customer number unless the end was
							// reached.
							if(index < tmpData.Count)
							{
								prev_kundenvar=((StatistikreportData)tmpData[index]).Kundennummer;
							}
						}
					}
				}
			}
			else if (Kriterien.RechnungVerdichten)
			{
				// Rabatte auf den entsprechenden Eintrag in tmpData schreiben (Warengruppe=Rechnungsnummer)
				int index=0;
				int prev_kundenvar=0;
				if (tmpData.Count>0)
				{
					prev_kundenvar=((StatistikreportData)tmpData[index]).Warengruppenummer;
					while(index <= tmpData.Count-1)
					{
						index++;
						if(index == tmpData.Count || prev_kundenvar != ((StatistikreportData)tmpData[index]).Warengruppenummer)
						{
							// prev_kundenvar enthält Rechnungsnummer, Rabatt suchen 
 							if (RabatteZ.ContainsKey(prev_kundenvar))
							{
								dta=(StatistikreportData)tmpData[index-1];
								// These records already went through DataAdd, so for the
								// "Wert/Umsatz" sort the discount must also be added to kndUmsatz
								// here by hand.
								dta.Vorjahresumsatz+=RabatteZ[prev_kundenvar].VorJahr;
								dta.Vorjahresvergleich+=RabatteZ[prev_kundenvar].VorJahrMonat;
								dta.laufendesJahr+=RabatteZ[prev_kundenvar].Jahr;
								dta.laufenderMonat+=RabatteZ[prev_kundenvar].Monat;
								if(Kriterien.Sortierkriterium=="Wert/Umsatz")
								{
									if(kndUmsatz.ContainsKey(dta.Kundennummer))
									{
										kndUmsatz[dta.Kundennummer]=(double)kndUmsatz[dta.Kundennummer]+RabatteZ[prev_kundenvar].Jahr;
									}
									else
									{
										kndUmsatz.Add(dta.Kundennummer,RabatteZ[prev_kundenvar].Jahr);
									}
								}
							}
							if(index < tmpData.Count)
							{
								prev_kundenvar=((StatistikreportData)tmpData[index]).Warengruppenummer;
							}
						}
					}
				}
			}
			else
			{
				// auf den entsprechenden Eintrag in tmpData schreiben (Kundennummer)
				int index=0;
				int prev_kundenvar=0;
				if (tmpData.Count>0)
				{
					prev_kundenvar=((StatistikreportData)tmpData[index]).Kundennummer;
					while(index <= tmpData.Count-1)
					{
						
						index++;
						if(index == tmpData.Count || prev_kundenvar != ((StatistikreportData)tmpData[index]).Kundennummer)
						{
							if(RabatteZ.ContainsKey(prev_kundenvar))
							{
								dta=(StatistikreportData)tmpData[index-1];
								dta.Vorjahresumsatz+=RabatteZ[prev_kundenvar].VorJahr;
								dta.Vorjahresvergleich+=RabatteZ[prev_kundenvar].VorJahrMonat;
								dta.laufendesJahr+=RabatteZ[prev_kundenvar].Jahr;
								dta.laufenderMonat+=RabatteZ[prev_kundenvar].Monat;
								if(Kriterien.Sortierkriterium=="Wert/Umsatz")
								{
									if(kndUmsatz.ContainsKey(dta.Kundennummer))
									{
										kndUmsatz[dta.Kundennummer]=(double)kndUmsatz[dta.Kundennummer]+RabatteZ[prev_kundenvar].Jahr;
									}
									else
									{
										kndUmsatz.Add(dta.Kundennummer,RabatteZ[prev_kundenvar].Jahr);
									}
								}
							}
							if(index < tmpData.Count)
							{
								prev_kundenvar=((StatistikreportData)tmpData[index]).Kundennummer;
							}
						}
					}
				}
			}




			// Data-Collection neu sortieren
			NeuSortieren();

			// Zusammenstellung der Überschrift, der Listenbeschreibung und der Spalten
			ÜberschriftSortierkriterium=", auf Rechnungen verdichtet";
			if(Kriterien.KundennummerVerdichten) ÜberschriftSortierkriterium=", auf Kundennummer verdichtet";
			if(Kriterien.WarengruppeVerdichten) ÜberschriftSortierkriterium=", auf Warengruppen verdichtet ";
			if(Kriterien.ArtikelnummerVerdichten) ÜberschriftSortierkriterium=", auf Artikelnummer verdichtet ";
			// The title carries the creation day of the report, not the evaluated range; the range
			// is part of Listenbeschreibung.
			Überschrift="Kunden - Statistik vom "+DateTime.Today.ToShortDateString();
			ListenbeschreibungText="";
			Listenbeschreibung="Zeitraum vom: "+Kriterien.DatumVon.ToShortDateString()+" - "+Kriterien.DatumBis.ToShortDateString()+
				"\nSortiert nach: "+Kriterien.Sortierkriterium+ÜberschriftSortierkriterium;
			if (Kriterien.WarenEmpfaenger)
			{
				Listenbeschreibung+=@", nach Warenempfänger";
			}
			else
			{
				Listenbeschreibung+=@", nach Rechnungsempfänger";
			}
			// Spaltenzahl must be fixed before InitSpalten, which sizes and fills the column array
			// from it.
			if(this.Kriterien.Rohaufschlag)
			{
				Spaltenzahl=10;
			}
			else
			{
				Spaltenzahl=8;
			}
			Spalten=InitSpalten();
		}
		/// <summary>
		/// Keeps a record only if its customer number is not 0; the SQL delivers 0 for a missing
		/// customer. For the "Wert/Umsatz" sort it also adds the record's current-range value to
		/// that customer's kndUmsatz total.
		/// </summary>
		private void DataAdd(StatistikreportData dta)
		{
			if(dta.Kundennummer!=0)  // wird isnull(Kundennummer,0) vom SQL-Befehl übergeben
			{
				// falls nach Umsatz sortiert wird
				if(Kriterien.Sortierkriterium=="Wert/Umsatz")
				{
					if(kndUmsatz.ContainsKey(dta.Kundennummer))
					{
						kndUmsatz[dta.Kundennummer]=(double)kndUmsatz[dta.Kundennummer]+dta.laufendesJahr;
					}
					else
					{
						kndUmsatz.Add(dta.Kundennummer,dta.laufendesJahr);
					}
				}
				tmpData.Add(dta);
			}
		}

		/// <summary>
		/// Same filter and kndUmsatz update as DataAdd, but the record is placed at the given
		/// position in tmpData.
		/// </summary>
		private void DataInsert(int index, StatistikreportData dta)
		{
			if(dta.Kundennummer!=0)  // wird isnull(Kundennummer,0) vom SQL-Befehl übergeben
			{
				// falls nach Umsatz sortiert wird
				if(Kriterien.Sortierkriterium=="Wert/Umsatz")
				{
					if(kndUmsatz.ContainsKey(dta.Kundennummer))
					{
						kndUmsatz[dta.Kundennummer]=(double)kndUmsatz[dta.Kundennummer]+dta.laufendesJahr;
					}
					else
					{
						kndUmsatz.Add(dta.Kundennummer,dta.laufendesJahr);
					}
				}
				tmpData.Insert(index,dta);
			}
		}

		/// <summary>
		/// Copies every record from tmpData into data under a fixed-width string key, so the
		/// SortedList orders the records by sort group, then customer, then group number.
		/// SortedList.Add throws ArgumentException on a duplicate key, so each key must be unique.
		/// </summary>
		public void NeuSortieren()
		{
			StatistikreportData dta;
			string key;

			if(Kriterien.Sortierkriterium=="Wert/Umsatz")
			{
				foreach(StatistikreportData dta_var in tmpData)
				{
					dta=dta_var;
					key ="";
					// nach Umsatz
					double key_var =(9999999999999.99-Math.Round((double)kndUmsatz[dta.Kundennummer],2));
					key=key_var.ToString("000000000000000000.00");
					// With customer compression the key holds only the customer number, so at most
					// one record per customer can be added without an exception.
					if(Kriterien.KundennummerVerdichten)
					{
						key+=dta.Kundennummer.ToString("00000000000000000000");
					}
					else
					{
						key+=dta.Kundennummer.ToString("00000000000000000000")+dta.Warengruppenummer.ToString("00000000000000000000");
					}
					data.Add(key,dta);
				}
			}
			else
			{
				foreach(StatistikreportData dta_var in tmpData)
				{
					dta=dta_var;
					key="";
					// nach Vertreter, Branche, Kundengruppe oder Verkaufsgebiet
					if(Kriterien.Sortierkriterium=="Vertreter")
				    {
						key=dta.Vertreternummer.ToString("00000000000000000000");
					}
					else if(Kriterien.Sortierkriterium=="Branche")
					{
						key=dta.Branchenummer.ToString("00000000000000000000");
					}
					else if(Kriterien.Sortierkriterium=="Kundengruppe")
					{
						key=dta.Kundengruppenummer.ToString("00000000000000000000");
					}
					else if(Kriterien.Sortierkriterium=="Verkaufsgebiet")
					{
						key=dta.Verkaufsgebietnummer.ToString("00000000000000000000");
					}
					if(Kriterien.KundennummerVerdichten)
					{
						key+=dta.Kundennummer.ToString("00000000000000000000");
					}
					else
					{
						key+=dta.Kundennummer.ToString("00000000000000000000")+dta.Warengruppenummer.ToString("00000000000000000000");
					}
					data.Add(key,dta);
				}
			}
		}

		/// <summary>
		/// Draws one page and returns true while more pages follow. iIndex and the prev* fields
		/// carry the position from one call to the next, and a record is only consumed after it has
		/// been summed.
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			float CurrY=Margins.Top;
			// Page 1 restarts at the first record and seeds the break values from it, so the first
			// record does not trigger a customer or group footer.
			if(Pagenumber == 1)
			{
				iIndex=0;
				if(iIndex < data.Count)
				{
					prevKunden=((StatistikreportData)data.GetByIndex(iIndex)).Kundennummer;
					prevKundenname=((StatistikreportData)data.GetByIndex(iIndex)).Name;
					if(Kriterien.Sortierkriterium == "Vertreter")
					{
						prevbreakGroup1=((StatistikreportData)data.GetByIndex(iIndex)).Vertreternummer;
						prevbreakGroup1Bez=((StatistikreportData)data.GetByIndex(iIndex)).Vertretername;
					}
					else if(Kriterien.Sortierkriterium == "Branche")
					{
						prevbreakGroup1=((StatistikreportData)data.GetByIndex(iIndex)).Branchenummer;
						prevbreakGroup1Bez=((StatistikreportData)data.GetByIndex(iIndex)).Branchebezeichnung;
					}
					else if(Kriterien.Sortierkriterium == "Kundengruppe")
					{
						prevbreakGroup1=((StatistikreportData)data.GetByIndex(iIndex)).Kundengruppenummer;
						prevbreakGroup1Bez=((StatistikreportData)data.GetByIndex(iIndex)).Kundengruppebezeichnung;
					}
					else if(Kriterien.Sortierkriterium == "Verkaufsgebiet")
					{
						prevbreakGroup1=((StatistikreportData)data.GetByIndex(iIndex)).Verkaufsgebietnummer;
						prevbreakGroup1Bez=((StatistikreportData)data.GetByIndex(iIndex)).Verkaufsgebietbezeichnung;
					}

				}
				CurrY=DrawReportHeader(CurrY);
			}

			// Kopfblatt drucken, wenn gewünscht
			if(Pagenumber == 1)
			{
				// With a cover sheet, page 1 holds only the report header and the criteria. The
				// listing then begins on page 2, still at record 0.
				if(Kriterien.KopfblattDrucken)
				{
					CurrY=DrawKopfblatt(CurrY);
					return true;
				}
			}

			// Seitenkopf anlegen
			CurrY=DrawPageHeader(CurrY,true,MLReport.SmallFontBold);
				
			// Artikel zeichnen	
			while(iIndex < data.Count)
			{
				// Seitenende?
				if(CurrY + TextHeight(MLReport.StandardFont) > Margins.Bottom)
				{
					CurrY=DrawHorizontalLine(CurrY);
					return true;
				}

				// jede Kundennummer muss gesondert betrachtet werden
				if(prevKunden!=((StatistikreportData)data.GetByIndex(iIndex)).Kundennummer)
				{
					CurrY = DrawGroupFooter(CurrY);
					CurrY += 2;
					GruppeMonat = 0;
					GruppeJahr = 0;
					GruppeJahrRohaufschlag = 0;
					GruppeVorjahrmonat = 0;
					GruppeVorjahr = 0;
				}

				// Auswertungen nach Vertreter, Branche etc. benötigen zusätzlichen Check
				int prevbreak=0;
				if(Kriterien.Sortierkriterium == "Vertreter")
				prevbreak=((StatistikreportData)data.GetByIndex(iIndex)).Vertreternummer;
				else if(Kriterien.Sortierkriterium == "Branche")
					prevbreak=((StatistikreportData)data.GetByIndex(iIndex)).Branchenummer;
				else if(Kriterien.Sortierkriterium == "Kundengruppe")
					prevbreak=((StatistikreportData)data.GetByIndex(iIndex)).Kundengruppenummer;
				else if(Kriterien.Sortierkriterium == "Verkaufsgebiet")
					prevbreak=((StatistikreportData)data.GetByIndex(iIndex)).Verkaufsgebietnummer;
						
				// The outer group break is checked only for group sorts. Its footer follows the
				// customer footer, and prevbreakGroup1 is advanced only after the footer has been
				// drawn with the old label.
				if(Kriterien.Sortierkriterium != "Kunde" && Kriterien.Sortierkriterium != "Wert/Umsatz")
				{
					if(prevbreakGroup1 != prevbreak)
					{
						CurrY = DrawGroup1Footer(CurrY);
						CurrY += 2;
						Gruppe1Monat = 0;
						Gruppe1Jahr = 0;
						Gruppe1JahrRohaufschlag = 0;
						Gruppe1Vorjahrmonat = 0;
						Gruppe1Vorjahr = 0;
						if(Kriterien.Sortierkriterium == "Vertreter")
						{
							prevbreakGroup1=((StatistikreportData)data.GetByIndex(iIndex)).Vertreternummer;
							prevbreakGroup1Bez=((StatistikreportData)data.GetByIndex(iIndex)).Vertretername;
						}
						else if(Kriterien.Sortierkriterium == "Branche")
						{
							prevbreakGroup1=((StatistikreportData)data.GetByIndex(iIndex)).Branchenummer;
							prevbreakGroup1Bez=((StatistikreportData)data.GetByIndex(iIndex)).Branchebezeichnung;
						}
						else if(Kriterien.Sortierkriterium == "Kundengruppe")
						{
							prevbreakGroup1=((StatistikreportData)data.GetByIndex(iIndex)).Kundengruppenummer;
							prevbreakGroup1Bez=((StatistikreportData)data.GetByIndex(iIndex)).Kundengruppebezeichnung;
						}
						else if(Kriterien.Sortierkriterium == "Verkaufsgebiet")
						{
							prevbreakGroup1=((StatistikreportData)data.GetByIndex(iIndex)).Verkaufsgebietnummer;
							prevbreakGroup1Bez=((StatistikreportData)data.GetByIndex(iIndex)).Verkaufsgebietbezeichnung;
						}

						// Seitenumbruch
						if (Kriterien.Sortierkriterium == "Vertreter")
						{
							prevKunden=((StatistikreportData)data.GetByIndex(iIndex)).Kundennummer;
							prevKundenname=((StatistikreportData)data.GetByIndex(iIndex)).Name;
							return true;
						}
					}
				}

				StatistikreportData dta = (StatistikreportData)data.GetByIndex(iIndex);
				prevKunden=dta.Kundennummer;
				prevKundenname=dta.Name;
				
				if(Kriterien.Sortierkriterium == "Vertreter")
				{
					prevbreakGroup1=dta.Vertreternummer;
					prevbreakGroup1Bez=dta.Vertretername;
				}
				else if(Kriterien.Sortierkriterium == "Branche")
				{
					prevbreakGroup1=dta.Branchenummer;
					prevbreakGroup1Bez=dta.Branchebezeichnung;
				}
				else if(Kriterien.Sortierkriterium == "Kundengruppe")
				{
					prevbreakGroup1=dta.Kundengruppenummer;
					prevbreakGroup1Bez=dta.Kundengruppebezeichnung;
				}
				else if(Kriterien.Sortierkriterium == "Verkaufsgebiet")
				{
					prevbreakGroup1=dta.Verkaufsgebietnummer;
					prevbreakGroup1Bez=dta.Verkaufsgebietbezeichnung;
				}
	
				// Columns 0–5 are customer, name, group/article/invoice number, description,
				// end-month value and range value. With markup, 6 and 7 are markup and markup
				// percent; the prior-year comparison and the whole prior year follow in the last
				// two columns.
				object [] zeile=new object [Spaltenzahl];
				zeile[0]=dta.Kundennummer;
				zeile[1]=dta.Name.Trim();
				zeile[2]=dta.Warengruppenummer;
				zeile[3]=dta.Warengruppebezeichnung;
				zeile[4]=dta.laufenderMonat.ToString("#,##0.00");
				zeile[5]=dta.laufendesJahr.ToString("#,##0.00");
				if(Kriterien.Rohaufschlag)
				{
					// Rohaufschlag und r-Wert in Prozent drucken
					zeile[6]=dta.laufendesJahrRohaufschlag.ToString("#,##0.00");
					// Value minus markup is the purchase value, so the percentage relates markup
					// to cost: value 150 with markup 50 gives cost 100 and 50.00.
					double temp=(dta.laufendesJahr- dta.laufendesJahrRohaufschlag);

					// When the cost rounds to 0.00, "0.00" is printed instead of dividing by zero.
					if(Math.Round(temp,2)==0.00)
					{
						zeile[7] = "0.00";
					}
					else
					{
						// Keine NaN
						zeile[7]=(dta.laufendesJahrRohaufschlag*100/temp).ToString("#,##0.00");
					}
					zeile[8]=dta.Vorjahresvergleich.ToString("#,##0.00");
					zeile[9]=dta.Vorjahresumsatz.ToString("#,##0.00");
				}
				else
				{
					zeile[6]=dta.Vorjahresvergleich.ToString("#,##0.00");
					zeile[7]=dta.Vorjahresumsatz.ToString("#,##0.00");
				}

				// Werte für Gruppe aufsummieren
				GruppeMonat+=dta.laufenderMonat;
				GruppeJahr+=dta.laufendesJahr;
				GruppeJahrRohaufschlag+= dta.laufendesJahrRohaufschlag;
				GruppeVorjahrmonat+=dta.Vorjahresvergleich;
				GruppeVorjahr+=dta.Vorjahresumsatz;

				// Werte für Gruppe1 aufsummieren
				Gruppe1Monat+=dta.laufenderMonat;
				Gruppe1Jahr+=dta.laufendesJahr;
				Gruppe1JahrRohaufschlag+= dta.laufendesJahrRohaufschlag;
				Gruppe1Vorjahrmonat+=dta.Vorjahresvergleich;
				Gruppe1Vorjahr+=dta.Vorjahresumsatz;

				// Gesamtsumme aufsummieren
				GesamtMonat+=dta.laufenderMonat;
				GesamtJahr+=dta.laufendesJahr;
				GesamtJahrRohaufschlag+= dta.laufendesJahrRohaufschlag;
				GesamtVorjahrmonat+=dta.Vorjahresvergleich;
				GesamtVorjahr+=dta.Vorjahresumsatz;

				// With customer compression no detail lines are drawn, and the customer footers
				// alone form the list.
				if(!Kriterien.KundennummerVerdichten)
				{
					CurrY=DrawItemsLine(zeile,MLReport.SmallFont,CurrY);	
				}
				
				iIndex++;
			}
			// After the last record, the final customer and the final outer group still need their
			// footers; with no data only the grand total of zeros is printed.
			if(data.Count > 0)
			{
				CurrY = DrawGroupFooter(CurrY);

				// Auswertungen nach Vertreter, Branche etc. benötigen zusätzlichen Check
				if(Kriterien.Sortierkriterium != "Kunde" && Kriterien.Sortierkriterium != "Wert/Umsatz")
				{
					CurrY = DrawGroup1Footer(CurrY);
					CurrY += 2;
					Gruppe1Monat = 0;
					Gruppe1Jahr = 0;
					Gruppe1JahrRohaufschlag = 0;
					Gruppe1Vorjahrmonat = 0;
					Gruppe1Vorjahr = 0;
				}
				
			}
			CurrY+=5;
			CurrY=DrawHorizontalLine(CurrY);

			// Report-Summenzeile drucken
			DrawReportFooter(CurrY);

			CurrY = Margins.Bottom - TextHeight(MLReport.StandardFont);

			// Customer and grand totals are cleared so a later run starting again at page 1 does
			// not add onto this run's sums, since page 1 only resets iIndex.
			GruppeMonat = 0;
			GruppeJahr = 0;
			GruppeJahrRohaufschlag = 0;
			GruppeVorjahrmonat = 0;
			GruppeVorjahr = 0;

			GesamtMonat = 0;
			GesamtJahr = 0;
			GesamtJahrRohaufschlag = 0;
			GesamtVorjahrmonat = 0;
			GesamtVorjahr = 0;
			
			return false;
		}

		/// <summary>
		/// Prints the current customer's totals in the amount columns and writes the label "Summe
		/// Kunde" with number and name over the empty first columns.
		/// </summary>
		private float DrawGroupFooter(float CurrY)
		{
			string breakKunden= prevKundenname;
			// Names longer than 40 characters are cut to 40 and marked with "...".
			if(prevKundenname.Length > 40) breakKunden=prevKundenname.Substring(0,40)+"...";
			object [] zeile=new object [10];
			

			// In the detailed list a line separates the detail rows from the total. Only the
			// "Kunde" sort also draws a closing line; for the other sorts the next customer or
			// group footer follows without it.
			if(!Kriterien.KundennummerVerdichten)
			{
				zeile[0]="";
				zeile[1]="";
				zeile[2]="";
				zeile[3]="";
				zeile[4]=GruppeMonat.ToString("#,##0.00");
				zeile[5]=GruppeJahr.ToString("#,##0.00");
				if(Kriterien.Rohaufschlag)
				{
					// Rohaufschlag und r-Wert drucken
					zeile[6]=GruppeJahrRohaufschlag.ToString("#,##0.00");
					double temp=(GruppeJahr- GruppeJahrRohaufschlag);
					if(Math.Round(temp,2)==0.00)
					{
						zeile[7] = "0.00";
					}
					else
					{
						// Keine NaN
						zeile[7]=(GruppeJahrRohaufschlag*100/temp).ToString("#,##0.00");
					}
					zeile[8]=GruppeVorjahrmonat.ToString("#,##0.00");
					zeile[9]=GruppeVorjahr.ToString("#,##0.00");
				}
				else
				{
					zeile[6]=GruppeVorjahrmonat.ToString("#,##0.00");
					zeile[7]=GruppeVorjahr.ToString("#,##0.00");
				}
				CurrY = DrawHorizontalLine(CurrY);
				// The label is drawn at the Y where the amount row started, so both appear on the
				// same line.
				float ttmpY=CurrY;
				if(Kriterien.Sortierkriterium == "Kunde")
				{
					CurrY=DrawItemsLine(zeile,MLReport.SmallFont,CurrY);
					CurrY=DrawTextLine("Summe Kunde "+prevKunden+" "+breakKunden,MLReport.SmallFont,ttmpY,MLReport.sfLeft);
					CurrY = DrawHorizontalLine(CurrY);
				}
				else
				{
					CurrY=DrawItemsLine(zeile,MLReport.SmallFont,CurrY);
					CurrY=DrawTextLine("Summe Kunde "+prevKunden+" "+breakKunden,MLReport.SmallFont,ttmpY,MLReport.sfLeft);
				}

			}
			else
			{
				zeile[0]="";
				zeile[1]="";
				zeile[2]="";
				zeile[3]="";
				zeile[4]=GruppeMonat.ToString("#,##0.00");
				zeile[5]=GruppeJahr.ToString("#,##0.00");
				if(Kriterien.Rohaufschlag)
				{
					// Rohaufschlag und r-Wert drucken
					zeile[6]=GruppeJahrRohaufschlag.ToString("#,##0.00");
					double temp=(GruppeJahr- GruppeJahrRohaufschlag);

					if(Math.Round(temp,2)==0.00)
					{
						zeile[7] = "0.00";
					}
					else
					{
						// Keine NaN
						zeile[7]=(GruppeJahrRohaufschlag*100/temp).ToString("#,##0.00");
					}
					zeile[8]=GruppeVorjahrmonat.ToString("#,##0.00");
					zeile[9]=GruppeVorjahr.ToString("#,##0.00");
				}
				else
				{
					zeile[6]=GruppeVorjahrmonat.ToString("#,##0.00");
					zeile[7]=GruppeVorjahr.ToString("#,##0.00");
				}
				float ttmpY=CurrY;
				CurrY=DrawItemsLine(zeile,MLReport.SmallFont,CurrY);
				CurrY=DrawTextLine("Summe Kunde "+prevKunden+" "+breakKunden,MLReport.SmallFont,ttmpY,MLReport.sfLeft);
			}
			return CurrY;
		}

		/// <summary>
		/// Prints the totals of the outer sort group between two lines and labels them with the
		/// sort criterion, the group number and its description as stored in the prev* fields.
		/// </summary>
		private float DrawGroup1Footer(float CurrY)
		{
			object [] zeile=new object [10];
			zeile[0]="";
			zeile[1]="";
			zeile[2]="";
			zeile[3]="";
			zeile[4]=Gruppe1Monat.ToString("#,##0.00");
			zeile[5]=Gruppe1Jahr.ToString("#,##0.00");
			if(Kriterien.Rohaufschlag)
			{
				// Rohaufschlag und r-Wert drucken
				zeile[6]=Gruppe1JahrRohaufschlag.ToString("#,##0.00");
				double temp=(Gruppe1Jahr- Gruppe1JahrRohaufschlag);
				if(Math.Round(temp,2)==0.00)
				{
					zeile[7] = "0.00";
				}
				else
				{
					// Keine NaN
					zeile[7]=(Gruppe1JahrRohaufschlag*100/temp).ToString("#,##0.00");
				}
				zeile[8]=Gruppe1Vorjahrmonat.ToString("#,##0.00");
				zeile[9]=Gruppe1Vorjahr.ToString("#,##0.00");
			}
			else
			{
				zeile[6]=Gruppe1Vorjahrmonat.ToString("#,##0.00");
				zeile[7]=Gruppe1Vorjahr.ToString("#,##0.00");
			}
										
			CurrY = DrawHorizontalLine(CurrY);
			float ttmpY=CurrY;
			CurrY=DrawItemsLine(zeile,MLReport.SmallFont,CurrY);
			CurrY=DrawTextLine("Gesamtsumme "+Kriterien.Sortierkriterium+" "+prevbreakGroup1+" "+prevbreakGroup1Bez,MLReport.SmallFont,ttmpY,MLReport.sfLeft);
			CurrY = DrawHorizontalLine(CurrY);
			return CurrY;
		}

		/// <summary>
		/// Draws the grand total row between two lines using the report's column count. It returns
		/// false whatever was drawn.
		/// </summary>
		protected override bool DrawReportFooter(float CurrY)
		{
			object [] zeile=new object [Spaltenzahl];
			zeile[0]="";
			zeile[1]="";
			zeile[2]="";
			zeile[3]="";
			zeile[4]=GesamtMonat.ToString("#,##0.00");
			zeile[5]=GesamtJahr.ToString("#,##0.00");
			if(Kriterien.Rohaufschlag)
			{
				// Rohaufschlag und r-Wert drucken
				zeile[6]=GesamtJahrRohaufschlag.ToString("#,##0.00");
				double temp=(GesamtJahr- GesamtJahrRohaufschlag);
				if(Math.Round(temp,2)==0.00)
				{
					zeile[7] = "0.00";
				}
				else
				{
					// Kein NaN
					zeile[7]=(GesamtJahrRohaufschlag*100/temp).ToString("#,##0.00");
				}
				zeile[8]=GesamtVorjahrmonat.ToString("#,##0.00");
				zeile[9]=GesamtVorjahr.ToString("#,##0.00");
			}
			else
			{
				zeile[6]=GesamtVorjahrmonat.ToString("#,##0.00");
				zeile[7]=GesamtVorjahr.ToString("#,##0.00");
			}
			CurrY = DrawHorizontalLine(CurrY);
			float ttmpY=CurrY;
			CurrY=DrawItemsLine(zeile,MLReport.SmallFont,CurrY);
			CurrY=DrawTextLine("Gesamtsumme ",MLReport.SmallFont,ttmpY,MLReport.sfLeft);
			CurrY = DrawHorizontalLine(CurrY);
			return false;
		}

		/// <summary>
		/// Draws the cover sheet: page number, title, period description, company and a table of
		/// every filter and flag of the restrictions.
		/// </summary>
		private float DrawKopfblatt(float CurrY)
		{
			// Seitenzahl drucken
			string test="Seite "+PageNumber.ToString()+@"/"+PageCount;
			SizeF testsize=g.MeasureString(test,StandardFont);
			RectangleF b=new RectangleF(Margins.Left-DeviceMargins.leftMargin,CurrY-DeviceMargins.topMargin,Margins.Width,
				CurrY+testsize.Height);

			if(Draw && PageCount > 1)
				g.DrawString(test,StandardFont,StandardBrush,b,sfRight);

			// Überschrift drucken
			string uberschr;
			uberschr=ProgID+" "+Überschrift;
			uberschr=uberschr.Trim();
			CurrY=DrawTextLine(uberschr,ÜberschriftFont,CurrY);

			// Laufzeitbeschreibung drucken
			SizeF testSize=g.MeasureString(ListenbeschreibungText,StandardFont);
			SizeF firmaSize=g.MeasureString("Firma: ",StandardFont);
			float BreiteEinrückung=Math.Max(testSize.Width,firmaSize.Width)+ 0.5f;
			if(Listenbeschreibung!="")
			{
				DrawTextLine(ListenbeschreibungText,StandardFont,CurrY);
				// Listenbeschreibung contains a line break between period and sort text; each part
				// is drawn as its own indented line.
				string [] teilstring=Listenbeschreibung.Split("\n".ToCharArray());
				for(int i=0;i<teilstring.Length;i++)
					CurrY = DrawTextLine(teilstring[i],StandardFont,Margins.Left+BreiteEinrückung,CurrY);
			}
			CurrY+=4;
			DrawTextLine("Firma: ",StandardFont,CurrY);
			CurrY=DrawTextLine(Firmenbezeichnung,StandardFontBold,Margins.Left+BreiteEinrückung,CurrY);
			CurrY+=4;

			// neue Tabelle
			Spalte [] tableSalten=new Spalte[5];
			tableSalten[0]=new Spalte("",50,false,MLReport.sfLeft);
			tableSalten[1]=new Spalte("",2,false,MLReport.sfLeft);
			tableSalten[2]=new Spalte("",30,false,MLReport.sfRight);
			tableSalten[3]=new Spalte("",10,false,MLReport.sfLeft);
			tableSalten[4]=new Spalte("",30,false,MLReport.sfRight);
			object [] tableValues=new object [5];
			if(Kriterien.WarenEmpfaenger)
			{
				tableValues[0]="nach Warenempfänger";
				tableValues[1]="";
				tableValues[2]="";
				tableValues[3]="";
				tableValues[4]="";
				CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);
			}
			else
			{
				tableValues[0]="nach Rechnungsempfänger";
				tableValues[1]="";
				tableValues[2]="";
				tableValues[3]="";
				tableValues[4]="";
				CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);
			}


			tableValues[0]="Kundennummer von";
			tableValues[1]=":";
			tableValues[2]=Kriterien.KundeVon;
			tableValues[3]="bis";
			tableValues[4]=Kriterien.KundeBis;
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="Vertreter von";
			tableValues[1]=":";
			tableValues[2]=Kriterien.VertreterVon;
			tableValues[3]="bis";
			tableValues[4]=Kriterien.VertreterBis;
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="Branche von";
			tableValues[1]=":";
			tableValues[2]=Kriterien.BrancheVon;
			tableValues[3]="bis";
			tableValues[4]=Kriterien.BrancheBis;
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="Kundengruppe von";
			tableValues[1]=":";
			tableValues[2]=Kriterien.KundengruppeVon;
			tableValues[3]="bis";
			tableValues[4]=Kriterien.KundengruppeBis;
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="Verkaufsgebiet von";
			tableValues[1]=":";
			tableValues[2]=Kriterien.VerkaufsgebietVon;
			tableValues[3]="bis";
			tableValues[4]=Kriterien.VerkaufsgebietBis;
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="Rohaufschlag drucken";
			tableValues[1]=":";
			if(Kriterien.Rohaufschlag)
			{
				tableValues[2]="J";
			}
			else
			{
				tableValues[2]="N";
			}

			tableValues[3]="(J/N)";
			tableValues[4]="";
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="Zeitraum von";
			tableValues[1]=":";
			tableValues[2]=Kriterien.DatumVon.ToShortDateString();
			tableValues[3]="bis";
			tableValues[4]=Kriterien.DatumBis.ToShortDateString();
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="Sortierung";
			tableValues[1]=":";
			tableValues[2]=Kriterien.Sortierkriterium;
			tableValues[3]="";
			tableValues[4]="";
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="Kopfblatt drucken";
			tableValues[1]=":";
			if(Kriterien.KopfblattDrucken)
			{
				tableValues[2]="J";
			}
			else
			{
				tableValues[2]="N";
			}
			tableValues[3]="(J/N)";
			tableValues[4]="";
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);
			tableValues[0]="auf Kundennummer verdichten";
			tableValues[1]=":";
			if(Kriterien.KundennummerVerdichten)
			{
				tableValues[2]="J";
			}
			else
			{
				tableValues[2]="N";
			}
			tableValues[3]="(J/N)";
			tableValues[4]="";
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="auf Warengruppe verdichten";
			tableValues[1]=":";
			if(Kriterien.WarengruppeVerdichten)
			{
				tableValues[2]="J";
			}
			else
			{
				tableValues[2]="N";
			}
			tableValues[3]="(J/N)";
			tableValues[4]="";
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			tableValues[0]="auf Artikelnummer verdichten";
			tableValues[1]=":";
			if(Kriterien.ArtikelnummerVerdichten)
			{
				tableValues[2]="J";
			}
			else
			{
				tableValues[2]="N";
			}
			tableValues[3]="(J/N)";
			tableValues[4]="";
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);
			tableValues[0]="auf Rechnungen verdichten";
			tableValues[1]=":";
			if(Kriterien.RechnungVerdichten)
			{
				tableValues[2]="J";
			}
			else
			{
				tableValues[2]="N";
			}
			tableValues[3]="(J/N)";
			tableValues[4]="";
			CurrY=DrawTableLine(tableSalten,tableValues,StandardFont,CurrY);

			return CurrY;
		}

		/// <summary>
		/// Builds the column headers; its array length follows Spaltenzahl, so the markup columns
		/// exist only when Rohaufschlag is set.
		/// </summary>
		private Spalte[] InitSpalten()
		{
			Spalte [] Spalten=new Spalte[Spaltenzahl];
			Spalten[0]=new Spalte("KDNr.",18,false,MLReport.sfRight);
			Spalten[1]=new Spalte("Name",0,true,false,MLReport.sfLeftTrim);
			// Customer or group compression shows group headers, article compression shows article
			// headers, and every other case shows invoice number and invoice date headers.
			if(Kriterien.KundennummerVerdichten || Kriterien.WarengruppeVerdichten)
			{
				Spalten[2]=new Spalte("WGRP",15,false,MLReport.sfRight);
				Spalten[3]=new Spalte("Bezeichnung",0,true,false,MLReport.sfLeftTrim);
			}
			else if(Kriterien.ArtikelnummerVerdichten)
			{
				Spalten[2]=new Spalte("ArtNr",15,false,MLReport.sfRight);
				Spalten[3]=new Spalte("Bezeichnung",0,true,false,MLReport.sfLeftTrim);
			}
			else
			{
				Spalten[2]=new Spalte("BelNr",15,false,MLReport.sfRight);
				Spalten[3]=new Spalte("BelDatum",18,false,MLReport.sfRight);
			}
			// Headers show month and two-digit year taken from the restrictions' dates; the
			// current range reads start MM/yy to end MM/yy.
			Spalten[4]=new Spalte("lfd-Monat\n"+Kriterien.DatumBis.ToString("MM")+"/"+Kriterien.DatumBis.ToString("yy"),20,false,true,MLReport.sfRight);
			Spalten[5]=new Spalte("lfd-Jahr\n"+Kriterien.DatumVon.ToString("MM")+"/"+Kriterien.DatumVon.ToString("yy")+"-"+Kriterien.DatumBis.ToString("MM")+"/"+Kriterien.DatumBis.ToString("yy"),20,false,true,MLReport.sfRight);
			// R-Wert and R-% belong to the markup amount and the markup percent computed in Print.
			if(Kriterien.Rohaufschlag)
			{
				// weitere Spalten inkl. Überschriften definieren
				Spalten[6]=new Spalte("lfd-Jahr\n "+Kriterien.DatumVon.ToString("MM")+"/"+Kriterien.DatumVon.ToString("yy")+"-"+Kriterien.DatumBis.ToString("MM")+"/"+Kriterien.DatumBis.ToString("yy")+"\n R-Wert",18,false,true,MLReport.sfRight);
				Spalten[7]=new Spalte("lfd-Jahr\n "+Kriterien.DatumVon.ToString("MM")+"/"+Kriterien.DatumVon.ToString("yy")+"-"+Kriterien.DatumBis.ToString("MM")+"/"+Kriterien.DatumBis.ToString("yy")+"\n R-%",18,false,true,MLReport.sfRight);
				// The comparison header shifts both ends of the range back by one year, matching
				// the minus-100 month test used when reading.
				Spalten[8]=new Spalte("VJ-Vergleich\n"+Kriterien.DatumVon.ToString("MM")+"/"+Kriterien.DatumVon.AddYears(-1).ToString("yy")+"-"+Kriterien.DatumBis.ToString("MM")+"/"+Kriterien.DatumBis.AddYears(-1).ToString("yy"),20,false,true,MLReport.sfRight);
				// The header for the whole prior year uses the start date's year minus one, while
				// the values are collected for the end date's year minus one.
				Spalten[9]=new Spalte("VJ-Umsatz\n01/"+Kriterien.DatumVon.AddYears(-1).ToString("yy")+"-12/"+Kriterien.DatumVon.AddYears(-1).ToString("yy"),20,false,true,MLReport.sfRight);
			}
			else
			{
				// ohne Rohaufschlag
				Spalten[6]=new Spalte("VJ-Vergleich\n"+Kriterien.DatumVon.ToString("MM")+"/"+Kriterien.DatumVon.AddYears(-1).ToString("yy")+"-"+Kriterien.DatumBis.ToString("MM")+"/"+Kriterien.DatumBis.AddYears(-1).ToString("yy"),20,false,true,MLReport.sfRight);
				Spalten[7]=new Spalte("VJ-Umsatz\n01/"+Kriterien.DatumVon.AddYears(-1).ToString("yy")+"-12/"+Kriterien.DatumVon.AddYears(-1).ToString("yy"),20,false,true,MLReport.sfRight);
			}
			return Spalten;
		}
		/// <summary>
		/// Discount of one invoice, split into the same four period buckets as the position values;
		/// SortNummer is the key under which discounts are summed, either the invoice or the
		/// customer number.
		/// </summary>
		private class auftragsRabatt
		{
		  public int Rechnungsnummer;
		  public int SortNummer;
		  public double VorJahr=0;
		  public double VorJahrMonat=0;
		  public double Jahr =0;
		  public double Monat =0;
		  public auftragsRabatt()
			{}

		}
	}
}
