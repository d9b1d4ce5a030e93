/*
 * Lets the user pick an address from a KontaktViewList by typing its number, MatchCode or postal
 * code. The text shown always comes from Anzeige, which reads the column chosen by Anzeigespalte.
 * On Return, ProcessDialogKey passes changed text to Suchen and stores any match through the
 * KontaktView setter. Escape goes back to DefaultValue. Both keys raise KontaktChanged.
 * KontaktViewList must be set before Return can find anything other than the default.
 */
using System;
using System.Windows.Forms;
using DAL.Kontakt;

namespace DAL.Kontakt.Forms
{
	/// <summary>
	/// Ein Textfeld für eine Adresse der KontaktViewList. Es zeigt die Nummer der Adresse, bei der
	/// Sortierung MatchCode ihren MatchCode, bei PLZ ihre Postleitzahl. Return sucht die eingegebene
	/// Adresse (Nummer genau, MatchCode und PLZ vom Anfang her), Escape nimmt die Vorgabe (DefaultValue).
	/// </summary>
	public class TextBoxKontakt : System.Windows.Forms.TextBox
	{
		/// <summary>
		/// Raised only from the key handling, never from the KontaktView or DefaultValue setters,
		/// so changes made in code stay silent.
		/// </summary>
		public event EventHandler KontaktChanged;

		/// <summary>
		/// Shows the multi-line ToString of the current address, or nothing when no address is set.
		/// </summary>
		private ToolTip KontaktToolTip = new ToolTip();
		/// <summary>
		/// When true, Return on text that matches no address leaves the typed text in place and
		/// passes the key on without raising KontaktChanged.
		/// </summary>
		public bool AllowNewKontaktnummer = false;
		/// <summary>
		/// For MatchCode or PLZ searches, Suchen sets this list's SortColumn, so the search changes
		/// the sort order of a list that other code may also use.
		/// </summary>
		public KontaktViewList KontaktViewList = null;
		private KontaktItemView _DefaultValue = null;
		private KontaktItemView _KontaktView = null;
		private KontaktViewListSortColumns _SearchColumn = KontaktViewListSortColumns.Nummer;

		public TextBoxKontakt() : base()
		{
			// Delays are in milliseconds: the tip closes after 5 s and appears or reappears after
			// 0.5 s.
			KontaktToolTip.AutoPopDelay = 5000;
			KontaktToolTip.InitialDelay = 500;
			KontaktToolTip.ReshowDelay = 500;
			KontaktToolTip.ShowAlways = true;

			// Goes through the setter so that Text and the tooltip start empty, because
			// Anzeige(null) gives "".
			this.KontaktView = null;
		}

		#region Eigenschaften
		public KontaktItemView KontaktView
		{
			get
			{
				// Falls back to the default, so the getter can return an address even after the
				// setter was given null and the text is empty.
				if(this._KontaktView != null)
					return this._KontaktView;
				else
					return this._DefaultValue;
			}
			set
			{
				// Text and tooltip are rebuilt on every assignment, which overwrites anything the
				// user has typed.
				this._KontaktView = value;
				this.Text = Anzeige(this._KontaktView);
				string tt = (this._KontaktView == null) ? "" : this._KontaktView.ToString();
				KontaktToolTip.SetToolTip(this, tt);
			}
		}

		public KontaktItemView DefaultValue
		{
			get { return this._DefaultValue; }
			set
			{
				this._DefaultValue = value;
				// The default is shown only when the box is empty, so an address already chosen
				// stays in place.
				if(this._KontaktView == null && value != null)
					this.KontaktView = value;
			}
		}

		public KontaktViewListSortColumns SearchColumn
		{
			get { return this._SearchColumn; }
			set { this._SearchColumn = value; }
		}
		#endregion

		// Die Spalte, die das Feld zeigt und in der es sucht
		private KontaktViewListSortColumns Anzeigespalte
		{
			get
			{
				// Any other value, such as the alias Kundennummer, which equals Nummer, shows and
				// searches by number.
				if(_SearchColumn == KontaktViewListSortColumns.MatchCode || _SearchColumn == KontaktViewListSortColumns.PLZ)
					return _SearchColumn;
				return KontaktViewListSortColumns.Nummer;
			}
		}

