using System;
using System.Windows.Forms;
using DAL.Kontakt;

namespace DAL.Kontakt.Forms
{
	/// <summary>
	/// Ein Feld für den Ort einer Anschrift: zur Postleitzahl bietet es die Orte an, die die Adressen
	/// der Firma mit dieser Postleitzahl haben (Postleitzahlen: die Adressliste nach PLZ).
	/// </summary>
	public class ComboBoxKontaktOrt : System.Windows.Forms.ComboBox
	{
		public KontaktViewList Postleitzahlen = null;
		private KontaktItemView _KontaktView = null;

		// Eine Adresse, deren Ort das Feld zeigt
		public KontaktItemView KontaktView
		{
			get { return _KontaktView; }
			set
			{
				_KontaktView = value;
				if((object)_KontaktView == null)
					return;
				UpdateComboBoxOrtItems(_KontaktView.PLZ);
				Text = _KontaktView.Ort;
			}
		}

		public void UpdateComboBoxOrtItems(string PLZ)
		{
			string Ort = Text;
			Items.Clear();
			if(Postleitzahlen != null && PLZ != null && PLZ.Trim() != "")
			{
				PLZ = PLZ.Trim();
				Postleitzahlen.SortColumn = KontaktViewListSortColumns.PLZ;
				int Index = Postleitzahlen.IndexOf(KontaktViewListSortColumns.PLZ, PLZ, true);
				for(; Index >= 0 && Index < Postleitzahlen.Count; Index++)
				{
					KontaktItemView Kontakt = (KontaktItemView)Postleitzahlen[Index];
					if(Kontakt.PLZ != PLZ)
						break;
					if(Kontakt.Ort != "" && !Items.Contains(Kontakt.Ort))
						Items.Add(Kontakt.Ort);
				}
			}
			Text = Ort;
		}
	}
}
