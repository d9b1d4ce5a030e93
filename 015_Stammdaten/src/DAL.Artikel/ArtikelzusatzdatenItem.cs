using System;
using System.Data;
using DAL.Common;

namespace DAL.Artikel
{
	/// <summary>
	/// Die Zusatzdaten eines Artikels (eine Zeile von $ARTIKELZUSATZDATEN$).
	/// </summary>
	public class ArtikelzusatzdatenItem : DALItemRow
	{
		public ArtikelzusatzdatenItem(DataRow drZusatzdaten) : base(drZusatzdaten)
		{
		}

		public double Nettopreis
		{
			get { return (double)this["Nettopreis"]; }
		}
	}
}
