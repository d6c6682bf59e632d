/*
 * Widens a zone-grid column on a Cobalt panel, then closes the window so the width is saved to
 * sett.xml. It then opens a new window, reads, and checks that the width was restored.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Ширина колонки таблицы раздела, измененная в окне, сохраняется в sett.xml при закрытии и
    // восстанавливается при новом запуске окна
    public partial class StartWindowTests
    {
        DataGridViewColumn ZoneColumn(string header)
        {
            // The menu is selected on each call, so after a restart the column comes from the new
            // window's grid.
            form.selectMenu("zn");
            DataGridView g = (DataGridView)form.panelSection.Controls.Find("DGVSHParamm", true).Single();
            return g.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header);
        }

        [Fact]
        public void ChangedColumnWidthSurvivesRestart()
        {
            string dirAppData = MetaDataProgramm.dirAppData;
            // dirAppData is static, so pointing it at a layout subfolder keeps this sett.xml
            // apart. The finally block restores the old value even when an assertion fails.
            MetaDataProgramm.dirAppData = Directory.CreateDirectory(Path.Combine(dirAppData, "layout")).FullName;
            try
            {
                Start("Cobalt", "/dev/ttyUSB112", CobaltImage());
                Read();
                // The column must not already be 222, or the later check would prove nothing.
                Assert.NotEqual(222, ZoneColumn("Описание").Width);
                ZoneColumn("Описание").Width = 222;
                form.Close();
                Assert.Contains("<nameZone>222</nameZone>", File.ReadAllText(Path.Combine(MetaDataProgramm.dirAppData, "sett.xml")));

                form = new FormMain();
                form.Show();
                Assert.True(Wait(() => form.pribor != null, 30));
                Read();
                Assert.Equal(222, ZoneColumn("Описание").Width);
            }
            finally
            {
                MetaDataProgramm.dirAppData = dirAppData;
            }
        }
    }
}
