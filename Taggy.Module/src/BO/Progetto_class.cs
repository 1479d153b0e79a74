using System.Collections.Generic;

namespace Taggy.Module.BO
{
    /// <summary>
    /// A project, saved as a .tgyp file in JSON.
    /// </summary>
    public class Progetto_class
    {
        public List<Trigger> Triggers { get; set; } = new List<Trigger>();
    }

    public class Trigger
    {
        public string Nome { get; set; }
    }
}
