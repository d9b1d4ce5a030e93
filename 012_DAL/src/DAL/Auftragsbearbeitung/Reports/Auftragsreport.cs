/*
 * Declares two report option enums: sort date and material-list price basis.
 */
using DAL.Common.Reports;

namespace DAL.Auftrag.Reports
{
  public enum Sortierdatum{Angebotsdatum, Lieferdatum, Auftragsdatum}
  public enum MateriallistenPreisgrundlage{Verkaufspreis, Einstandspreis, Nettopreis}
}
