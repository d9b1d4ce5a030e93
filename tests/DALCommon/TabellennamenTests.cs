/*
 * Checks how dollar-sign placeholders in SQL text become one firm's table names. The header kind
 * decides which document tables the order placeholders stand for, and the remaining names follow
 * the firm prefix given to the constructor.
 */
using DAL.Common;
using Xunit;

namespace GalleLin.Tests.DALCommon
{
	public class TabellennamenTests
	{
		private readonly Tabellennamen _Tabellennamen = new Tabellennamen("F1", "F1_Adressen", "F1_Artikel", "F1_Konstanten", "F1_Textbausteine");

		[Theory]
		[InlineData(Kopfzeilenart.Bestellung, "F1_Bestellungen/F1_Bestellungspositionen")]
		[InlineData(Kopfzeilenart.Auftrag, "F1_Aufträge/F1_Auftragspositionen")]
		[InlineData(Kopfzeilenart.Archivauftrag, "F1_ArchivAufträge/F1_ArchivAuftragspositionen")]
		[InlineData(Kopfzeilenart.Angebot, "F1_Angebote/F1_Angebotspositionen")]
		[InlineData(Kopfzeilenart.Archivangebot, "F1_ArchivAngebote/F1_ArchivAngebotspositionen")]
		[InlineData(Kopfzeilenart.Material, "F1_Materialerfassung/F1_Materialerfassungpositionen")]
		public void KopfzeilenartWähltDieTabellen(Kopfzeilenart Art, string Erwartet)
		{
			// The same two order placeholders map to other tables for each kind, while the address
			// placeholder gives the same table in all six cases.
			Assert.Equal(Erwartet + " F1_Adressen", _Tabellennamen.ReplaceTablenames("$AUFTRÄGE$/$AUFTRAGSPOSITIONEN$ $ADRESSEN$", Art));
		}

		[Fact]
		public void PlatzhalterWerdenDurchFirmentabellenErsetzt()
		{
			Assert.Equal("F1_Artikel F1_Artikel_Zusatzdaten F1_Stücklängen F1_Konstanten F1_Textbausteine F1_Lagerbewegungen F1_Belege_Positionen_RE F1_SpeditionKopfdaten",
				_Tabellennamen.ReplaceTablenames("$ARTIKEL$ $ARTIKELZUSATZDATEN$ $STÜCKLÄNGEN$ $KONSTANTEN$ $TEXTBAUSTEINE$ $LAGERBEWEGUNGEN$ $BELEGE_RE_POSITIONEN$ $SPEDITIONKOPFDATEN$"));
		}
	}
}
