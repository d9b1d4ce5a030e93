/*
 * A header line of kind Zählereinbau that gets a Verwaltungsnummer on its first save, before the
 * normal save runs.
 */
using DAL.Common;
using DAL.Konfiguration;
using DAL.Stammdaten;
namespace DAL.Auftrag
{
    public class MaterialerfassungKopfzeile:Kopfzeile
    {
        public MaterialerfassungKopfzeile(FirmenStammdaten FirmenStammdaten) : base(FirmenStammdaten, Kopfzeilenart.Zählereinbau) { }

        /// <summary>
        /// vergibt bei Bedarf eine Belegnummer und speichert die Belegkopfzeile
        /// </summary>
        public override void Update()
        {
            // An empty header is neither numbered nor saved.
            if (Empty)
                return;
            KopfzeileItem KI=(KopfzeileItem)this;
            // Zero means no number yet, so later Update calls keep the existing number.
            if (KI.Verwaltungsnummer == 0)
            {
                int Nummer = 0;
                Nummer = Kopfzeile.GetBelegnummer(FirmenStammdaten, Belegart.Werkzeugbestellung);
                KI.Verwaltungsnummer = Nummer;
            }
            // The number is set first, so the save stores it.
            base.Update();
        }
    }
}
