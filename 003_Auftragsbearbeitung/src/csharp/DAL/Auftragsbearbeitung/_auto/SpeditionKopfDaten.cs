/*
 * Wraps one shipping header row. The item class exposes the row's columns as typed properties. It
 * also mirrors the "Speditionsdaten" text column in a 6×4 string array of lines (Zeichen, Anzahl,
 * Inhalt, Gewicht). Setting Speditionsdaten re-parses the text into the array, and setting any
 * line property rewrites the column from the array. The collection class loads a row by ID,
 * Verwaltungsnummer or Lieferscheinnummer through its data adapter. For the number lookups it
 * attaches a blank item when nothing is found, and it converts implicitly to the attached item.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Stammdaten;
using DAL.Kontakt;
using DAL.Auftrag.DBAL;

namespace DAL.Auftrag
{
	public class SpeditionKopfDatenItem : DALItemRow
	{
		/// <summary>
		/// Holds six lines of four cells each. Column 3 is the weight, kept as text in the
		/// "######0.00" format, so zero reads "0.00" and 12.5 reads "12.50".
		/// </summary>
		private String[,] spedblock = 
				{
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")}
				
				};

		#region Construction and Finalization

		/// <summary>
		/// Wraps an existing row and fills the array from its Speditionsdaten column. That column
		/// must hold a string, because a DBNull value fails the String cast in the getter.
		/// </summary>
		public SpeditionKopfDatenItem(DataRow drSpeditionKopfDaten)
			: base(drSpeditionKopfDaten)
		{
			splitspedblock();
		}
					
		/// <summary>
		/// Builds a new row for the given sender. Assigning Speditionsdaten = "" re-splits an empty
		/// text, which leaves every cell at its default. AcceptChanges runs after all the default
		/// assignments.
		/// </summary>
		public SpeditionKopfDatenItem(DataRow drSpeditionKopfDaten, KontaktItemView absender)
			:base(drSpeditionKopfDaten)
		{
			this.Absender = absender;
			this.Empfaenger = "";
			this.Beilagen = "";
			this.Land = absender.Land;
			this.Nach = "";
			this.VerwaltungsNummer = 0;
			this.Lieferscheinnummer = 0;
			this.Von = "";
			this.Speditionsdaten = "";
			AcceptChanges();
		}

		/// <summary>
		/// Builds a blank item for the given Verwaltungsnummer, using KontaktItemView.KeineAdresse
		/// as the sender and empty strings for the text columns.
		/// </summary>
		public SpeditionKopfDatenItem(DataRow drSpeditionKopfDaten, Int32 verwaltungsnummer)
			: base(drSpeditionKopfDaten)
		{ 
			this.Absender = KontaktItemView.KeineAdresse;
			this.Zuname = "";
			this.Empfaenger = "";
			this.Beilagen = "";
			this.Land = "";
			this.Nach = "";
			this.VerwaltungsNummer = verwaltungsnummer;
			this.Von = "";
			this.Speditionsdaten = "";
			AcceptChanges();
		}

		#endregion

		#region Properties

		public Guid AbsenderID
		{
			get { return (Guid) this["KundenID"]; }
			set { this["KundenID"] = value; }
		}

		/// <summary>
		/// Write-only. It stores the contact's ID in KundenID and copies its address fields into
		/// the row. A null contact throws on the first member access.
		/// </summary>
		public KontaktItemView Absender
		{
			set
			{
				this["KundenID"] = value.ID;
				this.Anrede = value.Anrede;
				this.Name2 = value.Name2;
				this.Name3 = value.Name3;
				this.Land = value.Land;
				this.Ort = value.Ort;
				this.PLZ = value.PLZ;
				this.Strasse = value.Strasse;
				this.Vorname = value.Vorname;
				this.Zuname = value.Zuname;
			}
		}

		public Int32 VerwaltungsNummer
		{
			get { return (Int32) this["Verwaltungsnummer"]; }
			set { this["Verwaltungsnummer"] = value; }
		}

		public Int32 Lieferscheinnummer
		{
			get { return (Int32) this["Lieferscheinnummer"]; }
			set { this["Lieferscheinnummer"] = value; }
		}

		public String Anrede
		{
			get { return (String) this["Anrede"]; }
			set { this["Anrede"] = value; }
		}

		public String Zuname
		{
			get { return (String) this["Zuname"]; }
			set { this["Zuname"] = value; }
		}

		public String Vorname
		{
			get { return (String) this["Vorname"]; }
			set { this["Vorname"] = value; }
		}

		public String Strasse
		{
			get { return (String) this["Strasse"]; }
			set { this["Strasse"] = value; }
		}

		public String Land
		{
			get { return (String) this["Land"]; }
			set { this["Land"] = value; }
		}

		public String PLZ
		{
			get { return (String) this["PLZ"]; }
			set { this["PLZ"] = value; }
		}

		public String Ort
		{
			get { return (String) this["Ort"]; }
			set { this["Ort"] = value; }
		}

		public String Name2
		{
			get { return (String) this["Name2"]; }
			set { this["Name2"] = value; }
		}

		public String Name3
		{
			get { return (String) this["Name3"]; }
			set { this["Name3"] = value; }
		}

		public String Empfaenger
		{
			get { return (String) this["Empfaenger"]; }
			set { this["Empfaenger"] = value; }
		}

		public String Von
		{
			get { return (String) this["Von"]; }
			set { this["Von"] = value; }
		}

		public String Nach
		{
			get { return (String) this["Nach"]; }
			set { this["Nach"] = value; }
		}

		public String Beilagen
		{
			get { return (String) this["Beilagen"]; }
			set { this["Beilagen"] = value; }
		}

		/// <summary>
		/// Writes the column first and then re-parses it, so the array matches the text after every
		/// assignment.
		/// </summary>
		public String Speditionsdaten
		{
			get { return (String) this["Speditionsdaten"]; }
			set 
            { 
                this["Speditionsdaten"] = value;
                splitspedblock();
            }
		}

        public String Zeichen1
        {
            get { return spedblock[0,0]; }
            set { spedblock[0,0] = value; joinspedblock(); }
        }

        public String Anzahl1
        {
            get { return spedblock[0,1]; }
            set { spedblock[0,1] = value; joinspedblock(); }
        }

        public String Inhalt1
        {
            get { return spedblock[0,2]; }
            set { spedblock[0,2] = value; joinspedblock(); }
        }

        public Double Gewicht1
        {
            get { return Convert.ToDouble(spedblock[0,3].Trim()); }
            set { spedblock[0,3] = value.ToString("######0.00"); joinspedblock(); }
        }
        public String Zeichen2
        {
            get { return spedblock[1,0]; }
            set { spedblock[1,0] = value; joinspedblock(); }
        }

        public String Anzahl2
        {
            get { return spedblock[1,1]; }
            set { spedblock[1,1] = value; joinspedblock(); }
        }

        public String Inhalt2
        {
            get { return spedblock[1,2]; }
            set { spedblock[1,2] = value; joinspedblock(); }
        }

        public Double Gewicht2
        {
            get { return Convert.ToDouble(spedblock[1,3].Trim()); }
            set { spedblock[1,3] = value.ToString("######0.00"); joinspedblock(); }
        }
        public String Zeichen3
        {
            get { return spedblock[2,0]; }
            set { spedblock[2,0] = value; joinspedblock(); }
        }

        public String Anzahl3
        {
            get { return spedblock[2,1]; }
            set { spedblock[2,1] = value; joinspedblock(); }
        }

        public String Inhalt3
        {
            get { return spedblock[2,2]; }
            set { spedblock[2,2] = value; joinspedblock(); }
        }

        public Double Gewicht3
        {
            get { return Convert.ToDouble(spedblock[2,3].Trim()); }
            set { spedblock[2,3] = value.ToString("######0.00"); joinspedblock(); }
        }
        public String Zeichen4
        {
            get { return spedblock[3,0]; }
            set { spedblock[3,0] = value; joinspedblock(); }
        }

        public String Anzahl4
        {
            get { return spedblock[3,1]; }
            set { spedblock[3,1] = value; joinspedblock(); }
        }

        public String Inhalt4
        {
            get { return spedblock[3,2]; }
            set { spedblock[3,2] = value; joinspedblock(); }
        }

        public Double Gewicht4
        {
            get { return Convert.ToDouble(spedblock[3,3].Trim()); }
            set { spedblock[3,3] = value.ToString("######0.00"); joinspedblock(); }
        }
        public String Zeichen5
        {
            get { return spedblock[4,0]; }
            set { spedblock[4,0] = value; joinspedblock(); }
        }

        public String Anzahl5
        {
            get { return spedblock[4,1]; }
            set { spedblock[4,1] = value; joinspedblock(); }
        }

        public String Inhalt5
        {
            get { return spedblock[4,2]; }
            set { spedblock[4,2] = value; joinspedblock(); }
        }

        public Double Gewicht5
        {
            get { return Convert.ToDouble(spedblock[4,3].Trim()); }
            set { spedblock[4,3] = value.ToString("######0.00"); joinspedblock(); }
        }
        public String Zeichen6
        {
            get { return spedblock[5,0]; }
            set { spedblock[5,0] = value; joinspedblock(); }
        }

        public String Anzahl6
        {
            get { return spedblock[5,1]; }
            set { spedblock[5,1] = value; joinspedblock(); }
        }

        public String Inhalt6
        {
            get { return spedblock[5,2]; }
            set { spedblock[5,2] = value; joinspedblock(); }
        }

        public Double Gewicht6
        {
            get { return Convert.ToDouble(spedblock[5,3].Trim()); }
            set { spedblock[5,3] = value.ToString("######0.00"); joinspedblock(); }
        }

        /// <summary>
        /// Sums the six line weights read from the array; for weights 1.5 and 2.25 with the rest
        /// "0.00" it returns 3.75. It throws if any weight cell does not parse.
        /// </summary>
        public Double TotalGewicht
        {
            get { return Gewicht1+Gewicht2+Gewicht3+Gewicht4+Gewicht5+Gewicht6; }
        }

        #endregion

        #region Helper Routines

        /// <summary>
        /// Concatenates the 24 cells row by row, each followed by "\n". A first line
        /// "A","2","Kisten","12.50" starts the text as "A\n2\nKisten\n12.50\n". It writes through
        /// the indexer rather than the Speditionsdaten property, so no re-split follows.
        /// </summary>
        private void joinspedblock()
        {
            string sp = "";
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                   sp = sp + spedblock[i,j] + "\n"; 
                }
            }
            this["Speditionsdaten"] = sp;
        }

        /// <summary>
        /// Parses the newline-separated text back into the array in the order joinspedblock writes
        /// it. Text produced by joinspedblock splits into 25 pieces, because the trailing "\n"
        /// yields a final empty piece.
        /// </summary>
        private void splitspedblock()
        {
            String []str;

            str = Speditionsdaten.Split(new Char [] {'\n'});
            // spedblkBld is this instance, so the next assignment replaces the field with a fresh
            // default array. Cells missing from the text then fall back to empty strings and
            // "0.00".
            SpeditionKopfDatenItem spedblkBld = this;
            String[,] utility = 
				{
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")} ,
					{"", "", "", 0.ToString("######0.00")}
				
				};
            spedblkBld.spedblock = utility;
            int i,k,ltot;

            i = 0;
            k = 0;
            ltot = 0;
            while (ltot < str.Length)
			{
                // Blank or whitespace-only pieces keep the default, so an empty weight stays
                // "0.00" and still parses. Other pieces are stored untrimmed.
                if (str[ltot].Trim().Length != 0)
					spedblock[i,k] = str[ltot];
                // k walks the four columns of a line. After column 3 it wraps to 0 and i advances
                // to the next line.
                k++;
                if (k > 3)
				{
                    k = 0;
                    i++;
                }
                // Stops after the 24th cell, so the trailing empty piece and any further lines are
                // ignored.
                if (i > 5)
                   break;

                ltot++;
            }

        }

        #endregion
    }

    /// <summary>
    /// Uses an adapter created from the company master data's server connection and table names.
    /// </summary>
    public class SpeditionKopfDaten : DALItem
    {
        #region Construction and Finalization

        private FirmenStammdaten FirmenStammdaten;

        /// <summary>
        /// Keeps the company master data in a field. The adapter itself is created in the base
        /// constructor call.
        /// </summary>
        public SpeditionKopfDaten(FirmenStammdaten FirmenStammdaten)

            : base(new SpeditionKopfDatenDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
        {
            this.FirmenStammdaten= FirmenStammdaten; 
        }
		
		#endregion

        #region New

        /// <summary>
        /// Clears any loaded data and loads the schema, so DefaultTable.NewRow has the table's
        /// columns. It then attaches a blank item carrying the given number.
        /// </summary>
        public void New(Int32 Nummer)
        {
            Clear();
            FillSchema();
            Attach(new SpeditionKopfDatenItem(DefaultTable.NewRow(), Nummer));
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Reloads by the item's ID. When Fill finds nothing, it returns after Clear with no new
        /// item attached, unlike the number-based overloads.
        /// </summary>
        public void Refresh(SpeditionKopfDatenItem SpeditionKopfDaten)
        {
            Clear();

            SpeditionKopfDatenDataAdapter da = (SpeditionKopfDatenDataAdapter) base.da;
            da.SetupFetch(SpeditionKopfDaten.ID);

            if (!Fill())
                return;

            SetupSpeditionKopfDaten();
        }
        
        /// <summary>
        /// Fetches by delivery note number. If nothing is found, it attaches a blank item with
        /// Verwaltungsnummer 0.
        /// </summary>
        public void RefreshLieferschein(Int32 lieferscheinnummer)
        {
            Clear();

            SpeditionKopfDatenDataAdapter da = (SpeditionKopfDatenDataAdapter) base.da;
            da.SetupFetchLieferschein(lieferscheinnummer);

            if (!Fill())
            {
                New(0);
                return;
            }
            SetupSpeditionKopfDaten();
        }

        /// <summary>
        /// Fetches by Verwaltungsnummer. If nothing is found, it attaches a blank item carrying the
        /// requested number, so the caller always ends up with an item.
        /// </summary>
        public void Refresh(Int32 verwaltungsnummer)
        {
            Clear();

            SpeditionKopfDatenDataAdapter da = (SpeditionKopfDatenDataAdapter) base.da;
            da.SetupFetch(verwaltungsnummer);

            if (!Fill())
            {
                New(verwaltungsnummer);
                return;
            }
            SetupSpeditionKopfDaten();

        }
        #endregion

        #region Private Routines

        /// <summary>
        /// Wraps only the first fetched row; any further rows in DefaultTable are not attached.
        /// </summary>
        private void SetupSpeditionKopfDaten()
        {
            Attach(new SpeditionKopfDatenItem(DefaultTable.Rows[0]));
        }

        /// <summary>
        /// Lets a SpeditionKopfDaten be used where an item is expected by casting the attached
        /// _DALItem.
        /// </summary>
        public static implicit operator SpeditionKopfDatenItem(SpeditionKopfDaten obj)
        {
            return (SpeditionKopfDatenItem) obj._DALItem;
        }
        #endregion
        }
}
