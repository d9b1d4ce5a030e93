/*
 * Declares an empty placeholder class, CPSPersonenKonten, in DAL.Auftrag; it has only a
 * parameterless constructor.
 */
namespace DAL.Auftrag
{
    public class CPSPersonenKonten
    {
        public CPSPersonenKonten()
        {
        }
    }
}
