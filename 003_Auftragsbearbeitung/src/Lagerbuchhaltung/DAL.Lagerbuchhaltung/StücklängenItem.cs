/*
 * Wraps one Stücklängen data row with typed properties over its columns: an article, a Nummer, a
 * Bezeichnung, a gross weight and fifteen numbered slots that each pair a piece count with a
 * Menge. One constructor wraps a row already loaded from the database, the other fills a detached
 * new row with starting values. GesamtMenge and Text are computed on each read from the slot
 * columns, not stored. Several property names differ from their columns: the Stück properties read
 * Stueck columns and BruttoGewicht reads Gewicht.
 */
using System.Data;
using DAL.Artikel;
using DAL.Stammdaten;
using DAL.Common;

namespace DAL.Lagerbuchhaltung
{
    public class StücklängenItem : DALItemRow
    {
        #region Konstruktoren

        /// <summary>
        /// Wraps an existing row: the asserts, active in debug builds only, require it to be
        /// attached and neither newly added nor deleted, as a row filled from a query would be.
        /// </summary>
        public StücklängenItem(DataRow drStücklängen, ArtikelItemView Artikel) : base(drStücklängen)
        {
            System.Diagnostics.Debug.Assert(drStücklängen.RowState != DataRowState.Detached);
            System.Diagnostics.Debug.Assert(drStücklängen.RowState != DataRowState.Added);
            System.Diagnostics.Debug.Assert(drStücklängen.RowState != DataRowState.Deleted);

            this.Artikel = Artikel;
            AcceptChanges();
        }

