using System;
using DAL.Konstante;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Texte der Firma, die auf Belegen in der Sprache der Firma erscheinen: sie stehen
	/// als Konstanten (Bezeichnung) in der Tabelle $KONSTANTEN$.
	/// </summary>
	public class MultiLanguageStrings
	{
		/// <summary>
		/// Der Text einer Konstanten in der Sprache der Firma.
		/// </summary>
		public string Translate(KonstanteItemView Text)
		{
			return Text == null ? "" : Text.Bezeichnung;
		}
	}

	public partial class FirmenStammdaten
	{
		#region MultiLanguageStrings
		private MultiLanguageStrings _MultiLanguageStrings = new MultiLanguageStrings();

		public MultiLanguageStrings MultiLanguageStrings
		{
			get { return _MultiLanguageStrings; }
		}
		#endregion
	}
}
