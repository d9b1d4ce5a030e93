using System;
using DAL.Common.Forms;

namespace DAL.Textbaustein.Forms
{
	/// <summary>
	/// Auswahl eines Textbausteins. TextbausteinChanged meldet jede Änderung der Auswahl,
	/// auch eine im Programm gesetzte.
	/// </summary>
	public class ComboBoxTextbaustein : ComboBoxDALItemView
	{
		public event EventHandler TextbausteinChanged;

		public TextbausteinViewList Textbausteine
		{
			get { return DALItemViewList as TextbausteinViewList; }
			set { DALItemViewList = value; }
		}

		public TextbausteinItemView SelectedTextbaustein
		{
			get { return SelectedDALItemView as TextbausteinItemView; }
			set { SelectedDALItemView = value; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if(TextbausteinChanged != null)
				TextbausteinChanged(this, e);
		}
	}
}
