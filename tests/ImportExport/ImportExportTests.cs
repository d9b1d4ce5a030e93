using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DAL.ImportExport;
using DAL.ImportExport.Forms;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;

namespace GalleLin.Tests.ImportExport
{
	/// <summary>
	/// Export und Import der Stammdaten einer Firma (001 DAL.ImportExport) über die Bildschirme, wie das Hauptfenster
	/// von GalleLin sie zeigt (Menü Import/Export: ExportControl, ImportControl), und das Leeren der Datenbank
	/// (DeleteDatabase) vor einem Import.
	/// </summary>
	public class ImportExportTests : IDisposable
	{
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_importexport");
		private readonly string _Ordner = Path.Combine(Path.GetTempPath(), "gallelin_test_importexport");
		private Form _Fenster = null;

		public ImportExportTests()
		{
			Auftragsdaten.Anlegen(_Firma);
			if(Directory.Exists(_Ordner))
				Directory.Delete(_Ordner, true);
			Directory.CreateDirectory(_Ordner);
		}

		public void Dispose()
		{
			if(_Fenster != null)
				_Fenster.Dispose();
			_Firma.Dispose();
			Directory.Delete(_Ordner, true);
		}

		#region Bedienung
		// Das Verzeichnis, wie der Benutzer es eingibt (ImportExport setzt die Dateinamen mit '\' dahinter)
		private string Verzeichnis
		{
			get { return Path.Combine(_Ordner, "Daten"); }
		}

		private static ImportExportInfo Zeile(Control Bildschirm, ImportExportItemTyp Typ)
		{
			foreach(Control c in Bedienung.Feld(Bildschirm, "autoScalePanel1").Controls)
				if(c is ImportExportInfo && ((ImportExportInfo)c).ItemTyp == Typ)
					return (ImportExportInfo)c;
			throw new Exception("Keine Zeile " + Typ);
		}

		// Verzeichnis eingeben, die Zeilen ankreuzen und auf den Link (Exportieren/Importieren) klicken
		private void Starten(ImportExportControl Bildschirm, params ImportExportItemTyp[] Typen)
		{
			_Fenster = Bedienung.Zeigen(Bildschirm);
			Bedienung.Feld(Bildschirm, "TextBoxPath").Text = Verzeichnis;
			foreach(ImportExportItemTyp Typ in Typen)
				Zeile(Bildschirm, Typ).Checked = true;
			Control Link = Bedienung.Feld(Bildschirm, "LinkLabel");
			Link.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Link, new object[] { EventArgs.Empty });
			Application.DoEvents();
		}

		// Anzahl erfolgreicher und fehlerhafter Zeilen, wie die Zeile sie zeigt
		private static string Anzahl(Control Bildschirm, ImportExportItemTyp Typ)
		{
			ImportExportInfo ii = Zeile(Bildschirm, Typ);
			return Bedienung.Feld(ii, "LabelErfolgreich").Text + "/" + Bedienung.Feld(ii, "LabelFehler").Text;
		}

		private int Zahl(TestFirma Firma, string Sql)
		{
			return Convert.ToInt32(Firma.Server.ExecuteScalar(Firma.FirmenDaten.Tabellennamen.ReplaceTablenames(Sql)));
		}
		#endregion

		[Fact]
		public void AdressenUndKonstantenExportieren()
		{
			ExportControl ec = new ExportControl(_Firma.FirmenDaten);
			Starten(ec, ImportExportItemTyp.Kontakt, ImportExportItemTyp.Konstante);

			Assert.Equal("Exportieren", Bedienung.Feld(ec, "LinkLabel").Text);
			string[] Adressen = File.ReadAllLines(Zeile(ec, ImportExportItemTyp.Kontakt).File);
			Assert.Equal(4, Adressen.Length);
			Assert.Equal("4/0", Anzahl(ec, ImportExportItemTyp.Kontakt));
			// Nummer (8), Matchcode (45), gelöscht, Titel, Anrede, Zuname, Vorname, Straße (je 35), Land (3), PLZ (8), Ort (30)
			string Müller = Adressen[0];
			Assert.Equal(680, Müller.Length);
			Assert.Equal("   10001" + "MUELLER".PadRight(45) + "N", Müller.Substring(0, 54));
			Assert.Equal("Müller", Müller.Substring(124, 35).Trim());
			Assert.Equal("Hans", Müller.Substring(159, 35).Trim());
			Assert.Equal("80331   München", Müller.Substring(232, 15));
			Assert.Equal("   0   0   0   0   0", Müller.Substring(660));

			int Konstanten = Zahl(_Firma, "SELECT COUNT(*) FROM $KONSTANTEN$");
			Assert.Equal(Konstanten, File.ReadAllLines(Zeile(ec, ImportExportItemTyp.Konstante).File).Length);
			Assert.Equal(Konstanten + "/0", Anzahl(ec, ImportExportItemTyp.Konstante));
		}

