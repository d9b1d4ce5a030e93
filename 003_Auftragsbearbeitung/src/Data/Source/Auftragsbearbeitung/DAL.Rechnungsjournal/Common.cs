/*
 * Wraps rows of the customer account, open item and commission tables. Item classes expose one
 * editable row through typed properties. Item views copy one view row into read-only fields, and
 * view lists pair a DBAL view adapter with the view type built from each row. OffenePosten and
 * KundenKonto each own an item adapter. Refresh points that adapter at one row, fills it, wraps
 * the first row and raises the state change event, and the implicit operators then hand out the
 * wrapped row.
 */
using System;
using System.Data;

using DAL.Common;
using DAL.Common.DBAL;

using DBAL.SQL.Client;

using DAL.Stammdaten;

namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// Reads rows from the given adapter into KundenKontoItemView objects.
	/// </summary>
	public class KundenKontoItemViewList : DALItemViewList
	{
		public KundenKontoItemViewList(DBAL.KundenKontoViewDataAdapter da) : base(new DALItemViewReader(da), typeof(KundenKontoItemView))
		{
			Description = "Kundenkonten - Alle Einträge";
		}
	}

	/// <summary>
	/// Gives typed access to one open item row. Only Soll, Haben and the payment fields have
	/// setters.
	/// </summary>
	public class OffenePostenItem : DALItemRow
	{
		public OffenePostenItem(DataRow drOffenePosten) : base(drOffenePosten)
		{
			// The assert runs only in Debug builds, so a detached row is not caught in release
			// builds.
			System.Diagnostics.Debug.Assert(drOffenePosten.RowState != DataRowState.Detached);
			base.AcceptChanges();
		}

		public int Konto
		{
			// These direct casts throw an InvalidCastException if the column holds DBNull or a
			// value of another type.
			get { return (int)this["Konto"]; }
		}

		public DateTime Beleg_Datum
		{
			get { return (DateTime)this["Beleg_Datum"]; }
		}

		public int Beleg_Nummer
		{
			get { return (int)this["Beleg_Nummer"]; }
		}

		public string Text
		{
			get { return (string)this["Text"]; }
		}

		public double Auftragswert
		{
			get { return (double)this["Auftragswert"]; }
		}

		public string Kurs
		{
			get { return (string)this["Kurs"]; }
		}

		public double Soll
		{
			get { return (double)this["Soll"]; }
			set { this["Soll"] = value; }
		}

		public double Haben
		{
			get { return (double)this["Haben"]; }
			set { this["Haben"] = value; }
		}
		
		/// <summary>
		/// Bezahlt is cast to DateTime, so a row whose payment date is DBNull throws here.
		/// </summary>
		public DateTime Bezahlt
		{
			get { return (DateTime)this["Bezahlt"]; }
			set { this["Bezahlt"] = value; }
		}
				
		public double Zahlung
		{
			get { return (double)this["Zahlung"]; }
			set { this["Zahlung"] = value; }
		}
				
		public int Mahnzahl
		{
			get { return (int)this["Mahnzahl"]; }
			set { this["Mahnzahl"] = value; }
		}
				
		public DateTime Fällig
		{
			get { return (DateTime)this["Fällig"]; }
			set { this["Fällig"] = value; }
		}
	}

	/// <summary>
	/// Works like OffenePostenItem for customer account rows, without the payment fields.
	/// </summary>
	public class KundenKontoItem : DALItemRow
	{
		public KundenKontoItem(DataRow drKundenKonto) : base(drKundenKonto)
		{
			System.Diagnostics.Debug.Assert(drKundenKonto.RowState != DataRowState.Detached);
			base.AcceptChanges();
		}
		public int Konto
		{
			get { return (int)this["Konto"]; }
		}

		public DateTime Beleg_Datum
		{
			get { return (DateTime)this["Beleg_Datum"]; }
		}

		public int Beleg_Nummer
		{
			get { return (int)this["Beleg_Nummer"]; }
		}

		public string Text
		{
			get { return (string)this["Text"]; }
		}

		public double Auftragswert
		{
			get { return (double)this["Auftragswert"]; }
		}

		public string Kurs
		{
			get { return (string)this["Kurs"]; }
		}

		public double Soll
		{
			get { return (double)this["Soll"]; }
			set { this["Soll"] = value; }
		}

		public double Haben
		{
			get { return (double)this["Haben"]; }
			set { this["Haben"] = value; }
		}
	}

	/// <summary>
	/// Adds the payment columns to the account view fields. Each row must come from the open items
	/// view query, because only that query supplies the computed Offen column.
	/// </summary>
	public class OffenePostenItemView : KundenKontoItemView
	{
		public readonly DateTime	Bezahlt;
		public readonly double		Zahlung;
		public readonly int			Mahnzahl;
		public readonly DateTime	Fällig;
		public readonly double		Offen;

		public OffenePostenItemView(DataRow drOffenePostenItemView) : base(drOffenePostenItemView)
		{
			Bezahlt		= (DateTime)drOffenePostenItemView["Bezahlt"];
			Zahlung		= (double)drOffenePostenItemView["Zahlung"];
			// Offen is not a table column; the view query computes it as Auftragswert minus
			// Zahlung.
			Offen		= (double)drOffenePostenItemView["Offen"];
			Mahnzahl	= (int)drOffenePostenItemView["Mahnzahl"];
			Fällig		= (DateTime)drOffenePostenItemView["Fällig"];
		}
		
	}
	
	public class OffenePostenViewList : DALItemViewList
	{
		public OffenePostenViewList(DBAL.OffenePostenViewDataAdapter da) : base(new DALItemViewReader(da), typeof(OffenePostenItemView))
		{
			Description = "Offene Posten - Alle Einträge";
		}
	}

	/// <summary>
	/// Vertreter and Kunde hold address numbers taken from the view join, not IDs.
	/// </summary>
	public class ProvisionItemView : DALItemView
	{
		public readonly int			Vertreter;
		public readonly int			Kunde;
		public readonly int			Rechnungsnummer;
		public readonly DateTime	Rechnungsdatum;
		public readonly double		Provision;
		public readonly double		Positionswert;
		public readonly string		Währung;

		public ProvisionItemView(DataRow drProvisionItemView) : base(drProvisionItemView)
		{
			Vertreter		= (int)drProvisionItemView["Vertreter"];
			Kunde			= (int)drProvisionItemView["Kunde"];
			Rechnungsnummer	= (int)drProvisionItemView["Rechnungsnummer"];
			Rechnungsdatum	= (DateTime)drProvisionItemView["Rechnungsdatum"];
			Provision		= (double)drProvisionItemView["Provision"];
			Positionswert	= (double)drProvisionItemView["Positionswert"];
			Währung			= (string)drProvisionItemView["Währung"];
		}		
	}
	
	public class ProvisionViewList : DALItemViewList
	{
		public ProvisionViewList(DBAL.ProvisionViewDataAdapter da) : base(new DALItemViewReader(da), typeof(ProvisionItemView))
		{
			Description = "Provisionen - Alle Einträge";
		}
	}

	/// <summary>
	/// Holds one open item, loaded through its own OffenePostenDataAdapter.
	/// </summary>
	public class OffenePosten : DALItem
	{
		public OffenePosten(FirmenStammdaten FirmenStammdaten)
			: base(new DBAL.OffenePostenDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
		{
		}

		public void Refresh(OffenePostenItemView OffenePosten)
		{
			Clear();

			((DBAL.OffenePostenDataAdapter)da).SetupFetch(OffenePosten.ID);
		
			// Fill runs the select that SetupFetch has just set. When Fill reports false, the
			// method returns without wrapping a row or raising the event.
			if (Fill() == false) return;

			// Only the first row is wrapped. The item's Changed event is forwarded to this
			// object's state change event, and one change is raised at once so listeners see the
			// new row.
			_DALItem = new OffenePostenItem(DefaultTable.Rows[0]);
			((DALStateItem)_DALItem).Changed += new EventHandler(base.RaiseEventStateChanged);
			base.RaiseEventStateChanged();
		}

		public void Refresh(int BelegNummer)
		{
			Clear();

			((DBAL.OffenePostenDataAdapter)da).SetupFetch(BelegNummer);
		
			// With the TOP 1 query this step gets at most one row for the document number.
			if (Fill() == false) return;

			_DALItem = new OffenePostenItem(DefaultTable.Rows[0]);
			((DALStateItem)_DALItem).Changed += new EventHandler(base.RaiseEventStateChanged);
			base.RaiseEventStateChanged();
		}

		/// <summary>
		/// A null object yields null; otherwise the item last wrapped by Refresh is returned.
		/// </summary>
		public static implicit operator OffenePostenItem(OffenePosten obj) { return (obj == null ? null : (OffenePostenItem) obj._DALItem); }
	}



	/// <summary>
	/// Works like OffenePosten for customer accounts, with the same Refresh sequence.
	/// </summary>
	public class KundenKonto : DALItem
	{
		public KundenKonto(FirmenStammdaten FirmenStammdaten)
			: base(new DBAL.KundenKontoDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
		{
		}

		public void Refresh(KundenKontoItemView KundenKonto)
		{
			Clear();

			((DBAL.KundenKontoDataAdapter)da).SetupFetch(KundenKonto.ID);
		
			if (Fill() == false) return;

			_DALItem = new KundenKontoItem(DefaultTable.Rows[0]);
			((DALStateItem)_DALItem).Changed += new EventHandler(base.RaiseEventStateChanged);
			base.RaiseEventStateChanged();
		}

		public void Refresh(int KontoNummer, int BelegNummer)
		{
			Clear();

			((DBAL.KundenKontoDataAdapter)da).SetupFetch(KontoNummer, BelegNummer);
		
			// Account and document number can match several rows, and only the first one filled is
			// wrapped.
			if (Fill() == false) return;

			_DALItem = new KundenKontoItem(DefaultTable.Rows[0]);
			((DALStateItem)_DALItem).Changed += new EventHandler(base.RaiseEventStateChanged);
			base.RaiseEventStateChanged();
		}

		/// <summary>
		/// A null object yields null; otherwise the KundenKontoItem last wrapped by Refresh is
		/// returned.
		/// </summary>
		public static implicit operator KundenKontoItem(KundenKonto obj) { return (obj == null ? null : (KundenKontoItem) obj._DALItem); }
	}
}
