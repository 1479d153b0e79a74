/*
 * DevExpress XPO persistent row keyed by an integer OID, holding the FILE_PROG_ATTIVO string and
 * the ULTIMO_AGG timestamp.
 */
using System;
using DevExpress.Xpo;

namespace Taggy.Module.BO_XPO
{
    public class MANAG_VS_SERV : XPLiteObject
    {
        public MANAG_VS_SERV(Session session) : base(session) { }

        [Key]
        public int OID { get; set; }
        public string FILE_PROG_ATTIVO { get; set; }
        public DateTime ULTIMO_AGG { get; set; }
    }
}
