using DAL.Stammdaten;
using DAL.Mitarbeiter;
using DAL.Konstante;
using DAL.Common.Forms;

namespace DAL.Auftrag.Forms
{
	public class AuftragsPositionszeilenControl : PositionszeilenControl
	{
		public AuftragsPositionszeilenControl() : base()
		{} //public AuftragsPositionszeilenControl() : base()
	} //public class AuftragsPositionszeilenControl : PositionszeilenControl
} //namespace DAL.Auftrag.Forms
