namespace Taggy.Module.BO
{
    /// <summary>
    /// A panel's saved size, read back by Utility_Module.Carica_ImpostazioniFinestra.
    /// </summary>
    public class Pannello_Dimensioni
    {
        public string Nome { get; set; }
        public int w { get; set; }
        public int h { get; set; }
    }
}
