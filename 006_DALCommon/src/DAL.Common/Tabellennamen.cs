/*
 * Builds a fixed set of table names from a company prefix and four names passed in directly, then
 * expands $NAME$ placeholder tokens in a string into those names. The constructor fills every
 * readonly field once, and both ReplaceTablenames overloads only read them. The two-argument
 * overload first redirects the generic $AUFTRÄGE$ and $AUFTRAGSPOSITIONEN$ tokens to the token
 * pair for the given Kopfzeilenart. It then hands the string to the one-argument overload, which
 * performs all substitutions in a fixed sequence.
 */
using System;

namespace DAL.Common
{
	/// <summary>
	/// Only six distinct values exist, Bestellung=0 to Material=5, and every other member aliases
	/// one of them, so switching on an alias lands in its target's case.
	/// ÜbernahmebeleghalbReparaturauftrag has no initializer, so it takes the previous member's
	/// value plus one. Verkaufsrechnung equals Angebot (3), so it becomes 4, the same value as
	/// Archivangebot.
	/// </summary>
	public enum Kopfzeilenart {Bestellung,Auftrag,Archivauftrag,Angebot,Archivangebot,Material, Aktiviert=Auftrag, Archiv=Archivauftrag, ArchiviertesAuftrag=Archivauftrag, Vorlage=Archivauftrag, ArchivAngebot=Archivangebot, ArchiviertesAngebot=Archivangebot, Angebotsvorlage=Archivangebot, Materialbedarf=Material, Zählereinbau=Material, Bestellungen=Bestellung, Aufträge=Auftrag, ArchivAufträge=Archivauftrag, Angebote=Angebot, ArchivAngebote=Archivangebot, AUFTRAG=Auftrag, ARCHIVAUFTRAG=Archivauftrag, ANGEBOT=Angebot, ARCHIVANGEBOT=Archivangebot, Verkaufsauftrag=Auftrag, Verkaufsrechnung=Angebot, ÜbernahmebeleghalbReparaturauftrag, AngebotArchiv=Archivangebot, ArchivAuftrag=Archivauftrag, Materialschein=Material, Materialerfassung=Material, Preiserfassung=Material, Kunde=Bestellung, Einstandskopfzeile=Bestellung, Einnahmekopfzeile=Auftrag, AB=Auftrag, AuftragBestätigungLieferschein=Auftrag, Lieferschein=Auftrag, Rechnung=Auftrag, Teilrechnung=Auftrag, SchlussRechnung=Auftrag, Proformarechnung=Angebot, Lieferantenauftrag=Bestellung};
	/// <summary>
	/// Each instance holds the names for one prefix and cannot change afterwards, so a different
	/// prefix needs a new instance.
	/// </summary>
	public  class Tabellennamen
	{
		// Klassenattribute
		public readonly string Adressen;
		public readonly string Ansprechpartner;
		public readonly string Aktivitäten;
		public readonly string Rechnungsanschriften;
		public readonly string Artikel;
		public readonly string Artikelzusatzdaten;
		public readonly string Artikelbatchnummer;
		public readonly string Artikelstaffelpreise;
		public readonly string Artikelfremdsprache;
		public readonly string Stücklängen;
		public readonly string Einkaufspreise;
		public readonly string Preislisten;
		public readonly string Kundenzusatzdaten;
		public readonly string Lieferantenzusatzdaten;
		public readonly string Mitarbeiterzusatzdaten;
		public readonly string Einkaufskonditionen;
		public readonly string Verkaufskonditionen;
		public readonly string Vertreterprovisionen;
		public readonly string Konstanten;
		public readonly string Textbausteine;
		public readonly string Berechtigungen;
		public readonly string Aufträge;
		public readonly string Auftragspositionen;
		public readonly string ArchivAufträge;
		public readonly string ArchivAuftragspositionen;
		public readonly string Angebote;
		public readonly string Angebotspositionen;
		public readonly string ArchivAngebote;
		public readonly string ArchivAngebotspositionen;
		public readonly string Material;
		public readonly string Materialpositionen;
		public readonly string Bestellvorschlag;
		public readonly string Bestellungen;
		public readonly string Bestellungspositionen;
		public readonly string Kundeninfo;
		public readonly string Rechnungsjournal;
		public readonly string Kundenkonten;
		public readonly string OffenePosten;
		public readonly string Provisionen;
		public readonly string Programmeinstellungen;

