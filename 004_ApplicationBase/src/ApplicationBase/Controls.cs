/*
 * Maps keys to ControlBase instances in a Hashtable and marks one of them as active through
 * CurrentActiveControlKey.
 */
using System.Collections;
using DAL.Common.Forms;
namespace ApplicationBase
{
	/// <summary>
	/// Zusammenfassung für Contols.
	/// </summary>
	public class ApplicationControls
	{
		private Hashtable Controls = new Hashtable();
		public ControlBase this[object key]{
			get
			{
				// Returns null for a key that isn't present.
				return (ControlBase)Controls[key];
			}
			set
			{
				Controls[key] = value;
			}
		}
		public ICollection AllControls
		{
			get
			{
				return Controls.Values;
			}
		}
		public ControlBase CurrentActiveControl
		{
			get
			{
				// CurrentActiveControlKey must be set first, since a Hashtable indexer throws on a
				// null key.
				return (ControlBase)Controls[CurrentActiveControlKey];
			}
		}
		public object CurrentActiveControlKey = null;
		public ApplicationControls()
		{
		}

	}
}
