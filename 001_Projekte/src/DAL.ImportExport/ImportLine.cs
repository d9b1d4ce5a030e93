/*
 * Reads one line of an import file and parses its fixed-width fields. Each Read method takes
 * characters starting at ColNumber, converts them and advances ColNumber, so callers must read
 * fields in file order. On a parse failure ColNumber stays at the start of the field, and an
 * ImportException reports the line and column. The formats mirror ExportLine: 'J' for true,
 * yyyyMMdd dates, backslash escapes and dot decimals.
 */
using System;
using System.Collections;
using DAL.Firmendaten;
using System.Globalization;
using System.IO;

namespace DAL.ImportExport
{	
	
	/// <summary>
	/// ImportLine kapselt eine Zeile.
	/// </summary>
	public class ImportLine
	{
		/// <summary>
		/// Field widths for each item type; their sum is the record length. Internetartikel shares
		/// the Artikel table, and a type with no entry makes Items throw.
		/// </summary>
		public static readonly SortedList Lengths=new SortedList();
		
		private static NumberFormatInfo DoubleFormat=null;
		
		static ImportLine()
		{
			// ReadDouble parses with this format, so a dot is the decimal separator whatever the
			// current culture.
			DoubleFormat=new NumberFormatInfo();
			DoubleFormat.NumberDecimalSeparator=".";
			
			int[] KontaktLengths=
				{8,45,1,35,35,35,35,35,3,8,30,35,35,35,35,35,35,50,50,40,20,20,4,4,4,4,4};
			int[] KundendatenLengths=
				{8,4,4,4,4,4,4,4,4,2,2,2,2,8,8,6,4,15,4,5,12,8,4,4,4,4,1,1,30,30,30};
			int[] LieferantendatenLengths=
				{8,4,4,4,4,4,4,4,6,4,2,1,10,4};
			int[] ArtikelLengths=
				{20,45,1,15,15,45,45,45,45,20,4,4,6,8,4,2,1,11,8,8,4,4,4,1,1,1,1,1,
				1,4,1,1,11,4,7,1,4,11,4,4,1,1,20,15,4,1,1,20};
			int[] ArtikelZusatzdatenLengths=
				{20,7,11,11,2,15,15,6,11,11,29,29,4,4,7,20,1};
			int[] PreisListenLengths=
				{20,4,8,8,4,11};
			int[] EinkaufspreiseLengths=
				{20,8,20,45,45,45,45,30,11,4,7,4,7,7,7,12,12};
			int[] EinkaufsKondition=
				{8,4,4,20,8,8,11,11,11,11,11,5,5,5,5,5,11,11,11,11,11};
			int[] VerkaufsKondition=
				{8,4,4,20,8,8,11,11,11,11,11,5,5,5,5,5,11,11,11,11,11};
			int[] VertreterProzente=
				{8,8,4,4,20,8,8,11,11,11,11,11,5,5,5,5,5};
			int[] Konstanten=
				{15,4,50,200};
			int[] TextBausteine=
				{15,4,4,4,4,4,50,3000};
			int[] Rechnungsanschrift=
				{8,8,35,35,35,35,35,35,3,8,30,35,15};
			int[] Kundeninfo=
				{8,8,8,8,4,20,200,11,11,4,1,3000,5,5,11};
			int[] Aktivität =
				{8,8,35,8,8,8,4,3000};
			int[] ArtikelBatchnummer=
				{10,20,45,45,45,45,45,8};
			int[] ArtikelStaffelpreise=
				{20,11,11,11,11,11,11,11,11,11,11,11,11,11,11,11,11,11,11,11,11};
			int[] ArtikelFremdsprache=
				{20,4,45,45,45,45,4,4};

			Lengths[ImportExportItemTyp.Konstante]=Konstanten;
			Lengths[ImportExportItemTyp.Kontakt]=KontaktLengths;
			Lengths[ImportExportItemTyp.Kundendaten]=KundendatenLengths;
			Lengths[ImportExportItemTyp.Lieferantendaten]=LieferantendatenLengths;
			Lengths[ImportExportItemTyp.Artikel]=ArtikelLengths;
			Lengths[ImportExportItemTyp.Internetartikel]=ArtikelLengths;
			Lengths[ImportExportItemTyp.Artikelzusatzdaten]=ArtikelZusatzdatenLengths;
			Lengths[ImportExportItemTyp.Textbaustein]=TextBausteine;
			Lengths[ImportExportItemTyp.Einkaufskondition]=EinkaufsKondition;
			Lengths[ImportExportItemTyp.Verkaufskondition]=VerkaufsKondition;
			Lengths[ImportExportItemTyp.Preisliste]=PreisListenLengths;
			
			Lengths[ImportExportItemTyp.Vertreterprovision]=VertreterProzente;
			Lengths[ImportExportItemTyp.Einkaufspreis]=EinkaufspreiseLengths;
			Lengths[ImportExportItemTyp.Rechnungsanschrift]=Rechnungsanschrift;
			Lengths[ImportExportItemTyp.Kundeninfo]=Kundeninfo;
			Lengths[ImportExportItemTyp.Aktivität]=Aktivität;
			Lengths[ImportExportItemTyp.Artikelbatchnummer]=ArtikelBatchnummer;
			Lengths[ImportExportItemTyp.Artikelstaffelpreise]=ArtikelStaffelpreise;
			Lengths[ImportExportItemTyp.Artikelfremdsprache]=ArtikelFremdsprache;
		}
		
