/*
 * Shows an array of position lines in an owner-data list view, which asks GetItemText for each
 * row's cell texts on demand. Assigning the array or clicking a column sorts it by the current
 * column and resets ItemCount. ViewDatum adds a date column and shifts the columns, texts and sort
 * mapping after it by one, so it has to be set before OnCreateControl adds the columns.
 */
using System;
using System.Collections;
using System.Reflection;
using Galtaza.OwnerDataListView;

namespace DAL.Auftrag.Forms
{
	
	public class PositionszeileListView : OwnerDataListView
	{
		private PositionszeileItemView[] _PositionszeileList = null;

		public void UpdateItemCount()
		{
			ItemCount = (_PositionszeileList == null)? 0: _PositionszeileList.Length;
		}

		public PositionszeileItemView[] PositionszeileList 
		{
			get { return _PositionszeileList; }
			set 
			{
				_PositionszeileList = value; 
				// Sort can replace the assigned array with a new sorted copy, so the getter may
				// return a different instance than the one set.
				Sort();
			}
		}
			
		public bool ViewDatum = false;

		protected override void OnCreateControl() 
		{
			base.OnCreateControl();

			this.AddColumn("Pos-Nr.", 60);
			this.AddColumn("Artikelnummer", 80);
			if(this.ViewDatum)
				this.AddColumn("Datum", 70, System.Windows.Forms.HorizontalAlignment.Right);
			this.AddColumn("Artikelbezeichnung", 330);
			this.AddColumn("Menge", 50, System.Windows.Forms.HorizontalAlignment.Right);
			this.AddColumn("ME", 60);
			this.AddColumn("Preis", 50, System.Windows.Forms.HorizontalAlignment.Right);
			this.AddColumn("Betrag", 50, System.Windows.Forms.HorizontalAlignment.Right);
			this.AddColumn("K-Rab", 50, System.Windows.Forms.HorizontalAlignment.Right);
			this.AddColumn("S-Rab", 50, System.Windows.Forms.HorizontalAlignment.Right);

			UpdateItemCount();
		}

		public override void GetItemText(uint iItem, out string[] Texts, out int Image) 
		{
			Texts = null;
			Image = -1;

			if(_PositionszeileList == null)
				return;

			PositionszeileItemView pv = _PositionszeileList[iItem];

			// The array holds 10 texts with the date column and 9 without, matching the columns
			// added in OnCreateControl.
			Texts = new string[ViewDatum ? 10: 9];
			
			int j = 0;
			Texts[j++] = (pv.Positionsnummer == null)? "*": pv.Positionsnummer;
			Texts[j++] = pv.Artikelnummer; 
			if(this.ViewDatum)
				Texts[j++] = (pv.Datum == DateTime.MinValue)? "*": pv.Datum.ToShortDateString();
			Texts[j++] = pv.Text;
			Texts[j++] = pv.Bestellmenge;
			Texts[j++] = pv.Mengeneinheit;
			Texts[j++] = pv.Preis;
			Texts[j++] = pv.Positionswert;
			Texts[j++] = pv.Konditionenrabatt.ToString();
			Texts[j++] = pv.Sonderrabatt.ToString();
		}
			
		public PositionszeileItemView SelectedPositionszeile  
		{
			get 
			{
				if(_PositionszeileList == null)
					return null;

				int i = base.SelectedItem;
				if(i == -1)
					return null;

				// The selected row index maps straight into the array because rows are shown in
				// array order.
				return _PositionszeileList[i];
			}
		}
			
		private void Sort()
		{
			if(_PositionszeileList == null)
				return;
			
			int CurrentColumn = base.CurrentColumn;
			// With no current column, the rows are sorted by position number.
			if(CurrentColumn < 0)
				CurrentColumn = 0;

			string sortFeldname = "";
			if(CurrentColumn == 0)
				sortFeldname	= "Positionsnummer";
			if(CurrentColumn == 1)
				sortFeldname	= "Artikelnummer";
			if(CurrentColumn == 2 && ViewDatum)
				sortFeldname	= "Datum";
			if(CurrentColumn == 2 && !ViewDatum)
				sortFeldname	= "Text";
			if(CurrentColumn == 3 && ViewDatum)
				sortFeldname	= "Text";

			// Columns after the text column, such as Menge at index 4 without dates, are not
			// sortable, so only the count is refreshed.
			if(sortFeldname == "")
			{
				UpdateItemCount();
				return;
			}

			FieldInfo sortFieldInfo = typeof(PositionszeileItemView).GetField(sortFeldname, BindingFlags.Instance | BindingFlags.Public);

			IComparer myComparer = new  PositionszeileItemViewSorter(sortFieldInfo);
			
			ArrayList al = new ArrayList();

			foreach(PositionszeileItemView p in _PositionszeileList)
				al.Add( p );

			al.Sort(myComparer);

			_PositionszeileList = (PositionszeileItemView[]) al.ToArray(typeof (PositionszeileItemView));
			UpdateItemCount();
		}

		private class PositionszeileItemViewSorter : IComparer 
		{
			private FieldInfo _fi;
			public PositionszeileItemViewSorter(FieldInfo fi)
			{
				_fi = fi;
			}

			#region IComparer Members

			public int Compare(object x, object y)
			{
				PositionszeileItemView a = (PositionszeileItemView) x;
				PositionszeileItemView b = (PositionszeileItemView) y;

				object ca = _fi.GetValue(a);
				object cb = _fi.GetValue(b);

				try 
				{
					// The values are first compared as integers so that "10" sorts after "9". If a
					// value is not a numeric string, the cast or parse throws, and the default
					// comparison is used instead; this is also how Datum values are compared.
					return Comparer.Default.Compare(int.Parse((string) ca), int.Parse((string) cb));
				}
				catch 
				{
				}

				return Comparer.Default.Compare(ca, cb);
			
			}

			#endregion
		}

		protected override void OnColumnClick() 
		{
			// The rows are re-sorted by the clicked column before the base click handling runs.
			Sort();
			base.OnColumnClick ();
		}
	}
}
