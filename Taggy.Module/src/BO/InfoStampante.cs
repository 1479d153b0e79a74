namespace Taggy.Module.BO
{
    /// <summary>
    /// A printer of this system, as StampantiHelper.ElencaStampanti lists it.
    /// </summary>
    public class InfoStampante
    {
        public string Nome { get; set; }
        public string Porta { get; set; }
        public bool Condivisa { get; set; }
        public bool DiRete { get; set; }
        public bool Locale { get; set; }
        public string NomeCondivisione { get; set; }
        public string NomeServer { get; set; }
        public string PercorsoCompleto { get; set; }
    }
}