		public readonly ImportExportItemTyp ItemTyp;
		public readonly int LineNumber;
		public int ColNumber;

		private string _Line="";
		private FirmenDaten _Firmendaten;
		
		public string Line
		{
			get{return _Line;}
			set{_Line=value;}
		}
		
		public string[] Items
		{
			get
			{
				// A field that doesn't fully fit in the line comes back empty rather than partial.
				// E.g. with widths {8,4} and a 10-character line, the second Substring throws and
				// yields "". iPos advances either way, so later fields stay aligned.
				int[] LengthCollection=(int[])Lengths[ItemTyp];
				
				string[] si=new string[LengthCollection.Length];
				int iPos=0;
				
				for(int i=0;i<LengthCollection.Length;i++)
				{
					try
					{
						si[i]=_Line.Substring(iPos,LengthCollection[i]);
					}
					catch(Exception)
					{
						si[i]="";
					}
					
					iPos+=LengthCollection[i];
				}
				return si;
			}
		}
		
		public ImportLine(TextReader sr,ImportExportItemTyp ItemTyp,FirmenDaten fd,int LineNumber)
		{
			this.ItemTyp=ItemTyp;
			this.LineNumber=LineNumber;
			ColNumber=0;
			
			_Firmendaten=fd;
			// At end of input ReadLine returns null, which leaves Line null.
			Line=sr.ReadLine();
		}
		
		public int Length
		{
			// Adds one character for the line break, e.g. a 120-character line gives 121.
			get{return Line.Length+"\n".Length;}
		}
		
		
		/// <summary>
		/// Liest einen Wahrheitswert aus der Spalte ab ColNumber.
		/// </summary>
		public bool ReadBool()
		{
			try
			{
				// Any character other than 'J' reads as false, including 'N' or a blank. Only a
				// column past the end of the line raises the ImportException.
				bool s=Line[ColNumber]=='J';
				ColNumber++;
				return s;
			}
			catch(Exception)
			{
				throw new ImportException(this,"Syntaxfehler (erwartet wird ein 'J' oder 'N')");
			}
		}
		
		/// <summary>
		/// Liest einen Datum aus der Spalte ab ColNumber.
		/// </summary>
		public DateTime ReadDate()
		{
			try
			{
				// A month or day out of range makes the DateTime constructor throw, which is
				// reported as the same syntax error.
				int year=int.Parse(Line.Substring(ColNumber,4));
				int month=int.Parse(Line.Substring(ColNumber+4,2));
				int day=int.Parse(Line.Substring(ColNumber+6,2));
				ColNumber+=8;
				return new DateTime(year,month,day,0,0,0,0);
			}
			catch(Exception)
			{
				throw new ImportException(this,"Syntaxfehler (erwartet wird ein Datum der Form 'JJJJMMTT')");
			}
		}
		
