using System;
using System.Globalization;
using System.IO;
using System.Text;
using DAL.Stammdaten;

namespace DAL.Artikel
{
	/// <summary>
	/// Eine Textdatei mit Artikelbewegungen (von der PC-Kasse oder einem Handscanner), die die Masken
	/// Satz für Satz einlesen (Lagerbewegungen, Inventur): je Zeile ein Satz "Artikelnummer;Menge"
	/// (statt ';' auch ein Tabulator, die Menge mit Komma oder Punkt). LeseSatz liest den nächsten Satz
	/// und sucht den Artikel in der Artikelliste der Firma; OK sagt, ob das gelang. Sätze, die nicht
	/// passen, schreibt LeseSatz mit dem Grund in das Protokoll (die Datei mit angehängtem ".Art.log").
	/// </summary>
	public class ArtikelBewegungDatei
	{
		#region Felder

		private FirmenStammdaten _FirmenStammdaten;
		private string _Dateiname;
		private string _Protokolldatei;
		private bool _Löschen;
		private StreamReader _Leser = null;

		private bool _OK = false;
		private bool _EndOfStream = true;
		private string _Meldung = "";
		private string _Satz = "";
		private ArtikelItemView _ArtikelItemView = ArtikelItemView.KeinArtikel;
		private Artikel _Artikel = null;
		private double _Menge = 0;

		#endregion

		#region Konstruktor

		/// <summary>
		/// Öffnet die Datei; OK ist false (und Meldung sagt warum), wenn das nicht geht.
		/// </summary>
		/// <param name="FirmenStammdaten">die Firma, deren Artikel gesucht werden</param>
		/// <param name="Dateiname">die Datei mit den Sätzen</param>
		/// <param name="Art">wofür eingelesen wird ("Lagerbewegung", "Inventur"): Name des Protokolls</param>
		/// <param name="Löschen">die Datei nach dem letzten Satz löschen</param>
		public ArtikelBewegungDatei(FirmenStammdaten FirmenStammdaten, string Dateiname, string Art, bool Löschen)
		{
			_FirmenStammdaten = FirmenStammdaten;
			_Dateiname = Dateiname;
			_Protokolldatei = Dateiname + "." + Art + ".log";
			_Löschen = Löschen;

			if(Dateiname == null || Dateiname == "")
			{
				_Meldung = "Keine Datei angegeben.";
				return;
			}
			if(!File.Exists(Dateiname))
			{
				_Meldung = "Die Datei " + Dateiname + " wurde nicht gefunden.";
				return;
			}
			try
			{
				_Leser = new StreamReader(Dateiname, Encoding.Default);
			}
			catch(Exception e)
			{
				_Meldung = "Die Datei " + Dateiname + " kann nicht gelesen werden: " + e.Message;
				return;
			}
			_OK = true;
			_EndOfStream = _Leser.Peek() < 0;
			if(_EndOfStream)
				Schliessen();
		}

		#endregion

		#region Eigenschaften

		public bool OK
		{
			get { return _OK; }
		}

		public bool EndOfStream
		{
			get { return _EndOfStream; }
		}

		public string Meldung
		{
			get { return _Meldung; }
		}

		/// <summary>
		/// Der zuletzt gelesene Satz, wie er in der Datei steht.
		/// </summary>
		public string Satz
		{
			get { return _Satz; }
		}

		public ArtikelItemView ArtikelItemView
		{
			get { return _ArtikelItemView; }
		}

		public Artikel Artikel
		{
			get { return _Artikel; }
		}

		public double Menge
		{
			get { return _Menge; }
		}

		#endregion

		#region Lesen

		/// <summary>
		/// Liest den nächsten Satz. OK ist true, wenn er einen Artikel der Firma und eine Menge hat.
		/// </summary>
		public void LeseSatz()
		{
			_OK = false;
			_Satz = "";
			_ArtikelItemView = ArtikelItemView.KeinArtikel;
			_Artikel = null;
			_Menge = 0;
			if(_Leser == null)
			{
				_EndOfStream = true;
				return;
			}

			string Zeile = _Leser.ReadLine();
			_EndOfStream = Zeile == null || _Leser.Peek() < 0;
			if(_EndOfStream)
				Schliessen();
			if(Zeile == null)
				return;
			_Satz = Zeile;

			string[] Teile = Zeile.Split(new char[] {';', '\t'});
			if(Teile.Length < 2 || Teile[0].Trim() == "")
			{
				WriteLog(Zeile + "\tSatz ohne Artikelnummer und Menge");
				return;
			}
			try
			{
				_Menge = Double.Parse(Teile[1].Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			catch(FormatException)
			{
				WriteLog(Zeile + "\tMenge '" + Teile[1].Trim() + "' ist keine Zahl");
				return;
			}

			ArtikelViewList Artikelliste = _FirmenStammdaten.ArtikelViewList();
			int Index = Artikelliste.IndexOf(ArtikelViewListSortColumns.Artikelnummer, Teile[0].Trim(), true);
			if(Index == -1)
			{
				WriteLog(Zeile + "\tArtikel " + Teile[0].Trim() + " nicht gefunden");
				return;
			}
			_ArtikelItemView = (ArtikelItemView)Artikelliste[Index];
			_Artikel = new Artikel(_FirmenStammdaten);
			_Artikel.Refresh(_ArtikelItemView);
			_OK = true;
		}

		/// <summary>
		/// Schreibt eine Zeile in das Protokoll.
		/// </summary>
		public void WriteLog(string Text)
		{
			StreamWriter Schreiber = new StreamWriter(_Protokolldatei, true, Encoding.Default);
			Schreiber.WriteLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "\t" + Text);
			Schreiber.Close();
		}

		private void Schliessen()
		{
			if(_Leser == null)
				return;
			_Leser.Close();
			_Leser = null;
			if(_Löschen)
				File.Delete(_Dateiname);
		}

		#endregion
	}
}
