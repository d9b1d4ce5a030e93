/*
 * Keeps a number box and a match-code box showing the same address, plus an optional label with
 * its text. When either box reports a change, both boxes and the label are set to that address and
 * the change is passed on through this class's own KontaktChanged event. Reading a property
 * returns the number box's value. Setting a property writes it to both boxes.
 */
using System;
using System.Windows.Forms;
using DAL.Kontakt;

namespace DAL.Kontakt.Forms
{
	/// <summary>
	/// Verbindet ein Nummern- und ein MatchCode-Feld (TextBoxKontakt) für eine Adresse: wird die Adresse
	/// in einem gewählt, zeigen beide sie (und das Label ihre Anschrift), und KontaktChanged meldet sie.
	/// </summary>
	public class JoinedKontaktTextBoxes
	{
		public event EventHandler KontaktChanged;

		private readonly TextBoxKontakt _TextBoxNummer;
		private readonly TextBoxKontakt _TextBoxMatchCode;
		private readonly Label _LabelKontakt;

		public JoinedKontaktTextBoxes(TextBoxKontakt TextBoxNummer, TextBoxKontakt TextBoxMatchCode)
			: this(TextBoxNummer, TextBoxMatchCode, null)
		{
		}

		public JoinedKontaktTextBoxes(TextBoxKontakt TextBoxNummer, TextBoxKontakt TextBoxMatchCode, Label LabelKontakt)
		{
			_TextBoxNummer = TextBoxNummer;
			_TextBoxMatchCode = TextBoxMatchCode;
			_LabelKontakt = LabelKontakt;
			// Both boxes share one handler, so a choice made in either box updates the other.
			_TextBoxNummer.KontaktChanged += new EventHandler(TextBox_KontaktChanged);
			_TextBoxMatchCode.KontaktChanged += new EventHandler(TextBox_KontaktChanged);
		}

		#region Eigenschaften
		public KontaktViewList KontaktViewList
		{
			get { return _TextBoxNummer.KontaktViewList; }
			set
			{
				_TextBoxNummer.KontaktViewList = value;
				_TextBoxMatchCode.KontaktViewList = value;
			}
		}

		public KontaktItemView DefaultValue
		{
			get { return _TextBoxNummer.DefaultValue; }
			set
			{
				_TextBoxNummer.DefaultValue = value;
				_TextBoxMatchCode.DefaultValue = value;
				// Once the defaults have changed, the label is updated from the address the number
				// box now holds.
				ZeigeKontakt(KontaktView);
			}
		}

		// Setzen meldet keine Änderung (KontaktChanged)
		public KontaktItemView KontaktView
		{
			// Reads only the number box. The setter keeps both boxes equal, so either box would
			// give the same value.
			get { return _TextBoxNummer.KontaktView; }
			set
			{
				_TextBoxNummer.KontaktView = value;
				_TextBoxMatchCode.KontaktView = value;
				ZeigeKontakt(value);
			}
		}

		public bool Enabled
		{
			get { return _TextBoxNummer.Enabled; }
			set
			{
				_TextBoxNummer.Enabled = value;
				_TextBoxMatchCode.Enabled = value;
			}
		}
		#endregion

		private void ZeigeKontakt(KontaktItemView Kontakt)
		{
			// With the two-argument constructor there is no label, so only the boxes are updated.
			// The object cast below tests for null by reference and does not call any overloaded
			// ==.
			if(_LabelKontakt != null)
				_LabelKontakt.Text = (object)Kontakt == null ? "" : Kontakt.ToString();
		}

		private void TextBox_KontaktChanged(object sender, EventArgs e)
		{
			// The boxes must raise KontaktChanged with KontaktChangedEventArgs, or this cast
			// throws.
			KontaktItemView Kontakt = ((KontaktChangedEventArgs)e).KontaktView;
			// This syncs the other box and the label before subscribers are told, so handlers see
			// both boxes already showing the new address.
			KontaktView = Kontakt;
			if(KontaktChanged != null)
				KontaktChanged(this, new KontaktChangedEventArgs(Kontakt));
		}
	}
}
