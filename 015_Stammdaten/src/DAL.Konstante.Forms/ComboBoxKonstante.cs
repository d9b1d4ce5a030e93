using System;
using System.ComponentModel;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Konstante.Forms
{
	/// <summary>
	/// Auswahl einer Konstante aus einer Liste von Konstanten einer Art (FirmenStammdaten.Konstanten.X).
	/// Gebunden wird SelectedKonstante (die Konstante) oder SelectedKonstanteWert (ihr Wert).
	/// </summary>
	public class ComboBoxKonstante : ComboBoxDALItemView
	{
		public ComboBoxKonstante()
		{
			DataBindings.CollectionChanged += new CollectionChangeEventHandler(DataBindings_CollectionChanged);
		}

		// Ohne Auswahl bekommt die gebundene Eigenschaft null wie unter .NET (Mono gäbe DBNull)
		private void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			if(e.Action == CollectionChangeAction.Add)
				((Binding)e.Element).DataSourceNullValue = null;
		}

		public KonstanteViewList Konstanten
		{
			get { return DALItemViewList as KonstanteViewList; }
			set { DALItemViewList = value; }
		}

		public KonstanteItemView SelectedKonstante
		{
			get { return SelectedDALItemView as KonstanteItemView; }
			set { SelectedDALItemView = value; }
		}

		// Nummer der ausgewählten Konstante, -1 ohne Auswahl
		public int SelectedKonstanteNummer
		{
			get
			{
				KonstanteItemView k = SelectedKonstante;
				return k == null ? -1 : k.Nummer;
			}
			set
			{
				for(int i = 0; i < Items.Count; i++)
				{
					KonstanteItemView k = Items[i] as KonstanteItemView;
					if(k != null && k.Nummer == value)
					{
						SelectedIndex = i;
						return;
					}
				}
				SelectedIndex = -1;
			}
		}

		// Wert der ausgewählten Konstante, "" ohne Auswahl
		public string SelectedKonstanteWert
		{
			get
			{
				KonstanteItemView k = SelectedKonstante;
				return k == null ? "" : k.Wert;
			}
			set
			{
				for(int i = 0; i < Items.Count; i++)
				{
					KonstanteItemView k = Items[i] as KonstanteItemView;
					if(k != null && k.Wert == value)
					{
						SelectedIndex = i;
						return;
					}
				}
				SelectedIndex = -1;
			}
		}
	}
}
