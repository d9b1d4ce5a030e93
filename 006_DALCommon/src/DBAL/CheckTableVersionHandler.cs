/*
 * Declares shared types: an interface for reading and writing configuration through an XmlElement,
 * item-state and fetch enums, and a delegate taking a table name.
 */
using DAL.Common;
using System.Data.OleDb;
using System.Data.OleDb;
using System.Resources;
using System.Drawing.Imaging;

namespace DAL.Common
{
	public interface IPersitConfig
	{
		void Read(System.Xml.XmlElement e);
		void Write(System.Xml.XmlElement e);
	}

	#region enum
	/// <summary>
	/// Aliases take their target's value, so New, Inserted and Clean all equal Added.
	/// </summary>
	public enum DALItemState { Added, Deleted, Modified, Unchanged, Disposed, New = Added, addNew = Added, Inserted = Added, Delete = Deleted, Changed = Modified, Clean = Added};
	#endregion
}

namespace DAL.Common.DBAL
{
	public delegate void CheckTableVersionHandler(string Tablename);

	#region enum
	public enum FetchType {artikelnummer,artikelcode,eannummer};
	public enum FetchDirection {prev,curr,next, Previous=prev, prior=prev, Backward=prev, Current=curr, current=curr, Equal=curr, SelectDirect=curr, FirstOnly=curr, Unset=curr, Relative=curr, Both=curr, Next=next, Forward=next};
	#endregion
}
