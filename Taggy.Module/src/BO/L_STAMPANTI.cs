namespace Taggy.Module.BO
{
    /// <summary>
    /// A printer of the user's cloud account: its name there and the system printer it maps to.
    /// </summary>
    public class L_STAMPANTI
    {
        public string NOME_INTERNO { get; set; }
        public string NOME_REALE { get; set; }
    }
}
