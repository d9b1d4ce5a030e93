/*
 * Looks up the commission that applies for a representative, customer, price list, article and
 * date, and gives its rate for a quantity. The public Refresh turns the views into IDs, mapping
 * null to Guid.Empty. The internal Refresh sets the query parameters and attaches the row found.
 * Provision returns 0 while nothing is attached.
 */
using System;
using DAL.Common;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Artikel;
using DAL.Stammdaten;
using DAL.Vertreterprovision.DBAL;

namespace DAL.Vertreterprovision
{
	/// <summary>
	/// Die Provision, die ein Vertreter am Datum für einen Artikel bekommt (siehe VertreterprovisionDataAdapter);
	/// leer ohne Vertreter oder ohne passende Provision.
	/// </summary>
	public class Vertreterprovision : DALItem
	{
		public Vertreterprovision(FirmenStammdaten FirmenStammdaten)
			: base(new VertreterprovisionDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
		{
		}

		public void Refresh(KontaktItemView Vertreter, KontaktItemView Kunde, KonstanteItemView Preisliste, ArtikelItemView Artikel, DateTime Datum)
		{
			Refresh(IDvon(Vertreter), IDvon(Kunde), IDvon(Preisliste), IDvon(Artikel), Datum);
		}

		internal void Refresh(Guid VertreterID, Guid KundenID, Guid PreislisteID, Guid ArtikelID, DateTime Datum)
		{
			Clear();
			// Without a representative no query runs, so the object stays cleared and Provision
			// gives 0.
			if(VertreterID == Guid.Empty)
				return;
			((VertreterprovisionDataAdapter)da).SetupFetch(VertreterID, KundenID, PreislisteID, ArtikelID, Datum);
			// Fill reads at most one row, because the adapter's query uses TOP 1 and orders the
			// best match first.
			if(Fill())
				Attach(new VertreterprovisionItem(DefaultTable.Rows[0]));
		}

		private static Guid IDvon(DALItemView View)
		{
			// The cast to object makes this a reference check, so no == operator defined for views
			// is called.
			return (object)View == null ? Guid.Empty : View.ID;
		}

		// Der Provisionssatz für die Menge; 0 ohne Provision
		public double Provision(double Menge)
		{
			if(Empty)
				return 0.0;
			return ((VertreterprovisionItem)_DALItem).Provision(Menge);
		}

		public static implicit operator VertreterprovisionItem(Vertreterprovision obj)
		{
			return obj == null ? null : (VertreterprovisionItem)obj._DALItem;
		}
	}
}
