/*
 * Declares a handler signature taking the sender object and a text string.
 */
using System.Windows.Forms;

using DAL.Firmendaten;
using DAL.Common;
using DAL.Common.GUIUtilities;
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Auftrag;

namespace DAL.Auftrag.Forms
{
	public delegate void EnterPressedEventHandler(object sender,string text);
}
