namespace Taggy.Module.BO
{
    /// <summary>
    /// The designer's settings, kept in the database as IMPOSTAZIONI_DESIGNER.
    /// </summary>
    public class Impostazioni_Designer
    {
        public float DPI_SCHERMO_X { get; set; } = 96;
        public float DPI_SCHERMO_Y { get; set; } = 96;
    }
}
