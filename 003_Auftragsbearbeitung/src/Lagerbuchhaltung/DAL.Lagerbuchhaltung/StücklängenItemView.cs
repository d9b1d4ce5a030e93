/*
 * Holds a read-only snapshot of one Stücklängen entry for lists, filled either from a live
 * StücklängenItem or from a row of a list query; StücklängenViewList gathers such views through a
 * DALItemViewReader. Fields are set once in a constructor, so later edits to the item are not
 * reflected.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Artikel;
using DAL.Lagerbuchhaltung.DBAL;

namespace DAL.Lagerbuchhaltung
{
    public class StücklängenItemView : DALItemView
	{
        #region Felder

        public readonly string Artikelnummer;
        public readonly string Artikelbezeichnung;
        public readonly int Nummer;
        public readonly string Bezeichnung;
        public readonly double GesamtMenge;
        public readonly double BruttoGewicht;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Backs the Empty instance: Guid.Empty as ID, blank texts and zero numbers.
        /// </summary>
        private StücklängenItemView() : base(Guid.Empty)
        {
            this.Artikelnummer = "";
            this.Artikelbezeichnung = "";
            this.Bezeichnung = "";
            this.Nummer = 0;
            this.GesamtMenge = 0;
            this.BruttoGewicht = 0;
        }

        public StücklängenItemView(StücklängenItem obj) : base(obj.ID)
        {
            this.Artikelnummer = obj.Artikel.ArtikelnummerView;
            this.Artikelbezeichnung = obj.Artikel.Bezeichnung;
            this.Bezeichnung  = obj.Bezeichnung;
            this.Nummer = obj.Nummer;
            this.GesamtMenge = obj.GesamtMenge;
            this.BruttoGewicht = obj.BruttoGewicht;
        }

        /// <summary>
        /// Expects the list query to supply Artikelnummer, Artikelbezeichnung, Bezeichnung, Nummer,
        /// Gesamtmenge and Gewicht columns; Artikelnummer goes through
        /// ArtikelnummerConverter.ToView to match ArtikelnummerView in the item-based constructor.
        /// </summary>
        public StücklängenItemView(DataRow drStücklängen) : base(drStücklängen)
        {
            this.Artikelnummer = ArtikelnummerConverter.ToView((string)drStücklängen["Artikelnummer"]);
            this.Artikelbezeichnung = (string)drStücklängen["Artikelbezeichnung"];
            this.Bezeichnung  = (string)drStücklängen["Bezeichnung"];
            this.Nummer = (int)drStücklängen["Nummer"];
            this.GesamtMenge = (double)drStücklängen["Gesamtmenge"];
            this.BruttoGewicht = (double)drStücklängen["Gewicht"];
        }

        /// <summary>
        /// Shared placeholder instance; its fields are readonly, so it cannot be altered.
        /// </summary>
        public static readonly StücklängenItemView Empty = new StücklängenItemView();

        #endregion
    }

    public class StücklängenViewList : DALItemViewList
	{
		public StücklängenViewList(StücklängenViewDataAdapter da) : base(new DALItemViewReader(da), typeof(StücklängenItemView))
		{
            Description = "Stücklängen - Alle Einträge";
		}
 	}
}
