using System;

namespace DBAL
{
	/// <summary>
	/// Meldet Fehler des Datenbankservers an den eingestellten Handler (z.B. einen Fehlerdialog),
	/// solange sie nicht unterdrückt sind.
	/// </summary>
	public class ServerErrorProcessingBase
	{
		public delegate void ServerErrorHandler(Exception Fehler);

		public static ServerErrorHandler ServerError = null;
		public static bool SuspressErrorHandler = false;

		public static void ReportServerError(Exception Fehler)
		{
			if(ServerError != null && !SuspressErrorHandler)
				ServerError(Fehler);
		}
	}
}
