/*
 * Validates UID numbers by country. Check normalises the input with Format, picks a country from
 * the two-letter prefix via GetEUStaat, then runs that country's routine. Each routine reads fixed
 * positions of the normalised string, where indexes 0–1 are the prefix, and builds its sum with
 * GewichteteSumme, GewichteteQuersumme or Mod11. Countries without a routine, and unknown
 * prefixes, go to KeineUIDNrPrüfung, which accepts any input. Short or non-numeric input throws
 * inside a routine, and Check turns that into false.
 */
using System;

namespace DAL.Common
{
	public enum EUStaat {KeineUIDNrPrüfung,Andorra,Belgien,Bulgarien,Dänemark,Deutschland,Estland,Finnland,Frankreich,
							Gibraltar,Griechenland,Großbritannien,Irland,Island,Italien,Lettland,Litauen,Luxemburg,Malta,Niederlande,
							Norwegen,Österreich,Polen,Portugal,Rumänien,Schweden,Schweiz,Slowakei,Slowenien,Spanien,Tschechien,Ungarn,Zypern}	
	public class UID
	{
		/// <summary>
		/// Null, a string shorter than two characters, or any exception in a routine yields false.
		/// </summary>
		public static bool Check(string UIDNr)
		{
			try
			{
				UIDNr=Format(UIDNr);
				if(UIDNr.Length<2) return false;
				string Staat=UIDNr.Substring(0,2);
				switch(GetEUStaat(UIDNr))
				{
					case EUStaat.KeineUIDNrPrüfung : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Andorra : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Belgien : return Belgien(UIDNr);
					case EUStaat.Bulgarien : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Dänemark : return Dänemark(UIDNr);
					case EUStaat.Deutschland : return Deutschland(UIDNr);
					case EUStaat.Estland : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Finnland : return Finnland(UIDNr);  
					case EUStaat.Frankreich : return Frankreich(UIDNr);
					case EUStaat.Gibraltar : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Griechenland : return Griechenland(UIDNr);
					case EUStaat.Großbritannien : return Großbritannien(UIDNr);
					case EUStaat.Irland : return Irland(UIDNr);
					case EUStaat.Island : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Italien : return Italien(UIDNr);
					case EUStaat.Lettland : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Litauen : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Luxemburg : return Luxemburg(UIDNr);
					case EUStaat.Malta : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Niederlande : return Niederlande(UIDNr);
					case EUStaat.Norwegen : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Österreich : return Österreich(UIDNr);
					case EUStaat.Polen : return Polen(UIDNr);
					case EUStaat.Portugal : return Portugal(UIDNr);
					case EUStaat.Rumänien : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Schweden : return Schweden(UIDNr);
					case EUStaat.Schweiz : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Slowakei : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Slowenien : return Slowenien(UIDNr);
					case EUStaat.Spanien : return Spanien(UIDNr);
					case EUStaat.Tschechien : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Ungarn : return KeineUIDNrPrüfung(UIDNr);
					case EUStaat.Zypern : return KeineUIDNrPrüfung(UIDNr);
				} 
			} 
			catch(Exception)
			{
			}
			return false;
		}
		/// <summary>
		/// Null or a string shorter than two characters throws inside the try, and that case, like
		/// any unlisted prefix, yields KeineUIDNrPrüfung.
		/// </summary>
		public static EUStaat GetEUStaat(string UIDNr)
		{
			try 
			{
				UIDNr=Format(UIDNr);
				string Staat=UIDNr.Substring(0,2);
				switch(Staat)
				{
					case "AD" : return EUStaat.Andorra;
					case "BE" : return EUStaat.Belgien;
					case "BG" : return EUStaat.Bulgarien;
					case "DK" : return EUStaat.Dänemark;
					case "DE" : return EUStaat.Deutschland;
					case "EE" : return EUStaat.Estland;
					case "FI" : return EUStaat.Finnland;
					case "FR" : return EUStaat.Frankreich;
					case "GI" : return EUStaat.Gibraltar;
					case "EL" : return EUStaat.Griechenland;
					case "GB" : return EUStaat.Großbritannien;
					case "IE" : return EUStaat.Irland;
					case "IS" : return EUStaat.Island;
					case "IT" : return EUStaat.Italien;
					case "LV" : return EUStaat.Lettland;
					case "LT" : return EUStaat.Litauen;
					case "LU" : return EUStaat.Luxemburg;
					case "MT" : return EUStaat.Malta;
					case "NL" : return EUStaat.Niederlande;
					case "NO" : return EUStaat.Norwegen;
					case "AT" : return EUStaat.Österreich;
					case "PL" : return EUStaat.Polen;
					case "PT" : return EUStaat.Portugal;
					case "RO" : return EUStaat.Rumänien;
					case "SE" : return EUStaat.Schweden;
					case "CH" : return EUStaat.Schweiz;
					case "SK" : return EUStaat.Slowakei;
					case "SI" : return EUStaat.Slowenien;
					case "ES" : return EUStaat.Spanien;
					case "CZ" : return EUStaat.Tschechien;
					case "HU" : return EUStaat.Ungarn;
					case "CY" : return EUStaat.Zypern;
				}
			} 
			catch(Exception)
			{
			}
			return EUStaat.KeineUIDNrPrüfung;
		}
		public static string Format(string UIDNr)
		{
			// Only spaces are removed; other separators such as dots stay and later make int.Parse
			// fail.
			return UIDNr.Replace(" ","").ToUpper();
		}
		/// <summary>
		/// Multiplies the first Faktoren.Length digits of s by their factors and adds them, e.g.
		/// "123" with {1,2,3} gives 1+4+9=14. A non-digit throws FormatException.
		/// </summary>
		private static int GewichteteSumme(string s,int[] Faktoren)
		{
			int n=0;
			for(int i=0;i<Faktoren.Length;i++)
			{
				n+=int.Parse(s.Substring(i,1))*Faktoren[i];
			}
			return n;
		}
		/// <summary>
		/// Adds the digit sums of each product, e.g. digit 7 times 2 is 14, counted as 1+4=5.
		/// j/10+j%10 is a digit sum only for products below 100.
		/// </summary>
		private static int GewichteteQuersumme(string s,int[] Faktoren)
		{
			int n=0;
			for(int i=0;i<Faktoren.Length;i++)
			{
				int j=int.Parse(s.Substring(i,1))*Faktoren[i]; 
				n+=j/10+j%10;
			}
			return n;
		}
		/// <summary>
		/// Returns 11 minus the remainder, with both 11 and 10 mapped to 0: sum 25 gives 25%11=3,
		/// so 8; sum 22 gives 0.
		/// </summary>
		private static int Mod11(int Prüfsumme)
		{
			Prüfsumme=11-(int)(Prüfsumme%11);
			Prüfsumme=Prüfsumme==11 ? 0 : Prüfsumme;
			Prüfsumme=Prüfsumme==10 ? 0 : Prüfsumme;
			return Prüfsumme;
		}
		/// <summary>
		/// Lengths 11 and 12 take 7 or 8 digits plus two check digits; any other length leaves
		/// Check at -1, which never matches. Example: 1234567%97=48, so the check must be 49.
		/// </summary>
		private static bool Belgien(string UIDNr)
		{
			int Number=0;
			int Check=-1;
			if(UIDNr.Length==11)
			{
				Number=int.Parse(UIDNr.Substring(2,7));
				Check=int.Parse(UIDNr.Substring(9,2));
			}
			if(UIDNr.Length==12)
			{
				Number=int.Parse(UIDNr.Substring(2,8));
				Check=int.Parse(UIDNr.Substring(10,2));
			}
			int Prüfsumme=97-(int)(Number%97);
			return Check==Prüfsumme;
		}
		private static bool Dänemark(string UIDNr)
		{
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,7),new int[]{2,7,6,5,4,3,2});
			int Check=int.Parse(UIDNr.Substring(9,1));
			return Check==Mod11(Prüfsumme);
		}
		/// <summary>
		/// Folds the eight digits at indexes 2–9 one by one, starting from 10; for first digit 1
		/// the value becomes (11%10)*2%11=2. Mod11 of the result must equal the digit at index 10.
		/// </summary>
		private static bool Deutschland(string UIDNr)
		{
			int Prüfsumme=10;
			for(int i=0;i<8;i++)
			{
				int Ziffer=int.Parse(UIDNr.Substring(2+i,1));
				Prüfsumme+=Ziffer;
				Prüfsumme%=10;
				Prüfsumme=Prüfsumme==0 ? 10 : Prüfsumme;
				Prüfsumme*=2;
				Prüfsumme%=11;
			}
			int Check=int.Parse(UIDNr.Substring(10,1));
			return Check==Mod11(Prüfsumme);
		}
		private static bool Finnland(string UIDNr)
		{
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,7),new int[]{7,9,10,5,8,4,2});
			int Check=int.Parse(UIDNr.Substring(9,1));
			return Check==Mod11(Prüfsumme);
		}
		private static bool Frankreich(string UIDNr)
		{
			// Indexes 2–3 are skipped, and the eight characters at 4–11 must be digits.
			int Prüfsumme=GewichteteQuersumme(UIDNr.Substring(4,8),new int[]{1,2,1,2,1,2,1,2});
			int Prüfziffer=10-Prüfsumme%10;
			Prüfziffer=Prüfziffer==10 ? 0 : Prüfziffer;
			int Check=int.Parse(UIDNr.Substring(12,1));
			return Check==Prüfziffer;

		}
		private static bool Griechenland(string UIDNr)
		{
			// Weights are powers of two, and a remainder of 10 counts as 0.
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,8),new int[]{256,128,64,32,16,8,4,2});
			int Check=int.Parse(UIDNr.Substring(10,1));
			Prüfsumme%=11;
			Prüfsumme=Prüfsumme==10 ? 0 : Prüfsumme;
			return Check==Prüfsumme;
		}
		private static bool Großbritannien(string UIDNr)
		{
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,7),new int[]{8,7,6,5,4,3,2});
			int Check=int.Parse(UIDNr.Substring(9,2));
			// The two digits at indexes 9–10 must equal 97 minus the remainder, so they fall in
			// 1–97.
			return Check==97-Prüfsumme%97;
		}
		private static bool Irland(string UIDNr)
		{
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,7),new int[]{8,7,6,5,4,3,2});
			Prüfsumme%=23;
			Prüfsumme=Prüfsumme==0 ? 23 : Prüfsumme;
			// Adding 64 turns remainders 1–23 into 'A'–'W'; remainder 0 is treated as 23, giving
			// 'W'.
			char Check=Convert.ToChar(Prüfsumme+64);
			return UIDNr[9]==Check;
		}
		private static bool Italien(string UIDNr)
		{
			// Ten digits at indexes 2–11, with the check digit at index 12.
			int Prüfsumme=GewichteteQuersumme(UIDNr.Substring(2,10),new int[]{1,2,1,2,1,2,1,2,1,2});
			int Prüfziffer=10-Prüfsumme%10;
			Prüfziffer=Prüfziffer==10 ? 0 : Prüfziffer;
			int Check=int.Parse(UIDNr.Substring(12,1));
			return Check==Prüfziffer;
		}
		private static bool Luxemburg(string UIDNr)
		{
			// Accepts any input.
			return true;
		}
		private static bool Niederlande(string UIDNr)
		{
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,8),new int[]{9,8,7,6,5,4,3,2});
			Prüfsumme%=11;
			Prüfsumme=Prüfsumme==10 ? 0 : Prüfsumme;
			int Check=int.Parse(UIDNr.Substring(10,1));
			// Besides the check digit at index 10, index 11 must be 'B' and indexes 12–13 a number
			// above 0.
			if(UIDNr[11]!='B')
				return false;

			int ZweigstellenNr=int.Parse(UIDNr.Substring(12,2));
			if(ZweigstellenNr<=0)
				return false;

			return Check==Prüfsumme;

		}
		private static bool Österreich(string UIDNr)
		{
			// Index 2 must be 'U'; the seven digits after it are summed, and 4 is added before
			// taking the last digit.
			if(UIDNr[2]!='U')
				return false;
			int Prüfsumme=GewichteteQuersumme(UIDNr.Substring(3,7),new int[]{1,2,1,2,1,2,1});
			Prüfsumme=10-(Prüfsumme+4)%10;
			Prüfsumme=Prüfsumme==10 ? 0 : Prüfsumme;
			int Check=int.Parse(UIDNr.Substring(10,1));
			return Check==Prüfsumme;
		}
		private static bool Polen(string UIDNr)
		{
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,9),new int[]{6,5,7,2,3,4,5,6,7});
			Prüfsumme%=11;
			Prüfsumme=Prüfsumme==10 ? 0 : Prüfsumme;
			int Check=int.Parse(UIDNr.Substring(11,1));
			return Check==Prüfsumme;
		}
		private static bool Portugal(string UIDNr)
		{
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,8),new int[]{9,8,7,6,5,4,3,2});
			int Check=int.Parse(UIDNr.Substring(10,1));
			return Check==Mod11(Prüfsumme);
		}
		/// <summary>
		/// The check digit sits at index 11, and the two digits at 12–13 must be above 0.
		/// </summary>
		private static bool Schweden(string UIDNr)
		{
			int Prüfsumme=GewichteteQuersumme(UIDNr.Substring(2,9),new int[]{2,1,2,1,2,1,2,1,2});
			Prüfsumme=10-Prüfsumme%10;
			Prüfsumme=Prüfsumme==10 ? 0 : Prüfsumme;
			int Check=int.Parse(UIDNr.Substring(11,1));
			int ZweigstellenNr=int.Parse(UIDNr.Substring(12,2));
			if(ZweigstellenNr<=0)
				return false;
			return Check==Prüfsumme;
		}
		private static bool Slowenien(string UIDNr)
		{
			int Prüfsumme=GewichteteSumme(UIDNr.Substring(2,7),new int[]{8,7,6,5,4,3,2});
			int Check=int.Parse(UIDNr.Substring(9,1));
			return Check==Mod11(Prüfsumme);
		}
		private static bool Spanien(string UIDNr)
		{
			// With a letter at index 2, indexes 3–9 are summed and index 10 checked; otherwise
			// indexes 2–9 must parse as a number and index 10 must be a letter.
			if(Char.IsLetter(UIDNr[2]))
			{
				int Prüfsumme=GewichteteQuersumme(UIDNr.Substring(3,7),new int[]{2,1,2,1,2,1,2});
				Prüfsumme=10-Prüfsumme%10;
				Prüfsumme=Prüfsumme==10 ? 0 : Prüfsumme;
				int Check=int.Parse(UIDNr.Substring(10,1));
				return Check==Prüfsumme;
			}
			else
			{
				int Prüfsumme=int.Parse(UIDNr.Substring(2,8));
				return Char.IsLetter(UIDNr[10]);
			}
		}
		//Keine UIDNr überprüfung möglich
		private static  bool KeineUIDNrPrüfung(string UIDNr)
		{
			return true;
		}
	}
}
