using System;
using DAL.Konstante;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Konstanten, nach denen das Programm arbeitet (Steuerkonstanten): die Stände eines Belegs
	/// (Leitkennziffern; ein Beleg rückt mit steigender Nummer vor), die Satzarten der Lagerbewegungen
	/// und die Rechnungsart der Sammelrechnung. Sie stehen in der Konstantentabelle mit Steuerkonstante = 1
	/// und werden an Kennung und Nummer erkannt.
	/// </summary>
	public class Programmsteuerkonstanten
	{
		private readonly Konstanten _Konstanten;

		public Programmsteuerkonstanten(Konstanten Konstanten)
		{
			_Konstanten = Konstanten;
		}

		private KonstanteItemView Leitkennziffer(int Nummer)
		{
			return _Konstanten.Konstante(Konstanten.LEITKENNZIFFER, Nummer);
		}

		private KonstanteItemView Satzart(int Nummer)
		{
			return _Konstanten.Konstante(Konstanten.SATZART, Nummer);
		}

		#region Leitkennziffern
		public KonstanteItemView Angebot_erfasst					{ get { return Leitkennziffer(1); } }
		public KonstanteItemView Angebot_gedruckt					{ get { return Leitkennziffer(2); } }
		public KonstanteItemView Bestellung_erfasst					{ get { return Leitkennziffer(5); } }
		public KonstanteItemView Bestellung_gedruckt				{ get { return Leitkennziffer(6); } }
		public KonstanteItemView Auftrag_erfasst					{ get { return Leitkennziffer(10); } }
		public KonstanteItemView Auftragsbestätigung_gedruckt		{ get { return Leitkennziffer(12); } }
		public KonstanteItemView Lieferschein_gedruckt				{ get { return Leitkennziffer(14); } }
		public KonstanteItemView Auftrag_für_Fakturierung_frei		{ get { return Leitkennziffer(16); } }
		public KonstanteItemView Rechnung_gedruckt					{ get { return Leitkennziffer(20); } }
		public KonstanteItemView RechnungsJournalsatz_erstellt		{ get { return Leitkennziffer(30); } }
		#endregion

		#region Satzarten der Lagerbewegungen
		public KonstanteItemView Warenzugang						{ get { return Satzart(11); } }
		public KonstanteItemView Inventurdifferenz					{ get { return Satzart(21); } }
		public KonstanteItemView Wareneinsatz						{ get { return Satzart(31); } }
		public KonstanteItemView Warenabgang						{ get { return Satzart(41); } }
		public KonstanteItemView Fremdarbeiten						{ get { return Satzart(51); } }
		#endregion

		public KonstanteItemView Sammelrechnung
		{
			get { return _Konstanten.Konstante(Konstanten.RECHNUNGSART, 2); }
		}
	}
}
