using System;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Grenzen der Daten, die die Listen lesen: Belege ab diesem Datum.
	/// </summary>
	public class Datenbegrenzung
	{
		public class Datum
		{
			public static readonly DateTime Ab = new DateTime(1900, 1, 1);
		}
	}
}
