/*
 * Writes one reader row as a fixed-width text record: the constructor copies the current row into
 * Values, and each Write method without a value argument formats Values[ColumnCounter], appends it
 * to the StreamWriter and advances the counter. Calls must therefore follow the reader's column
 * order. Overloads that take an explicit value write it without moving the counter, and WriteLn
 * ends the record and resets the counter.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;

using DAL.Firmendaten;
using DAL.Common;
using DAL.Konstante;


namespace DAL.ImportExport
{	
	/// <summary>
	/// ExportLine kapselt das Exportzeilen.
	/// </summary>
	public class ExportLine
	{	
		
		internal int ColumnCounter=0;
		internal object[] Values=null;
		
		private StreamWriter sw=null;
		private FirmenDaten _FirmenDaten=null;
		
		private static readonly Char[] TrimRightChars={(Char)' '};
		
		public ExportLine(StreamWriter sw,FirmenDaten fd,IDataReader rd)
		{
			this.sw=sw;
			
			Values=new object[rd.FieldCount];
			rd.GetValues(Values);
			
			_FirmenDaten=fd;
		}
		
		internal void SkipColumn()
		{
			ColumnCounter++;
		}
		
		/// <summary>
		/// Schreibt eine Wahrheitswert.
		/// </summary>
		internal void WriteBool()
		{
			// A DBNull column is exported as 'N'.
			bool s=false;
			if(Values[ColumnCounter].GetType()!=typeof(DBNull))
				s=(bool)Values[ColumnCounter];
			WriteBool(s);
			ColumnCounter++;
		}
		
		/// <summary>
		/// Schreibt eine Wahrheitswert.
		/// </summary>
		internal void WriteBool(bool Value)
		{
			if(Value)sw.Write("J");
			else sw.Write("N");
		}
		
		/// <summary>
		/// Schreibt ein Datumswert.
		/// </summary>
		internal void WriteDate()
		{
			// A DBNull column is exported as today's date.
			DateTime s=DateTime.Today;
			if(Values[ColumnCounter].GetType()!=typeof(DBNull))
				s=(DateTime)Values[ColumnCounter];
			WriteDate(s);
			ColumnCounter++;
		}

		/// <summary>
		/// Schreibt eine Datumswert.
		/// </summary>
		internal void WriteDate(DateTime Value)
		{
			sw.Write(Value.ToString("yyyyMMdd"));
		}		
		/// <summary>
		/// Schreibt ein Konstantenschlüssel.
		/// </summary>
		internal void WriteKonst(KonstanteKennung Kennung)
		{
			// A Guid column is used as the key directly. A string column is matched against the
			// Bezeichnung of the constants for Kennung, and the first match wins. DBNull, an
			// unmatched string or any other type leaves Guid.Empty.
			Guid s=Guid.Empty;
			if(Values[ColumnCounter].GetType()==typeof(Guid))
				s=(Guid)Values[ColumnCounter];
			
			if(Values[ColumnCounter].GetType()==typeof(String))
			{
				KonstanteViewList kl=_FirmenDaten.Konstanten[Kennung];
				foreach(KonstanteItemView ki in kl)
				{
					if(ki.Bezeichnung==(string)Values[ColumnCounter])
					{
						s=ki.ID;
						break;
					}
				}
			}
			
			WriteKonst(s,Kennung);
			ColumnCounter++;
		}
		
		internal void WriteKonst(Guid Value,KonstanteKennung Kennung)
		{
			// The constant's Nummer is written right-aligned in four characters, e.g. 12 gives "
			// 12". When the list yields no item for the Guid, "   0" is written instead.
			KonstanteViewList kl=_FirmenDaten.Konstanten[Kennung];
			KonstanteItemView kti=kl[Value];
			if(kti!=null)
			{
				string s;
				s=kti.Nummer.ToString().PadLeft(4,' ');
				if(s.Length>4)
					throw new Exception("Fehler");
				sw.Write(s);
			}
			else sw.Write("   0");
		}
		
		
		/// <summary>
		/// Schreibt einen Stringwert.
		/// </summary>
		internal void WriteString(int Length)
		{
			WriteString(Length,false,true);
		}
		
		/// <summary>
		/// Schreibt einen Stringwert.
		/// </summary>
		internal void WriteString(int Length,bool Cut)
		{
			WriteString(Length,Cut,true);
		}		
		
		internal void WriteString(int Length,bool Cut,bool MitTrim)
		{
			string s="";
			
			if(Values[ColumnCounter].GetType()!=typeof(DBNull))
				s=(string)Values[ColumnCounter];
			WriteString(s,Length,Cut,MitTrim);
			ColumnCounter++;
		}

		internal void WriteString(int Substrings,int Length)
		{
			string s="";
			
			if(Values[ColumnCounter].GetType()!=typeof(DBNull))
				s=(string)Values[ColumnCounter];
			WriteString(s,Substrings,Length,true);
			ColumnCounter++;
		}

		internal void WriteString(string Value,int Substrings,int Length,bool MitTrim)
		{
			Value=Value.Replace(System.Convert.ToChar(10).ToString(),"");
			
			char[] separators={(char)' ',(char)13};
			
			// Each pass writes one chunk padded to Length. Text left after the last pass is
			// dropped, and once the text runs out the remaining chunks are blank. E.g. with Length
			// 10 and "Hallo schöne Welt", chunk 1 is cut at the last space to "Hallo" and chunk 2
			// to "schöne"; with Substrings 2, "Welt" is lost.
			for(int j=0;j<Substrings;j++)
			{
				Value=Value.TrimStart(separators);
				
				string s=Value;
				if(s.Length>Length)
					s=s.Substring(0,Length);
				// A carriage return ends the chunk early. It stays at the front of Value, and
				// TrimStart on the next pass removes it.
				int i=s.IndexOf((char)13,0);
				if(i!=-1)
					s=s.Substring(0,i);
				else if(Value.Length>Length)
				{
					// The chunk is shortened to its last space only when more text follows it. A
					// chunk with no space is cut hard at Length.
					i=s.LastIndexOf(' ',s.Length-1);
					if(i!=-1)
						s=s.Substring(0,i);
				}
				
				
				Value=Value.Substring(s.Length);
				WriteString(s,Length,false,MitTrim);
			}
		}
		
		
		/// <summary>
		/// Schreibt einen Stringwert.
		/// </summary>
		internal void WriteString(string Value,int Length,bool Cut)
		{
			WriteString(Value,Length,Cut,true);
		}
		
		/// <summary>
		/// Schreibt einen Stringwert.
		/// </summary>
		internal void WriteString(string Value,int Length,bool Cut,bool MitTrim)
		{
			if(MitTrim)
				Value=Value.Trim();

			// Backslashes are doubled first, and then CR and LF become a backslash and an 'n'. A
			// CRLF pair therefore turns into the two characters backslash-n, which
			// ImportLine.ReadString decodes back into CRLF.
			Value=Value.Replace("\\","\\\\");
			Value=Value.Replace(System.Convert.ToChar(13),'\\');
			Value=Value.Replace(System.Convert.ToChar(10),'n');
			Value=Value.PadRight(Length,' ');

			// The check runs after escaping and padding, so escape characters count toward Length.
			if((Value.Length>Length)&&(!Cut))
				throw new Exception("Zu langer String");
			
			if((Value.Length>Length)&&(Cut))
				Value=Value.Substring(0,Length);
	
			sw.Write(Value);
		}
		
		/// <summary>
		/// Schreibt einen IntegerWert.
		/// </summary>
		internal void WriteInteger(int Length)
		{
			int s=0;
			
			if(Values[ColumnCounter].GetType()!=typeof(DBNull))
				s=(int)Values[ColumnCounter];
			WriteInteger(s,Length);
			ColumnCounter++;
		}

		internal void WriteKontakt()
		{
			WriteInteger(8);
		}
		
		/// <summary>
		/// Schreibt einen IntegerWert.
		/// </summary>
		internal void WriteInteger(int Value,int Length)
		{
			// Right-aligned, e.g. 42 with Length 8 gives six spaces and then "42". A value wider
			// than Length throws.
			string s=Value.ToString().PadLeft(Length,' ');
			if(s.Length>Length)
				throw new Exception("Fehler");
			sw.Write(s);
		}

		internal void WriteDouble(int Length,int Decimal)
		{
			double s=0;
			
			if(Values[ColumnCounter].GetType()!=typeof(DBNull))
				s=(double)Values[ColumnCounter];
			WriteDouble(s,Length,Decimal);
			ColumnCounter++;
		}
			
		
		internal void WriteDouble(double Value,int Length,int Decimal)
		{
			string s="";
			System.Diagnostics.Debug.Assert(Decimal>0&&Decimal<6);
			// Formats with exactly Decimal fractional digits in the current culture, then turns a
			// comma separator into the dot that ImportLine.ReadDouble parses. E.g. 3.14159 with
			// Length 8 and Decimal 2 gives "    3.14". Any Decimal outside 1 to 5 leaves s empty,
			// so Length spaces are written.
			switch(Decimal)
			{
				case 1:
					s=Value.ToString("0.0").Replace(',','.').PadLeft(Length,' ');
					break;
				case 2:
					s=Value.ToString("0.00").Replace(',','.').PadLeft(Length,' ');
					break;
				case 3:
					s=Value.ToString("0.000").Replace(',','.').PadLeft(Length,' ');
					break;
				case 4:
					s=Value.ToString("0.0000").Replace(',','.').PadLeft(Length,' ');
					break;
				case 5:
					s=Value.ToString("0.00000").Replace(',','.').PadLeft(Length,' ');
					break;
			}
			
			if(s.Length>Length)
				throw new Exception("Fehler");
			
			sw.Write(s);
		}

		/// <summary>
		/// Schreibt einen Zeilenumbruch und setzt den ColumnCounter wieder auf 0.
		/// </summary>
		internal void WriteLn()
		{
			sw.WriteLine();
			ColumnCounter=0;
		}
		
	}	
}
