/*
 * Adds two events to the stub, reads the GL journal in the window and compares their texts. It
 * then clears the journal and checks that a new read gives an empty grid and the empty-journal
 * status.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // Раздел "Журнал" главного окна рядом с заглушкой прибора: записи журнала прибора
    // текстом JournalItem, очистка журнала, пустой журнал
    public partial class StartWindowTests
    {
        [Fact]
        public void JournalIsReadAsTextsAndCleared()
        {
            Start("GL", "/dev/ttyUSB91", Path.GetTempFileName());
            stand.StandardInput.WriteLine("event 1 3 0");
            stand.StandardInput.WriteLine("event 2 3 0");
            form.selectMenu("jl");
            Click("buttonReadJournal", "journal");
            DataGridView g = (DataGridView)Part("DGVJournal");
            // The first grid row is skipped; column 1 holds each event's text, in the order the
            // events were added.
            Assert.Equal(new[] { "Постановка на охрану", "Снятие с охраны" },
                g.Rows.Cast<DataGridViewRow>().Skip(1).Select(r => r.Cells[1].Value).ToArray());

            Click("buttonClearJournal", "clearJournal");
            Click("buttonReadJournal", "journal");
            Assert.Equal(0, ((DataGridView)Part("DGVJournal")).RowCount);
            Assert.Equal("Журнал пуст", form.labelState.Text);
        }
    }
}