        /// <summary>
        /// Builds a new entry on a row from NewRow, which must still be detached. Gewicht and all
        /// fifteen Stueck and Menge columns are set to zero so that the int and double casts in the
        /// getters, GesamtMenge and Text find numbers in every slot.
        /// </summary>
        public StücklängenItem(DataRow drStücklängen, ArtikelItemView Artikel, int Nummer, string Bezeichnung) : base(drStücklängen)
        {
            System.Diagnostics.Debug.Assert(drStücklängen.RowState == DataRowState.Detached);

            this.Nummer = Nummer;
            this.Artikel = Artikel;
            this.Bezeichnung = Bezeichnung;
            this.BruttoGewicht = 0;
            // i runs from 1 to 15, one pass per slot; the same bounds appear in GesamtMenge and
            // Text, so all three must change together if the slot count changes.
            for(int i=1; i<16; i++)
            {
                base["Stueck" + i.ToString()] = 0;
                base["Menge" + i.ToString()] = 0.0;
            }
            AcceptChanges();
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Reads and writes the ArtikelID column, typed as ArtikelItemView rather than as an id.
        /// </summary>
        public ArtikelItemView Artikel
		{
			get
            {
                return (ArtikelItemView)base["ArtikelID"]; 
            }
			set 
            {
                base["ArtikelID"] = value; 
            }
		}

        /// <summary>
        /// Stücklängen assigns it from the table-wide maximum plus one, not per article.
        /// </summary>
        public int Nummer
		{
			get
            {
                return (int)base["Nummer"]; 
            }
			set 
            {
                base["Nummer"] = value; 
            }
		}

        /// <summary>
        /// Stücklängen builds it as a text stem, a space and the Nummer, and strips trailing digits
        /// and spaces to recover the stem.
        /// </summary>
        public string Bezeichnung
		{
			get
            {
                return (string)base["Bezeichnung"]; 
            }
			set 
            {
                base["Bezeichnung"] = value; 
            }
		}

        /// <summary>
        /// Slot 1 of 15; each Stück n counts pieces and the matching Menge n is the amount per
        /// piece, as GesamtMenge multiplies them.
        /// </summary>
        public int Stück1
		{
			get
            {
                return (int)base["Stueck1"]; 
            }
			set 
            {
                base["Stueck1"] = value; 
            }
		}

        /// <summary>
        /// Paired with Stück1; the new-row constructor writes 0.0 here, a double, so this double
        /// cast finds the expected type.
        /// </summary>
        public double Menge1
        {
			get
            {
                return (double)base["Menge1"]; 
            }
			set 
            {
                base["Menge1"] = value; 
            }
		}

        public int Stück2
        {
			get
            {
                return (int)base["Stueck2"]; 
            }
			set 
            {
                base["Stueck2"] = value; 
            }
		}

        public double Menge2
        {
			get
            {
                return (double)base["Menge2"]; 
            }
			set 
            {
                base["Menge2"] = value; 
            }
		}

        public int Stück3
        {
			get
            {
                return (int)base["Stueck3"]; 
            }
			set 
            {
                base["Stueck3"] = value; 
            }
		}

        public double Menge3
        {
			get
            {
                return (double)base["Menge3"]; 
            }
			set 
            {
                base["Menge3"] = value; 
            }
		}

        public int Stück4
		{
			get
            {
                return (int)base["Stueck4"]; 
            }
			set 
            {
                base["Stueck4"] = value; 
            }
		}

        public double Menge4
		{
			get
            {
                return (double)base["Menge4"]; 
            }
			set 
            {
                base["Menge4"] = value; 
            }
		}

        public int Stück5
        {
			get
            {
                return (int)base["Stueck5"]; 
            }
			set 
            {
                base["Stueck5"] = value; 
            }
		}

        public double Menge5
        {
			get
            {
                return (double)base["Menge5"]; 
            }
			set 
            {
                base["Menge5"] = value; 
            }
		}

        public int Stück6
        {
			get
            {
                return (int)base["Stueck6"]; 
            }
			set 
            {
                base["Stueck6"] = value; 
            }
		}

        public double Menge6
        {
			get
            {
                return (double)base["Menge6"]; 
            }
			set 
            {
                base["Menge6"] = value; 
            }
		}

        public int Stück7
        {
			get
            {
                return (int)base["Stueck7"]; 
            }
			set 
            {
                base["Stueck7"] = value; 
            }
		}

        public double Menge7
        {
			get
            {
                return (double)base["Menge7"]; 
            }
			set 
            {
                base["Menge7"] = value; 
            }
		}

        public int Stück8
		{
			get
            {
                return (int)base["Stueck8"]; 
            }
			set 
            {
                base["Stueck8"] = value; 
            }
		}

        public double Menge8
		{
			get
            {
                return (double)base["Menge8"]; 
            }
			set 
            {
                base["Menge8"] = value; 
            }
		}

        public int Stück9
        {
			get
            {
                return (int)base["Stueck9"]; 
            }
			set 
            {
                base["Stueck9"] = value; 
            }
		}

        public double Menge9
        {
			get
            {
                return (double)base["Menge9"]; 
            }
			set 
            {
                base["Menge9"] = value; 
            }
		}

        public int Stück10
        {
			get
            {
                return (int)base["Stueck10"]; 
            }
			set 
            {
                base["Stueck10"] = value; 
            }
		}

        public double Menge10
        {
			get
            {
                return (double)base["Menge10"]; 
            }
			set 
            {
                base["Menge10"] = value; 
            }
		}

        public int Stück11
        {
			get
            {
                return (int)base["Stueck11"]; 
            }
			set 
            {
                base["Stueck11"] = value; 
            }
		}

        public double Menge11
        {
			get
            {
                return (double)base["Menge11"]; 
            }
			set 
            {
                base["Menge11"] = value; 
            }
		}

        public int Stück12
		{
			get
            {
                return (int)base["Stueck12"]; 
            }
			set 
            {
                base["Stueck12"] = value; 
            }
		}

        public double Menge12
		{
			get
            {
                return (double)base["Menge12"]; 
            }
			set 
            {
                base["Menge12"] = value; 
            }
		}

        public int Stück13
        {
			get
            {
                return (int)base["Stueck13"]; 
            }
			set 
            {
                base["Stueck13"] = value; 
            }
		}

        public double Menge13
        {
			get
            {
                return (double)base["Menge13"]; 
            }
			set 
            {
                base["Menge13"] = value; 
            }
		}

        public int Stück14
        {
			get
            {
                return (int)base["Stueck14"]; 
            }
			set 
            {
                base["Stueck14"] = value; 
            }
		}

        public double Menge14
        {
			get
            {
                return (double)base["Menge14"]; 
            }
			set 
            {
                base["Menge14"] = value; 
            }
		}

        public int Stück15
        {
			get
            {
                return (int)base["Stueck15"]; 
            }
			set 
            {
                base["Stueck15"] = value; 
            }
		}

        /// <summary>
        /// Last slot; Stück15 and Menge15 close the range that the loops cover with i&lt;16.
        /// </summary>
        public double Menge15
        {
			get
            {
                return (double)base["Menge15"]; 
            }
			set 
            {
                base["Menge15"] = value; 
            }
		}

        /// <summary>
        /// Maps to the Gewicht column and plays no part in GesamtMenge.
        /// </summary>
        public double BruttoGewicht
        {
            get
            {
                return (double)base["Gewicht"];
            }
            set
            {
                base["Gewicht"] = value;
            }
        }

        /// <summary>
        /// Sums Stück times Menge over all fifteen slots, the int count widened to double. Example:
        /// Stück1 3 with Menge1 2.0 and Stück2 2 with Menge2 1500.0, all other slots zero, give 6 +
        /// 3000 = 3006.
        /// </summary>
        public double GesamtMenge
        {
            get
            {
                double GesamtMeter = 0.0;
                for(int i=1; i<16; i++) GesamtMeter = GesamtMeter + (int)base["Stueck"  + i.ToString()] * (double)base["Menge" + i.ToString()];
                return GesamtMeter;
            }
        }

        /// <summary>
        /// One-line summary: Nummer, Bezeichnung, the total in brackets, then count and Menge for
        /// each slot whose Stück is not zero; slots with Stück 0 are skipped even if Menge is set.
        /// </summary>
        public string Text
        {
            get
            {
                string Ergebnis = Nummer.ToString() + " " + Bezeichnung + " (= " + GesamtMenge.ToString() + ") ";
                for(int i=1; i<16; i++)
                {
                    int Stücknummer = (int)base["Stueck"  + i.ToString()];
                    double Stücklänge = (double)base["Menge" + i.ToString()];

                    // Menge is formatted with "#,#": no decimals and the current culture's group
                    // separator, so 1500.0 prints as 1,500 under an English culture and a value
                    // below 0.5 prints as nothing. With the example above and Nummer 41,
                    // Bezeichnung "Rolle 41", the result is "41 Rolle 41 (= 3006)  3 2 2 1,500".
                    if(Stücknummer != 0)
                        Ergebnis = Ergebnis + " " + Stücknummer.ToString() + " " + Stücklänge.ToString("#,#");
                }
                return Ergebnis;
            }
        }

        #endregion
    }
}