		[Fact]
		public void AdressenInAndereDatenbankImportieren()
		{
			Export ex = new Export(Verzeichnis, _Firma.FirmenDaten);
			ex.KontaktBis = 999999;
			ex.ExportItems(ImportExportItemTyp.Kontakt);
			ex.Close();

			using(TestFirma Ziel = new TestFirma("gallelin_test_importexport_ziel"))
			{
				ImportControl ic = new ImportControl(Ziel.FirmenDaten);
				Starten(ic, ImportExportItemTyp.Kontakt);

				Assert.Equal("4/0", Anzahl(ic, ImportExportItemTyp.Kontakt));
				Assert.Equal(4, Zahl(Ziel, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer <> 0"));
				Assert.Equal(1, Zahl(Ziel, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer = 10001 AND MatchCode = 'MUELLER' AND Art = 'K'"
					+ " AND Zuname = 'Müller' AND Vorname = 'Hans' AND Strasse = 'Hauptstr. 1' AND PLZ = '80331' AND Ort = 'München'"));
			}
		}

		[Fact]
		public void DatenbankVorDemImportLeeren()
		{
			ImportControl ic = new ImportControl(_Firma.FirmenDaten);
			((CheckBox)Bedienung.Feld(ic, "chkbDelete")).Checked = true;
			Starten(ic);

			Assert.False(((CheckBox)Bedienung.Feld(ic, "chkbDelete")).Checked);
			Assert.Equal(0, Zahl(_Firma, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer <> 0"));
			Assert.Equal(0, Zahl(_Firma, "SELECT COUNT(*) FROM $ARTIKEL$"));
			Assert.Equal(0, Zahl(_Firma, "SELECT COUNT(*) FROM $KUNDENZUSATZDATEN$"));
			Assert.Equal(0, Zahl(_Firma, "SELECT COUNT(*) FROM $KONSTANTEN$ WHERE Steuerkonstante = 0"));
			// die Steuerkonstanten und die Zeile "keine Adresse" bleiben
			Assert.NotEqual(0, Zahl(_Firma, "SELECT COUNT(*) FROM $KONSTANTEN$ WHERE Steuerkonstante = 1"));
			Assert.Equal(1, Zahl(_Firma, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer = 0"));
		}

		#region Abgewiesene Zeilen
		private readonly ArrayList _Status = new ArrayList();

		private void Status(ImportExportItemTyp ItemTyp, bool Success)
		{
			_Status.Add(Success);
		}

		// Eine Adresszeile in der Form, die Import_Kontakt liest
		private static string Adresszeile(string Nummer, string Zuname)
		{
			string s = Nummer.PadLeft(8) + Zuname.ToUpper().PadRight(45) + "N" + "".PadRight(35) + "".PadRight(35) + Zuname.PadRight(35);
			s = s + "".PadRight(35) + "".PadRight(35) + "DE ".PadRight(3) + "".PadRight(8) + "".PadRight(30);
			s = s + "".PadRight(6 * 35) + "".PadRight(50 + 50 + 40 + 20) + "K".PadRight(20) + "   0   0   0   0   0";
			return s;
		}

		[Fact]
		public void ZeilenMitFalscherNummerOderVorhandenerAdresseWerdenAbgewiesen()
		{
			string Datei = Adresszeile("20001", "Neu") + "\r\n" + Adresszeile("10001", "Doppelt") + "\r\n" + Adresszeile("ABC", "Falsch") + "\r\n";

			Import im = new Import(Verzeichnis, _Firma.FirmenDaten);
			im.KontaktBis = 999999;
			im.ImportExportStatus = new ImportExportStatusHandler(Status);
			im.ImportItems(ImportExportItemTyp.Kontakt, Datei).Join();
			im.Close();

			Assert.Equal(new object[] { true, false, false }, _Status.ToArray());
			Assert.Equal(1, Zahl(_Firma, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer = 20001 AND Zuname = 'Neu' AND Land = 'DE'"));
			Assert.Equal(1, Zahl(_Firma, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer = 10001"));
			// das Protokoll hält die abgewiesenen Zeilen
			string[] Protokoll = File.ReadAllLines(im.LogPath);
			Assert.Contains(Adresszeile("10001", "Doppelt"), Protokoll);
			Assert.Contains(Adresszeile("ABC", "Falsch"), Protokoll);
		}
		#endregion
	}
}
