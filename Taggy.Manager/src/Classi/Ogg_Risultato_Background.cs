/*
 * Plain data holder with two string fields and one timestamp field.
 */
using System;

namespace Taggy.Manager.Classi

{
    public class Ogg_Risultato_Background
    {
        public String Servizio_File_Prog_Attivo;

        /// <summary>
        /// Defaults to DateTime.MinValue until a value is assigned.
        /// </summary>
        public DateTime Servizio_Ultimo_Agg = DateTime.MinValue;

        public String Errore;

    }
}