		/// <summary>
		/// Liest einen String mit der  Länge Length aus der Zeile ab ColNumber
		/// und entfernt bei dem String führende und abschließende Leerstellen (Trim).
		/// </summary>
		public string ReadString(int Length)
		{
			try
			{
				string s=Line.Substring(ColNumber,Length);
				ColNumber+=Length;
				// After trimming, spaces before an escaped line break are removed. Then
				// backslash-n becomes CRLF and a doubled backslash becomes a single one, which
				// reverses ExportLine.WriteString. E.g. ab, a space, backslash-n and cd read as
				// "ab" CRLF "cd".
				s=s.Trim();
				while(s.IndexOf(" \\n")!=-1)
					s=s.Replace(" \\n","\\n");
				return s.Replace("\\n","\r\n").Replace("\\\\","\\");
			}
			catch(Exception)
			{
				throw new ImportException(this,"Syntaxfehler (erwartet wird eine Zeichenfolge der Länge "+Length);
			}
		}

		/// <summary>
		/// Liest einen String mit der  Länge Length aus der Zeile ab ColNumber,
		/// ohne führende und abschließende Leerstellen zu entfernen.
		/// </summary>
		public string ReadStringOhneTrim(int Length)
		{
			try
			{
				// Decodes the same way as ReadString, but keeps the padding spaces.
				string s=Line.Substring(ColNumber,Length);
				ColNumber+=Length;
				while(s.IndexOf(" \\n")!=-1)
					s=s.Replace(" \\n","\\n");
				return s.Replace("\\n","\r\n").Replace("\\\\","\\");
			}
			catch(Exception)
			{
				throw new ImportException(this,"Syntaxfehler (erwartet wird eine Zeichenfolge der Länge "+Length);
			}
		}

		public string ReadString(int Substrings,int Length)
		{
			string s="";
			string s2="";
			
			// Each non-empty chunk is followed by one space, so the result keeps a trailing space.
			// E.g. chunks "Hallo", "Welt" and an empty one give "Hallo Welt ".
			for(int i=0;i<Substrings;i++)
			{
				s2=ReadString(Length);
				s=s+s2;
				if(s2.Length>0)
					s=s+" ";
			}
			
			return s;
		}

		public string ReadStringCRLF(int Substrings,int Length)
		{
			string s="";
			string s2="";
			
			// Non-empty chunks are joined with CRLF and empty ones are skipped, so no separator is
			// left at either end.
			for(int i=0;i<Substrings;i++)
			{
				s2=ReadString(Length).Trim();
				if(s2.Length>0)
				{
					if(s.Length>0)
					{
						s=s+"\r\n"+s2;
					}
					else
					{
						s=s2;
					}
				}
			}
			
			return s;
		}

		
		/// <summary>
		/// Liest einen Integer der Länge Length aus der Zeile ab ColNumber
		/// und interpretiert ihn als rechtsbündig.
		/// </summary>
		public int ReadInteger(int Length)
		{
			try
			{
				// int.Parse accepts the leading blanks of a right-aligned field, e.g. "    42"
				// gives 42. An all-blank field fails.
				int s=int.Parse(Line.Substring(ColNumber,Length));
				ColNumber+=Length;
				return s;
			}
			catch(Exception)
			{
				throw new ImportException(this,"Syntaxfehler (erwartet wird eine numerischer Wert (Ganzzahl), rechtbündig, "+Length+" Zeichen lang)");
			}
		}		
		
		public double ReadDouble(int Length,int Decimal)
		{
			try
			{
				// Decimal appears only in the error message; the digits after the dot are taken as
				// written.
				double s=double.Parse(Line.Substring(ColNumber,Length),DoubleFormat);		
				ColNumber+=Length;
				return s;
			}
			catch(Exception)
			{
				throw new ImportException(this,
					"Syntaxfehler (erwartet wird eine numerischer Wert (Fließkommazahl), rechtbündig, "
					+Length+" Zeichen lang, "+Decimal+" Dezimalstellen)");
			}
		}		
	}
}
