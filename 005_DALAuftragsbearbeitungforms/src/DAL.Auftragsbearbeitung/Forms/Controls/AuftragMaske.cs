/*
 * Enumerates the order screen masks, with explicit values from 0 to 4.
 */
using System.Windows.Forms;

using Reports;

using DAL.Firmendaten;
using DAL.Common;
using DAL.Common.GUIUtilities;
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Auftrag;
using DAL.Stammdaten.Forms;

namespace DAL.Auftrag.Forms
{
	public enum AuftragMaske
	{
		Maske1=0,
		Maske2=1,
		Maske3=2,
		Übersicht=3,
		Speditionkopfdaten=4
	}
}
