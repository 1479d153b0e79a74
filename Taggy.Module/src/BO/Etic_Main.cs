using System.Collections.Generic;
using Newtonsoft.Json;
using Taggy.Module.Utility;

namespace Taggy.Module.BO
{
    /// <summary>
    /// A label: its size in millimetres, orientation, elements and variables. Saved as a .tgye file
    /// with Newtonsoft.Json.
    /// </summary>
    public class Etic_Main
    {
        public float Larghezza_mm { get; set; } = 100;
        public float Altezza_mm { get; set; } = 50;

        /// <summary>
        /// Degrees: 0, 90, 180 or 270.
        /// </summary>
        public int Orientamento { get; set; }

        [JsonIgnore]
        public string Orientamento_ZPL
        {
            get { return Utility_Module.Orientamento_To_ZPL(Orientamento); }
        }

        public List<Etic_Oggetto> Lista_Oggetti { get; set; } = new List<Etic_Oggetto>();

        /// <summary>
        /// The next free OID; each new element takes it and bumps it.
        /// </summary>
        public int Oggetti_OID_Max { get; set; } = 1;

        public List<string> Variabili { get; set; } = new List<string>();

        /// <summary>
        /// Numbers every element again from 1, so the OIDs of a label read from a file are unique.
        /// </summary>
        public void AssegnaTuttiGli_OID_Oggetti()
        {
            Oggetti_OID_Max = 1;
            foreach (Etic_Oggetto ogg in Lista_Oggetti)
            {
                ogg.Assegna_OID(this);
            }
        }
    }
}
