using System;
using System.Drawing;
using System.Windows.Forms;

namespace Teslab.BlinkLabel
{
	/// <summary>
	/// Label, dessen Text bei Blinken = true im Halbsekundentakt
	/// zwischen ForeColor und BlinkFarbe wechselt.
	/// </summary>
	public class BlinkLabel : Label
	{
		#region Felder

		private Timer _Timer;
		private bool _Blinken = false;
		private bool _BlinkPhase = false;
		private Color _BlinkFarbe = Color.Red;

		#endregion

		#region Konstruktor

		public BlinkLabel()
		{
			_Timer = new Timer();
			_Timer.Interval = 500;
			_Timer.Tick += new EventHandler(Timer_Tick);
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Schaltet das Blinken ein oder aus.
		/// </summary>
		public bool Blinken
		{
			get { return _Blinken; }
			set
			{
				_Blinken = value;
				_BlinkPhase = false;
				_Timer.Enabled = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Farbe des Textes in der zweiten Blinkphase.
		/// </summary>
		public Color BlinkFarbe
		{
			get { return _BlinkFarbe; }
			set
			{
				_BlinkFarbe = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Während der zweiten Blinkphase liefert ForeColor die BlinkFarbe,
		/// damit das Label den Text in ihr zeichnet.
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				if (_BlinkPhase)
					return _BlinkFarbe;
				return base.ForeColor;
			}
			set { base.ForeColor = value; }
		}

		#endregion

		#region Blinken

		private void Timer_Tick(object sender, EventArgs e)
		{
			_BlinkPhase = !_BlinkPhase;
			Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_Timer.Dispose();
			base.Dispose(disposing);
		}

		#endregion
	}
}
