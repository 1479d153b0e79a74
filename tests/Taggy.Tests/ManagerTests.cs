/*
 * Drive the manager's printer-mapping form and its project helpers against the static
 * Globale_Module.Stampanti list and temporary files. The first test fills that shared list, opens
 * the form, edits grid cells and checks that each edit lands in the list at once. It then checks
 * that cancelling, or closing the window, puts the earlier real names back. The second test builds
 * a project with one trigger and saves it as JSON. It compares the project with that file before
 * and after a change, and empties files on disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Taggy.Manager.Forms;
using Taggy.Manager.Utility;
using Taggy.Module.BO;
using Taggy.Module.Utility;
using Xunit;

namespace Taggy.Tests
{
    /// <summary>Taggy.Manager: the printers form and the project calls.</summary>
    public class ManagerTests
    {
        [Fact]
        public void Stampanti_OgniStampanteCloudPrendeUnaStampanteDelSistema_AnnullaRipristina()
        {
            // The shared static list is filled before the form opens. The second entry has no real
            // name, so after cancelling it must be null again.
            Globale_Module.Stampanti = new List<L_STAMPANTI>
            {
                new L_STAMPANTI { NOME_INTERNO = "Etichette", NOME_REALE = "Vecchia" },
                new L_STAMPANTI { NOME_INTERNO = "Scatole" },
            };
            using (Form_Stampanti f = new Form_Stampanti())
            {
                // Showing the form and pumping messages lets its load handling run before the grid
                // is inspected.
                f.Show();
                Application.DoEvents();
                GridControl grid = Aiuto.Campo<GridControl>(f, "gridControl_Stampanti");
                DataGridViewComboBoxColumn colonna = grid.Columns.OfType<DataGridViewComboBoxColumn>().Single();
                // The choices offer the system queue and also the name already saved in the list,
                // "Vecchia".
                Assert.Contains("Taggy_ZPL", colonna.Items.Cast<string>());
                Assert.Contains("Vecchia", colonna.Items.Cast<string>());
                Assert.Equal("Etichette", grid.Rows[0].Cells[0].Value);

                // Editing a cell writes into the shared list straight away, before any button is
                // pressed, as the next assertion checks.
                grid.Rows[0].Cells[1].Value = "Taggy_ZPL";
                grid.Rows[1].Cells[1].Value = "Taggy_ZPL";
                Assert.Equal(new[] { "Taggy_ZPL", "Taggy_ZPL" }, Globale_Module.Stampanti.Select(s => s.NOME_REALE));

                // Cancelling restores each entry's earlier real name, including the second entry's
                // null.
                Aiuto.Clic(f, "simpleButton_Annulla");
                Assert.Equal(new[] { "Vecchia", null }, Globale_Module.Stampanti.Select(s => s.NOME_REALE));
            }
            // Closed with the window's close box, the edits are undone too.
            using (Form_Stampanti f = new Form_Stampanti())
            {
                f.Show();
                Application.DoEvents();
                Aiuto.Campo<GridControl>(f, "gridControl_Stampanti").Rows[0].Cells[1].Value = "Taggy_ZPL";
                f.Close();
                Assert.Equal("Vecchia", Globale_Module.Stampanti[0].NOME_REALE);
            }
        }

        [Fact]
        public void Progetti_NuovoTriggerConfrontoESvuota()
        {
            string err = null;
            Progetto_class prog = Utility_Manager.Crea_Nuovo_Progetto(ref err);
            // With no project there is nothing to attach a trigger to, so null comes back.
            Assert.Null(Utility_Manager.Crea_Nuovo_Trigger(null, "x", ref err));
            Trigger trg = Utility_Manager.Crea_Nuovo_Trigger(prog, "Avvio", ref err);
            // The new trigger is added to the project itself, and it is the project's only
            // trigger.
            Assert.Same(trg, prog.Triggers.Single());

            string file = Path.Combine(Path.GetTempPath(), "confronto_taggy");
            // SalvaFile_DiTesto appends the tgyp extension, as the later reads of file + ".tgyp"
            // show. Progetti_Uguali is still given the name without it.
            Utility_Module.SalvaFile_DiTesto(Newtonsoft.Json.JsonConvert.SerializeObject(prog), ref err, file, "tgyp");
            Assert.True(Utility_Manager.Progetti_Uguali(prog, file, ref err));
            Assert.Null(err);
            trg.Nome = "Cambiato";
            // Renaming the trigger in memory is enough to make the comparison fail.
            Assert.False(Utility_Manager.Progetti_Uguali(prog, file, ref err));
            // A file that cannot be read counts as equal, with the error.
            Assert.True(Utility_Manager.Progetti_Uguali(prog, file + "_manca", ref err));
            // The error text chains the failing calls, outer method first.
            Assert.StartsWith("Utility_Manager.Progetti_Uguali: Utility_Module.Carica_FileProgetto: ", err);

            // Emptying keeps the file but leaves it with no text. For a path that does not exist,
            // no file is created.
            Utility_Manager.Svuota_FileDiTesto(file + ".tgyp");
            Assert.Equal("", File.ReadAllText(file + ".tgyp"));
            Utility_Manager.Svuota_FileDiTesto(file + "_manca");
            Assert.False(File.Exists(file + "_manca"));
        }
    }
}
