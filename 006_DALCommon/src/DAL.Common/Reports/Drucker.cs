/*
 * Declares the Drucker enumeration: fifteen members numbered implicitly 0 to 14 in declaration
 * order, so inserting or reordering members changes their values.
 */
using System.Drawing.Printing;

namespace DAL.Common.Reports
{
	#region enum
	public enum Drucker
	{
		StandardDrucker,
		Angebotdrucker,
		Auftragsbestätigungdrucker,
		Lieferscheindrucker,
		Rechnungdrucker,
		Etikettendrucker,
		Kassabondrucker,
		Lagerlistedrucker,
		Bestellungdrucker,
		Laserdrucker,
		BriefpapierEinlage,
		Undefiniert,
		NULL,
		Standard,
		Standarddrucker
	}
	#endregion
}
