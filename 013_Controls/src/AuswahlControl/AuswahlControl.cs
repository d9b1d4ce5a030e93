/*
 * Offers a choice between two texts as a bool: true when the first radio button is checked, false
 * for the second. Both buttons split the width, and ValueChanged reports every switch.
 */
using System;
using System.Windows.Forms;

namespace Teslab.AuswahlControl
{
	/// <summary>
	/// Auswahl zwischen zwei Möglichkeiten (zwei RadioButtons nebeneinander).
	/// Value ist true, wenn Auswahl1 gewählt ist, false bei Auswahl2.
	/// </summary>
	public class AuswahlControl : UserControl
	{
		#region Felder

		private System.Windows.Forms.RadioButton RadioButtonAuswahl1;
		private System.Windows.Forms.RadioButton RadioButtonAuswahl2;

		#endregion

		#region Konstruktor

		public AuswahlControl()
		{
			InitializeComponent();
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Text der ersten Möglichkeit.
		/// </summary>
		public string Auswahl1
		{
			get { return RadioButtonAuswahl1.Text; }
			set { RadioButtonAuswahl1.Text = value; }
		}

		/// <summary>
		/// Text der zweiten Möglichkeit.
		/// </summary>
		public string Auswahl2
		{
			get { return RadioButtonAuswahl2.Text; }
			set { RadioButtonAuswahl2.Text = value; }
		}

		/// <summary>
		/// true: Auswahl1 ist gewählt, false: Auswahl2 ist gewählt.
		/// </summary>
		public bool Value
		{
			get { return RadioButtonAuswahl1.Checked; }
			set
			{
				RadioButtonAuswahl1.Checked = value;
				// Unchecking the first button does not check the second, so both are set to keep
				// exactly one checked.
				RadioButtonAuswahl2.Checked = !value;
			}
		}

		#endregion

		#region Ereignisse

		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		/// <summary>
		/// The first button changes state on every switch in either direction, so this handler
		/// alone catches them all. Setting Value to its current value raises nothing.
		/// </summary>
		private void RadioButtonAuswahl1_CheckedChanged(object sender, EventArgs e)
		{
			OnValueChanged(EventArgs.Empty);
		}

		#endregion

		#region Layout

		/// <summary>
		/// Beide RadioButtons teilen sich die Breite.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int halbeBreite = ClientSize.Width / 2;
			RadioButtonAuswahl1.SetBounds(0, 0, halbeBreite, ClientSize.Height);
			// The second button gets the remainder, so an odd width such as 121 splits into 60 and
			// 61 without a gap.
			RadioButtonAuswahl2.SetBounds(halbeBreite, 0, ClientSize.Width - halbeBreite, ClientSize.Height);
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.RadioButtonAuswahl1 = new System.Windows.Forms.RadioButton();
			this.RadioButtonAuswahl2 = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// RadioButtonAuswahl1
			// 
			this.RadioButtonAuswahl1.Checked = true;
			this.RadioButtonAuswahl1.Location = new System.Drawing.Point(0, 0);
			this.RadioButtonAuswahl1.Name = "RadioButtonAuswahl1";
			this.RadioButtonAuswahl1.Size = new System.Drawing.Size(60, 24);
			this.RadioButtonAuswahl1.TabIndex = 0;
			this.RadioButtonAuswahl1.TabStop = true;
			this.RadioButtonAuswahl1.Text = "Auswahl1";
			this.RadioButtonAuswahl1.CheckedChanged += new System.EventHandler(this.RadioButtonAuswahl1_CheckedChanged);
			// 
			// RadioButtonAuswahl2
			// 
			this.RadioButtonAuswahl2.Location = new System.Drawing.Point(60, 0);
			this.RadioButtonAuswahl2.Name = "RadioButtonAuswahl2";
			this.RadioButtonAuswahl2.Size = new System.Drawing.Size(60, 24);
			this.RadioButtonAuswahl2.TabIndex = 1;
			this.RadioButtonAuswahl2.Text = "Auswahl2";
			// 
			// AuswahlControl
			// 
			this.Controls.Add(this.RadioButtonAuswahl1);
			this.Controls.Add(this.RadioButtonAuswahl2);
			this.Name = "AuswahlControl";
			this.Size = new System.Drawing.Size(120, 24);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