		/// <summary>
		/// The two-letter suffixes appear verbatim both in these names and in the matching
		/// $BELEGE_xx$ tokens.
		/// </summary>
		public readonly string Belege_BE;
		public readonly string Belege_AN;
		public readonly string Belege_AB;
		public readonly string Belege_LI;
		public readonly string Belege_RE;
		
		/// <summary>
		/// These are named prefix_Belege_Positionen_XX, but ReplaceTablenames reaches them through
		/// tokens of the form $BELEGE_XX_POSITIONEN$, with the kind before the word.
		/// </summary>
		public readonly string Belege_Positionen_BE;
		public readonly string Belege_Positionen_AN;
		public readonly string Belege_Positionen_AB;
		public readonly string Belege_Positionen_LI;
		public readonly string Belege_Positionen_RE;		
		
		public readonly string Lagermengen;		
		public readonly string Lagerbewegungen;		

		public readonly string Inventur;

		public readonly string SpeditionKopfDaten;

		//Klassenkonstruktoren
		public Tabellennamen(string FirmenTabellenPräfix,string Adresstabelle,string Artikeltabelle,string Konstantentabelle,string Textbausteintabelle)
		{
			// Address-related names hang off Adresstabelle, not the prefix. With prefix "F1" and
			// Adresstabelle "ADR", Ansprechpartner becomes "ADR_Ansprechpartner" while
			// Rechnungsanschriften becomes "F1_Rechnungsanschriften".
			Adressen=Adresstabelle;
			Ansprechpartner=Adresstabelle+"_Ansprechpartner";
			Aktivitäten=Adresstabelle+"_Aktivitäten";
			
			Rechnungsanschriften=FirmenTabellenPräfix+"_Rechnungsanschriften";
			
			// Artikel is taken verbatim, whereas its side tables are built from the prefix, so the
			// two need not share a stem.
			Artikel=Artikeltabelle;
			Artikelzusatzdaten=FirmenTabellenPräfix+"_Artikel_Zusatzdaten";
			Artikelbatchnummer=FirmenTabellenPräfix+"_Artikel_Batchnummer";
			Artikelstaffelpreise=FirmenTabellenPräfix+"_Artikel_Staffelpreise";
			Artikelfremdsprache=FirmenTabellenPräfix+"_Artikel_Fremdsprache";
			Stücklängen=FirmenTabellenPräfix+"_Stücklängen";
			Einkaufspreise=FirmenTabellenPräfix+"_Artikel_Einkaufspreise";
			Preislisten=FirmenTabellenPräfix+"_Artikel_Preislisten";

			Kundenzusatzdaten=FirmenTabellenPräfix+"_Kundendaten";
			
			Lieferantenzusatzdaten=FirmenTabellenPräfix+"_Lieferantendaten";
			Mitarbeiterzusatzdaten=FirmenTabellenPräfix+"_Mitarbeiterdaten";

			Einkaufskonditionen=FirmenTabellenPräfix+"_Einkaufskonditionen";
			Verkaufskonditionen=FirmenTabellenPräfix+"_Verkaufskonditionen";
			Vertreterprovisionen=FirmenTabellenPräfix+"_Vertreterprovisionen";

			Programmeinstellungen=FirmenTabellenPräfix+"_Programmeinstellungen";
			
			// Both are taken verbatim. A null argument leaves the field null, and String.Replace
			// with a null replacement deletes the matching token instead of substituting text.
			Konstanten=Konstantentabelle;
			Textbausteine=Textbausteintabelle;

			Berechtigungen=FirmenTabellenPräfix+"_Berechtigungen";

			// A null prefix is concatenated as an empty string, producing names such as
			// "_Aufträge" rather than an exception.
			Aufträge=FirmenTabellenPräfix+"_Aufträge";
			Auftragspositionen=FirmenTabellenPräfix+"_Auftragspositionen";
			
			ArchivAufträge=FirmenTabellenPräfix+"_ArchivAufträge";
			ArchivAuftragspositionen=FirmenTabellenPräfix+"_ArchivAuftragspositionen";

			// The Material pair uses the suffixes _Materialerfassung and
			// _Materialerfassungpositionen, which differ from the field names.
			Material=FirmenTabellenPräfix+"_Materialerfassung";
			Materialpositionen=FirmenTabellenPräfix+"_Materialerfassungpositionen";
			
			Angebote=FirmenTabellenPräfix+"_Angebote";
			Angebotspositionen=FirmenTabellenPräfix+"_Angebotspositionen";

			ArchivAngebote=FirmenTabellenPräfix+"_ArchivAngebote";
			ArchivAngebotspositionen=FirmenTabellenPräfix+"_ArchivAngebotspositionen";

			Bestellvorschlag=FirmenTabellenPräfix+"_Bestellvorschlag";
			Bestellungen=FirmenTabellenPräfix+"_Bestellungen";
			Bestellungspositionen=FirmenTabellenPräfix+"_Bestellungspositionen";
			
			Rechnungsjournal=FirmenTabellenPräfix+"_Rechnungsjournal";
			
			Kundenkonten=FirmenTabellenPräfix+"_KundenKonten";
			OffenePosten=FirmenTabellenPräfix+"_OffenePosten";
			Provisionen=FirmenTabellenPräfix+"_Provisionen";
			Kundeninfo=FirmenTabellenPräfix+"_Kundeninfo";

			
			Belege_BE=FirmenTabellenPräfix+"_Belege_BE";	
			Belege_AN=FirmenTabellenPräfix+"_Belege_AN";
			Belege_AB=FirmenTabellenPräfix+"_Belege_AB";
			Belege_LI=FirmenTabellenPräfix+"_Belege_LI";
			Belege_RE=FirmenTabellenPräfix+"_Belege_RE";

			Belege_Positionen_BE=FirmenTabellenPräfix+"_Belege_Positionen_BE";
			Belege_Positionen_AN=FirmenTabellenPräfix+"_Belege_Positionen_AN";
			Belege_Positionen_AB=FirmenTabellenPräfix+"_Belege_Positionen_AB";
			Belege_Positionen_LI=FirmenTabellenPräfix+"_Belege_Positionen_LI";
			Belege_Positionen_RE=FirmenTabellenPräfix+"_Belege_Positionen_RE";

			Lagermengen=FirmenTabellenPräfix+"_Lagermengen";
			Lagerbewegungen=FirmenTabellenPräfix+"_Lagerbewegungen";
			Inventur=FirmenTabellenPräfix+"_Inventur";

			SpeditionKopfDaten=FirmenTabellenPräfix+"_SpeditionKopfdaten";
		}
		/// <summary>
		/// Art chooses which concrete token pair the generic $AUFTRÄGE$ and $AUFTRAGSPOSITIONEN$
		/// tokens stand for, so one template string can serve every header kind.
		/// </summary>
		public string ReplaceTablenames(string s,Kopfzeilenart Art)
		{
			// These stay empty only when Art matches no case, which happens only for integers
			// outside 0 to 5 cast to the enum. The generic tokens are then removed from s.
			string AUFTRÄGE="";
			string AUFTRAGSPOSITIONEN="";
			
			// If Art is Kopfzeilenart.Bestellung, "$AUFTRÄGE$" becomes "$BESTELLUNGEN$", which the
			// overload below turns into prefix + "_Bestellungen". Kopfzeilenart.Rechnung equals
			// Auftrag, so the token maps to itself and ends up as prefix + "_Aufträge".
			switch(Art)
			{
				case Kopfzeilenart.Bestellung:
					AUFTRÄGE="$BESTELLUNGEN$";
					AUFTRAGSPOSITIONEN="$BESTELLPOSITIONEN$";
					break;
				case Kopfzeilenart.Angebot:
					AUFTRÄGE="$ANGEBOTE$";
					AUFTRAGSPOSITIONEN="$ANGEBOTSPOSITIONEN$";
					break;
				case Kopfzeilenart.Archivangebot:
					AUFTRÄGE="$ARCHIVANGEBOTE$";
					AUFTRAGSPOSITIONEN="$ARCHIVANGEBOTSPOSITIONEN$";
					break;
				case Kopfzeilenart.Auftrag:
					AUFTRÄGE="$AUFTRÄGE$";
					AUFTRAGSPOSITIONEN="$AUFTRAGSPOSITIONEN$";
					break;
				case Kopfzeilenart.Archivauftrag:
					AUFTRÄGE="$ARCHIVAUFTRÄGE$";
					AUFTRAGSPOSITIONEN="$ARCHIVAUFTRAGSPOSITIONEN$";
					break;
				case Kopfzeilenart.Material:
					AUFTRÄGE="$MATERIAL$";
					AUFTRAGSPOSITIONEN="$MATERIALPOSITIONEN$";
					break;
			}

			// This rewrite must come before the call below, because that overload resolves
			// $AUFTRÄGE$ straight to the Aufträge name and the chosen kind would be lost. Tokens
			// that already name a specific kind, such as $ANGEBOTE$, pass through here unchanged.
			s=s.Replace("$AUFTRÄGE$",AUFTRÄGE);
			s=s.Replace("$AUFTRAGSPOSITIONEN$",AUFTRAGSPOSITIONEN);

			return ReplaceTablenames(s);
		}
		/// <summary>
		/// Applies ordinal, case-sensitive replacements one after another, each on the previous
		/// result. Tokens not listed stay in the string, and a null s throws. The closing $ keeps
		/// shorter tokens from matching inside longer ones: "$ARTIKEL$" does not occur in
		/// "$ARTIKELZUSATZDATEN$".
		/// </summary>
		public string ReplaceTablenames(string s)
		{
			s=s.Replace("$ADRESSEN$",Adressen);
			s=s.Replace("$ANSPRECHPARTNER$",Ansprechpartner);

			s=s.Replace("$AKTIVITÄTEN$",Aktivitäten);
			
			s=s.Replace("$RECHNUNGSANSCHRIFTEN$",Rechnungsanschriften);

			s=s.Replace("$ARTIKEL$",Artikel);
			s=s.Replace("$ARTIKELZUSATZDATEN$",Artikelzusatzdaten);
			s=s.Replace("$ARTIKELBATCHNUMMER$",Artikelbatchnummer);
			// The token is singular, $ARTIKELSTAFFELPREIS$, although the field is
			// Artikelstaffelpreise.
			s=s.Replace("$ARTIKELSTAFFELPREIS$",Artikelstaffelpreise);
			s=s.Replace("$ARTIKELFREMDSPRACHE$",Artikelfremdsprache);
			s=s.Replace("$STÜCKLÄNGEN$",Stücklängen);
			s=s.Replace("$EINKAUFSPREISE$",Einkaufspreise);
			s=s.Replace("$PREISLISTEN$",Preislisten);
			
			s=s.Replace("$KUNDENZUSATZDATEN$",Kundenzusatzdaten);
			
			s=s.Replace("$LIEFERANTENZUSATZDATEN$",Lieferantenzusatzdaten);
			s=s.Replace("$MITARBEITERZUSATZDATEN$",Mitarbeiterzusatzdaten);

			s=s.Replace("$EINKAUFSKONDITIONEN$",Einkaufskonditionen);
			s=s.Replace("$VERKAUFSKONDITIONEN$",Verkaufskonditionen);
			s=s.Replace("$VERTRETERPROVISIONEN$",Vertreterprovisionen);
			
			s=s.Replace("$KONSTANTEN$",Konstanten);
			s=s.Replace("$TEXTBAUSTEINE$",Textbausteine);
			s=s.Replace("$BERECHTIGUNGEN$",Berechtigungen);

			// When reached through the two-argument overload, these two tokens are still present
			// only if Art was Auftrag or one of its aliases.
			s=s.Replace("$AUFTRÄGE$",Aufträge);
			s=s.Replace("$AUFTRAGSPOSITIONEN$",Auftragspositionen);
			s=s.Replace("$MATERIAL$",Material);
			s=s.Replace("$MATERIALPOSITIONEN$",Materialpositionen);
			
			s=s.Replace("$ARCHIVAUFTRÄGE$",ArchivAufträge);
			s=s.Replace("$ARCHIVAUFTRAGSPOSITIONEN$",ArchivAuftragspositionen);

			s=s.Replace("$ANGEBOTE$",Angebote);
			s=s.Replace("$ANGEBOTSPOSITIONEN$",Angebotspositionen);
			s=s.Replace("$ARCHIVANGEBOTE$",ArchivAngebote);
			s=s.Replace("$ARCHIVANGEBOTSPOSITIONEN$",ArchivAngebotspositionen);

			s=s.Replace("$BESTELLVORSCHLAG$",Bestellvorschlag);
			s=s.Replace("$BESTELLUNGEN$",Bestellungen);
			// $BESTELLPOSITIONEN$, the token the Bestellung case produces, maps to
			// Bestellungspositionen.
			s=s.Replace("$BESTELLPOSITIONEN$",Bestellungspositionen);
			s=s.Replace("$RECHNUNGSJOURNAL$",Rechnungsjournal);
			s=s.Replace("$KUNDENKONTEN$",Kundenkonten);
			s=s.Replace("$OFFENEPOSTEN$",OffenePosten);
			s=s.Replace("$PROVISIONEN$",Provisionen);
			s=s.Replace("$PROGRAMMEINSTELLUNGEN$",Programmeinstellungen);
			s=s.Replace("$KUNDENINFO$",Kundeninfo);

			s=s.Replace("$LAGERMENGEN$",Lagermengen);
			s=s.Replace("$LAGERBEWEGUNGEN$",Lagerbewegungen);
			s=s.Replace("$INVENTUR$",Inventur);
			
			s=s.Replace("$SPEDITIONKOPFDATEN$",SpeditionKopfDaten);

			s=s.Replace("$BELEGE_BE$",Belege_BE);	
			s=s.Replace("$BELEGE_AN$",Belege_AN);
			s=s.Replace("$BELEGE_AB$",Belege_AB);
			s=s.Replace("$BELEGE_LI$",Belege_LI);
			s=s.Replace("$BELEGE_RE$",Belege_RE);

			// A string that writes these tokens in the field's word order, such as
			// $BELEGE_POSITIONEN_BE$, is left unreplaced.
			s=s.Replace("$BELEGE_BE_POSITIONEN$",Belege_Positionen_BE);
			s=s.Replace("$BELEGE_AN_POSITIONEN$",Belege_Positionen_AN);
			s=s.Replace("$BELEGE_AB_POSITIONEN$",Belege_Positionen_AB);
			s=s.Replace("$BELEGE_LI_POSITIONEN$",Belege_Positionen_LI);
			s=s.Replace("$BELEGE_RE_POSITIONEN$",Belege_Positionen_RE);

			// Inserted names are not scanned again for tokens handled earlier. A name that
			// contains a token listed further down is expanded a second time.
			return s;
		}
	}




}
