using System;
using System.Windows.Forms;
using DAL.Rechnungsanschrift;

namespace DAL.Rechnungsanschrift.Forms
{
	/// <summary>
	/// Auswahl des Rechnungsempfängers eines Auftrags: die Vorgabe (DefaultValue, meist der Kunde selbst)
	/// und die Rechnungsanschriften des Kunden.
	/// </summary>
	public class ComboBoxRechnungsanschrift : System.Windows.Forms.ComboBox
	{
		private RechnungsanschriftItemView _DefaultValue = null;
		private RechnungsanschriftViewList _RechnungsanschriftViewList = null;

		public RechnungsanschriftItemView DefaultValue
		{
			get { return _DefaultValue; }
			set { _DefaultValue = value; }
		}

		// Füllt die Auswahl: zuerst die Vorgabe, dann die Rechnungsanschriften; gewählt ist die Vorgabe
		public RechnungsanschriftViewList RechnungsanschriftViewList
		{
			get { return _RechnungsanschriftViewList; }
			set
			{
				_RechnungsanschriftViewList = value;
				Items.Clear();
				if(_DefaultValue != null)
					Items.Add(_DefaultValue);
				if(_RechnungsanschriftViewList != null)
					foreach(RechnungsanschriftItemView Anschrift in _RechnungsanschriftViewList)
						Items.Add(Anschrift);
				if(Items.Count > 0)
					SelectedIndex = 0;
			}
		}

		// Die gewählte Rechnungsanschrift, die Vorgabe ohne Auswahl; gesetzt wird die mit derselben ID
		public RechnungsanschriftItemView SelectedRechnungsanschrift
		{
			get
			{
				if(SelectedIndex == -1)
					return _DefaultValue;
				return (RechnungsanschriftItemView)Items[SelectedIndex];
			}
			set
			{
				if(value == null)
					return;
				int Index;
				for(Index = 0; Index < Items.Count; Index++)
					if(((RechnungsanschriftItemView)Items[Index]).ID == value.ID)
						break;
				SelectedIndex = (Index == Items.Count) ? -1 : Index;
			}
		}
	}
}
