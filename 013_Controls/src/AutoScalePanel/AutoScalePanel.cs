using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Teslab.AutoScalePanel
{
	/// <summary>
	/// Panel, das seine (nicht angedockten) Kinder mit seiner Größe mitskaliert:
	/// Lage und Größe jedes Kindes werden im Verhältnis der aktuellen Größe
	/// zur Entwurfsgröße umgerechnet, waagrecht und senkrecht getrennt.
	/// Ändert jemand Lage oder Größe eines Kindes, gilt das als neuer Entwurf.
	/// Die Entwurfsgröße ist die Größe, die das Panel hat, wenn es in sein
	/// Elternfenster kommt (im Designer-Code ist es dann fertig eingerichtet).
	/// </summary>
	public class AutoScalePanel : Panel
	{
		#region Felder

		private Size _Entwurfsgröße = Size.Empty;
		private Hashtable _Entwurf = new Hashtable();	// Control -> Rectangle in Entwurfsgröße
		private double _FaktorX = 1;
		private double _FaktorY = 1;
		private bool _Skaliert = false;

		#endregion

		#region Entwurf merken

		protected override void OnParentChanged(EventArgs e)
		{
			if (_Entwurfsgröße.IsEmpty && Parent != null)
				_Entwurfsgröße = ClientSize;
			base.OnParentChanged(e);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			Merken(e.Control);
			e.Control.LocationChanged += new EventHandler(Kind_BoundsChanged);
			e.Control.SizeChanged += new EventHandler(Kind_BoundsChanged);
			base.OnControlAdded(e);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			e.Control.LocationChanged -= new EventHandler(Kind_BoundsChanged);
			e.Control.SizeChanged -= new EventHandler(Kind_BoundsChanged);
			_Entwurf.Remove(e.Control);
			base.OnControlRemoved(e);
		}

		/// <summary>
		/// Lage oder Größe eines Kindes wurde von außen geändert: als Entwurf übernehmen.
		/// </summary>
		private void Kind_BoundsChanged(object sender, EventArgs e)
		{
			if (!_Skaliert)
				Merken((Control)sender);
		}

		private void Merken(Control kind)
		{
			Rectangle r = kind.Bounds;
			_Entwurf[kind] = new Rectangle(
				(int)Math.Round(r.X / _FaktorX), (int)Math.Round(r.Y / _FaktorY),
				(int)Math.Round(r.Width / _FaktorX), (int)Math.Round(r.Height / _FaktorY));
		}

		#endregion

		#region Skalieren

		protected override void OnLayout(LayoutEventArgs levent)
		{
			// Verschiebungen durch Anker und Docken sind kein Entwurf
			_Skaliert = true;
			try
			{
				base.OnLayout(levent);
			}
			finally
			{
				_Skaliert = false;
			}
			Skalieren();
		}

		private void Skalieren()
		{
			if (_Entwurfsgröße.Width <= 0 || _Entwurfsgröße.Height <= 0)
				return;
			if (ClientSize.Width <= 0 || ClientSize.Height <= 0)
				return;

			_FaktorX = (double)ClientSize.Width / _Entwurfsgröße.Width;
			_FaktorY = (double)ClientSize.Height / _Entwurfsgröße.Height;

			_Skaliert = true;
			try
			{
				foreach (Control kind in Controls)
				{
					if (kind.Dock != DockStyle.None || !_Entwurf.ContainsKey(kind))
						continue;
					Rectangle r = (Rectangle)_Entwurf[kind];
					kind.SetBounds(
						(int)Math.Round(r.X * _FaktorX), (int)Math.Round(r.Y * _FaktorY),
						(int)Math.Round(r.Width * _FaktorX), (int)Math.Round(r.Height * _FaktorY));
				}
			}
			finally
			{
				_Skaliert = false;
			}
		}

		#endregion
	}
}
