/*
 * Loads or creates one Stücklängen entry and hands it out as a StücklängenItem through the
 * implicit conversion. New and Copy number the entry with the table-wide maximum Nummer plus one
 * and rebuild its Bezeichnung as a text stem followed by that number. Refresh reloads an entry by
 * ID through the data adapter.
 */
using System;
using DAL.Stammdaten;
using DAL.Artikel;
using DAL.Common;
using DAL.Lagerbuchhaltung.DBAL;

namespace DAL.Lagerbuchhaltung
{
    public class Stücklängen : DALItem
    {
        #region Felder

        private FirmenStammdaten FirmenStammdaten;
        
        #endregion

        #region Konstruktoren

		public Stücklängen(FirmenStammdaten FirmenStammdaten) : base(new StücklängenDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
		{
            this.FirmenStammdaten = FirmenStammdaten;
		}

        #endregion

        #region DB Funktionen

        /// <summary>
        /// Attach must run before the cast to StücklängenItem, because the implicit operator
        /// returns the attached item.
        /// </summary>
        public void New(ArtikelItemView Artikel, int Nummer, string Bezeichnung)
		{
			Clear();
			FillSchema(); 
            Attach(new StücklängenItem(DefaultTable.NewRow(), Artikel, Nummer, Bezeichnung));

            StücklängenItem Stücklängen = (StücklängenItem)this;
            Stücklängen.Nummer = GetNextStücklängenNummer();
            // Example: the article's last Bezeichnung is "Rolle 12" and the highest Nummer is 40,
            // so the entry gets Nummer 41 and Bezeichnung "Rolle 41"; with no earlier entry for
            // the article it becomes "keine 41".
            Stücklängen.Bezeichnung =  GetNextStücklängenBezeichnung(Artikel) + " " + Stücklängen.Nummer.ToString(); 
		}
      
        public void Refresh(StücklängenItemView Stücklängen)
		{
			Clear();
            StücklängenDataAdapter da = (StücklängenDataAdapter)this.da;
            da.SetupFetch(Stücklängen.ID);
            // When Fill reports nothing loaded, the object stays cleared with no item attached.
            if(!Fill()) return;
            SetupStücklängen();
        }

        private void SetupStücklängen()
        {
            ArtikelItemView Artikel = new ArtikelItemView(ds.Tables["Artikel"].Rows[0]);
            Attach(new StücklängenItem(DefaultTable.Rows[0], Artikel));
        }

        /// <summary>
        /// An empty table gives DBNull, so the first Nummer is 1; with a maximum of 40 the result
        /// is 41.
        /// </summary>
        private int GetNextStücklängenNummer()
        {
            GetMaxStücklängenNummerCommand cmd = new GetMaxStücklängenNummerCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen);
            object obj = cmd.ExecuteScalar();
            int Nummer = 0;
            if(obj != System.DBNull.Value) Nummer = (int)obj;
            return Nummer + 1;
        }

        private string GetNextStücklängenBezeichnung(ArtikelItemView Artikel)
        {
            GetLastStücklängenBezeichnungCommand cmd = new GetLastStücklängenBezeichnungCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen, Artikel.ID);
            string Bezeichnung = cmd.ExecuteScalar() as string;
            if(Bezeichnung == null) return "keine";
            // All trailing digits and spaces are removed, so "Typ 5 12" becomes "Typ".
            Bezeichnung = Bezeichnung.TrimEnd(new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', ' '});
            return Bezeichnung;
        }

        /// <summary>
        /// After base.Copy the copy gets a fresh Nummer, appended to its Bezeichnung stem: "Rolle
        /// 41" copied while the maximum is 57 becomes "Rolle 58".
        /// </summary>
        public override void Copy()
        {
            base.Copy();
            StücklängenItem Stücklängen = (StücklängenItem)this;
            Stücklängen.Nummer = GetNextStücklängenNummer();
            Stücklängen.Bezeichnung = Stücklängen.Bezeichnung.TrimEnd(new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', ' '});
            Stücklängen.Bezeichnung =  Stücklängen.Bezeichnung + " " + Stücklängen.Nummer.ToString();
        }

        #endregion

        #region Operators

        public static implicit operator StücklängenItem(Stücklängen obj)
        {
            return (StücklängenItem)obj._DALItem;
        }

        #endregion
    }
}
