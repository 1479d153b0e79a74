namespace Taggy.Module.BO
{
    /// <summary>
    /// For Copia_Proprieta_Oggetto: the destination member Campo_Interno takes the source path Campo_Esterno.
    /// </summary>
    public class CampoSorg_CampoDest
    {
        public string Campo_Interno { get; set; }
        public string Campo_Esterno { get; set; }
    }
}