		private string Anzeige(KontaktItemView Kontakt)
		{
			// The cast to object compares references, so no == operator defined for the view type
			// is used.
			if((object)Kontakt == null)
				return "";
			switch(Anzeigespalte)
			{
				case KontaktViewListSortColumns.MatchCode:
					return Kontakt.MatchCode;
				case KontaktViewListSortColumns.PLZ:
					return Kontakt.PLZ;
				default:
					return Kontakt.Nummer.ToString();
			}
		}

		// Die Adresse zum eingegebenen Text; null, wenn es sie nicht gibt
		private KontaktItemView Suchen(string Eingabe)
		{
			Eingabe = Eingabe.Trim();
			if(Anzeigespalte == KontaktViewListSortColumns.Nummer)
			{
				int Nummer = 0;
				try
				{
					// A number that is too large also throws and is handled like any other bad
					// input. For example, "abc" gives null, and "" keeps Nummer at 0.
					Nummer = Int32.Parse(Eingabe);
				}
				catch(Exception)
				{
					if(Eingabe != "")
						return null;
				}
				// Both empty input and "0" give the default when one is set. Without a default,
				// number 0 is looked up in the list.
				if(Nummer == 0 && this._DefaultValue != null)
					return this._DefaultValue;
				if(this.KontaktViewList == null)
					return null;
				// An exact match on the Nummer column, so "12" never finds 120.
				int Index = this.KontaktViewList.IndexOf(KontaktViewListSortColumns.Nummer, Nummer, true);
				return Index == -1 ? null : (KontaktItemView)this.KontaktViewList[Index];
			}

			// With MatchCode or PLZ, empty input gives the default. Without a default, the empty
			// text goes on to the search.
			if(Eingabe == "" && this._DefaultValue != null)
				return this._DefaultValue;
			if(this.KontaktViewList == null)
				return null;
			this.KontaktViewList.SortColumn = Anzeigespalte;
			// MatchExact false is used here; per the class summary this matches from the start of
			// the value, e.g. "MÜ" finds the first MatchCode beginning with it.
			int Gefunden = this.KontaktViewList.IndexOf(Anzeigespalte, Eingabe, false);
			return Gefunden == -1 ? null : (KontaktItemView)this.KontaktViewList[Gefunden];
		}

		private void FireKontaktChanged(KontaktChangedEventArgs e)
		{
			if(this.KontaktChanged != null)
				this.KontaktChanged(this, e);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Escape raises the event even when the default is already shown, then passes the key
			// on, so the form can still react to it.
			if(keyData == Keys.Escape && this._DefaultValue != null)
			{
				this.KontaktView = this._DefaultValue;
				FireKontaktChanged(new KontaktChangedEventArgs(this.KontaktView));
				return base.ProcessDialogKey(keyData);
			}

			if(keyData != Keys.Return)
				return base.ProcessDialogKey(keyData);

			// Unchanged text skips the search and raises no event, so pressing Return again on a
			// shown address does nothing extra.
			if((object)this.KontaktView != null && this.Text == Anzeige(this.KontaktView))
				return base.ProcessDialogKey(keyData);

			KontaktItemView Kontakt = Suchen(this.Text);
			if((object)Kontakt != null)
			{
				this.KontaktView = Kontakt;
				FireKontaktChanged(new KontaktChangedEventArgs(Kontakt));
				return base.ProcessDialogKey(keyData);
			}

			// Adresse nicht in der Liste
			if(this.AllowNewKontaktnummer)
				return base.ProcessDialogKey(keyData);
			// Restores the text of the last valid address and selects it for retyping. Returning
			// true marks Return as handled, so the form does not act on it.
			this.Text = Anzeige(this.KontaktView);
			this.SelectAll();
			return true;
		}
	}

	/// <summary>
	/// EventArgs der Änderung einer Adresse in einem Feld (TextBoxKontakt, JoinedKontaktTextBoxes).
	/// </summary>
	public class KontaktChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Never null when raised from TextBoxKontakt: Escape passes the non-null default and
		/// Return passes the address it found.
		/// </summary>
		public readonly KontaktItemView KontaktView;

		public KontaktChangedEventArgs(KontaktItemView KontaktView)
		{
			this.KontaktView = KontaktView;
		}
	}
}
