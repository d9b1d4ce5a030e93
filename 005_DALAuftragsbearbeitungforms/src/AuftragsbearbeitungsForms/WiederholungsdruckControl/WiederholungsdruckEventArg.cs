/*
 * Carries one Konfiguration.Belegart value from an event's raiser to its handlers.
 */
using System; 

using DAL.Auftrag.Forms;

namespace DAL.Auftrag.Forms
{
	public class WiederholungsdruckEventArg : System.EventArgs
	{
		/// <summary>
		/// Public and writable, so any handler can replace it.
		/// </summary>
		public Konfiguration.Belegart _Belegart;

		public WiederholungsdruckEventArg( Konfiguration.Belegart _Belegart )
		{
			this._Belegart = _Belegart;
		}
	}
}
