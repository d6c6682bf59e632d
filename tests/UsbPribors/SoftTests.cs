using System;
using System.IO;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Главное окно рядом с заглушкой прибора (GLav, soft= - файл принятой прошивки)
    // и заглушкой программы прошивки (stubs/FlashUtility): нет файла - ничего не запускается; файл
    // доходит до прибора, 100 % и сообщение об успехе, порт снова у программы; прибор отключен - сообщение WriteSoft
    public partial class StartWindowTests
    {
        void Update(string file, bool unplug = false)
        {
            form.textSoftFile.Text = file;
            form.startSoft();
            // прибор отключен, пока WriteSoft ждет перед запуском программы прошивки
            if (unplug)
                stand.StandardInput.WriteLine("quit");
            Assert.False(form.buttonSoft.Enabled);
            Assert.True(Wait(() => form.buttonSoft.Enabled, 60));
        }

        [Fact]
        public void UpdateSendsFileThroughUtilityAndGivesPortBack()
        {
            string file = Path.GetTempFileName(), got = file + ".soft";
            byte[] firmware = new byte[1000];
            new Random(13).NextBytes(firmware);
            File.WriteAllBytes(file, firmware);
            MetaDataProgramm.dirWriteSoft = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FlashUtility.exe");
            Start("GLav", "/dev/ttyUSB90", file + ".img soft=" + got);
            form.selectMenu("ws");
            Assert.Same(form.buttonSoft.Parent, form.panelSection.Controls[0]);

            Update(file + ".none");
            Assert.Equal("", form.labelState.Text);
            Assert.False(File.Exists(got));

            Pribor before = form.pribor;
            Update(file);
            Assert.Equal(100, form.progressBar.Value);
            Assert.Equal("Прошивка успешно завершена.", form.labelState.Text);
            Assert.Equal(firmware, File.ReadAllBytes(got));
            Assert.True(Wait(() => form.pribor != null && form.pribor != before, 30));

            Update(file, true);
            Assert.StartsWith("Проверьте соединение прибора и компьютера", form.labelState.Text);
            stand = null;
        }
    }
}
