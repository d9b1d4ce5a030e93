using DAL.Common.Reports;
using Konstanten;

namespace DAL.Auftrag.Reports
{
  public enum Sortierdatum{Angebotsdatum, Lieferdatum, Auftragsdatum}
  public enum MateriallistenPreisgrundlage{Verkaufspreis, Einstandspreis, Nettopreis}
}
