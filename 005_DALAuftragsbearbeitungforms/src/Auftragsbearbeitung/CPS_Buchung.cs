/*
 * Declares an empty placeholder class, CPS_Buchung, in DAL.Auftrag; it has only a parameterless
 * constructor.
 */
namespace DAL.Auftrag
{
    public class CPS_Buchung
    {
        public CPS_Buchung()
        {
        }
    }
}
