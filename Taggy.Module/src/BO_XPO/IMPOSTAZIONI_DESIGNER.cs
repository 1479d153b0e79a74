/*
 * DevExpress XPO persistent row keyed by an integer OID that holds the two screen DPI values the
 * designer scales by.
 */
using DevExpress.Xpo;

namespace Taggy.Module.BO_XPO
{
    public class IMPOSTAZIONI_DESIGNER : XPLiteObject
    {
        public IMPOSTAZIONI_DESIGNER(Session session) : base(session) { }

        [Key]
        public int OID { get; set; }
        public float DPI_SCHERMO_X { get; set; }
        public float DPI_SCHERMO_Y { get; set; }
    }
}
