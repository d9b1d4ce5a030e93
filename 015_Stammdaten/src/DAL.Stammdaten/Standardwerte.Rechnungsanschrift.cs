using System;
using DAL.Rechnungsanschrift;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Vorgabe für den Rechnungsempfänger neuer Aufträge.
	/// </summary>
	public partial class Standardwerte
	{
		// Keine Rechnungsanschrift: die Rechnung geht an den Kunden selbst
		public static readonly RechnungsanschriftItemView KeineRechnungsanschrift = RechnungsanschriftItemView.Leer;
	}
}
