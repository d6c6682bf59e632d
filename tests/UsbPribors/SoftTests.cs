using System;
using System.Diagnostics;
using System.IO;
using UsbPribors;
using Xunit;

namespace Tests
{
    // U13 через главное окно рядом с заглушкой прибора (Гранит-Лавина, soft= - файл принятой прошивки)
    // и заглушкой программы прошивки (stubs/FlashUtility): нет файла - ничего не запускается; файл
    // доходит до прибора, 100 % и сообщение об успехе, порт снова у программы; прибор отключен - сообщение WriteSoft
    public class SoftTests : IDisposable
    {
        const string port = "/dev/ttyUSB90";
        Process stand;
        FormMain form;

        public void Dispose()
        {
            if (form != null)
                form.Close();
            if (!stand.HasExited)
            {
                stand.StandardInput.WriteLine("quit");
                stand.WaitForExit(5000);
            }
            MetaDataProgramm.isConnect = MetaDataProgramm.isReadConf = false;
        }

        void Update(string file, bool unplug = false)
        {
            form.textSoftFile.Text = file;
            form.startSoft();
            // прибор отключен, пока WriteSoft ждет перед запуском программы прошивки
            if (unplug)
                stand.StandardInput.WriteLine("quit");
            Assert.False(form.buttonSoft.Enabled);
            Assert.True(StartWindowTests.Wait(() => form.buttonSoft.Enabled, 60));
        }

        [Fact]
        public void UpdateSendsFileThroughUtilityAndGivesPortBack()
        {
            string file = Path.GetTempFileName(), got = file + ".soft";
            byte[] firmware = new byte[1000];
            new Random(13).NextBytes(firmware);
            File.WriteAllBytes(file, firmware);
            ProcessStartInfo si = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PanelStub.exe") + " GLav " + port + " soft=" + got);
            si.UseShellExecute = false;
            si.RedirectStandardInput = true;
            si.RedirectStandardOutput = true;
            stand = Process.Start(si);
            stand.BeginOutputReadLine();
            Assert.True(StartWindowTests.Wait(() => File.Exists(port), 10));
            MetaDataProgramm.dirWriteSoft = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FlashUtility.exe");
            form = new FormMain();
            form.Show();
            Assert.True(StartWindowTests.Wait(() => form.pribor != null, 30));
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
            Assert.True(StartWindowTests.Wait(() => form.pribor != null && form.pribor != before, 30));

            Update(file, true);
            Assert.StartsWith("Проверьте соединение прибора и компьютера", form.labelState.Text);
        }
    }
}
