using System;
using System.Data;
using DAL.Common.DBAL;
using DAL.Kontakt;
using DAL.Kontakt.DBAL;
using DBAL.SQL.Client;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Adressen der Firma. Die Adresstabelle wird beim ersten Zugriff gelesen und für die Firma
	/// gehalten (_DataAdapters); jede Liste ist eine gefilterte Sicht darauf.
	/// </summary>
	public partial class FirmenStammdaten
	{
		#region Kontakte
		private KontaktViewDataAdapter Adressenadapter
		{
			get
			{
				KontaktViewDataAdapter da = (KontaktViewDataAdapter)GetDataAdapter(Tabellennamen.Adressen);
				if(da == null)
				{
					da = new KontaktViewDataAdapter(Database.ServerConnection, Tabellennamen);
					Registrieren(Tabellennamen.Adressen, da);
				}
				return da;
			}
		}

		public KontaktViewList KontaktViewList
		{
			get { return new KontaktViewList(Adressenadapter, Adressart.Alle); }
		}

		public KontaktViewList KundenViewList
		{
			get { return new KontaktViewList(Adressenadapter, Adressart.Kunden); }
		}

		public KontaktViewList LieferantenViewList
		{
			get { return new KontaktViewList(Adressenadapter, Adressart.Lieferanten); }
		}

		public KontaktViewList VertreterViewList
		{
			get { return new KontaktViewList(Adressenadapter, Adressart.Vertreter); }
		}

		// Die Adressen nach Postleitzahl: die Orte zu einer PLZ (ComboBoxKontaktOrt)
		public KontaktViewList Postleitzahlen
		{
			get
			{
				KontaktViewList Liste = new KontaktViewList(Adressenadapter, Adressart.Alle);
				Liste.SortColumn = KontaktViewListSortColumns.PLZ;
				return Liste;
			}
		}

		// Die Adresse des angemeldeten Benutzers (Mitarbeiterdaten mit seinem Benutzernamen),
		// KontaktItemView.KeineAdresse, wenn er keine hat
		public KontaktItemView Benutzerfilter
		{
			get
			{
				DataAdapterBase da = new DataAdapterBase(Database.ServerConnection);
				da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
					"SELECT a.* FROM $ADRESSEN$ AS a, $MITARBEITERZUSATZDATEN$ AS m WHERE m.MitarbeiterID = a.ID AND m.Benutzername = @Benutzername");
				da.SelectCommand.Parameters.Add(new SqlParameter("@Benutzername", Benutzername));
				DataTable dt = da.Fill(new DataTable());
				if(dt.Rows.Count == 0)
					return KontaktItemView.KeineAdresse;
				return new KontaktItemView(dt.Rows[0]);
			}
		}
		#endregion
	}
}
