using System;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Раздел "Обновление ПО" (кнопка ws): файл прошивки уходит в прибор через внешнюю программу
    /// прошивки (WriteSoft; путь к ней - настройка dirWriteSoft в UsbPribors.exe.config). На время
    /// прошивки окно отдает ей порт прибора (_isIgnore), WriteSoft по окончании возвращает его
    /// программе, и прибор опознается заново. Проценты - в полосе, сообщения - в строке состояния.
    /// </summary>
    public partial class FormMain
    {
        public TextBox textSoftFile;
        public Button buttonSoft;

        partial void initSoft()
        {
            if (MetaDataProgramm.dirWriteSoft == "")
                MetaDataProgramm.dirWriteSoft = Path.Combine(MetaDataProgramm.ApplicationStartupPath, ConfigurationManager.AppSettings["dirWriteSoft"] ?? "");
            textSoftFile = new TextBox { Name = "textSoftFile", Width = 450 };
            Button buttonFile = new Button { Text = "Выбрать...", AutoSize = true };
            buttonSoft = new Button { Name = "buttonSoft", Text = "Обновить ПО", AutoSize = true };
            buttonFile.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Title = "Файл прошивки" })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        textSoftFile.Text = dialog.FileName;
            };
            buttonSoft.Click += (s, e) => startSoft();
            FlowLayoutPanel view = new FlowLayoutPanel { Name = "viewSoft" };
            view.Controls.AddRange(new Control[] { new Label { Text = "Файл прошивки:", AutoSize = true }, textSoftFile, buttonFile, buttonSoft });
            sections["Soft"] = () => view;
        }

        /// <summary> Прошивка прибора файлом из textSoftFile на порту прибора; WriteSoft.Start - в своем потоке </summary>
        public void startSoft()
        {
            string file = textSoftFile.Text, port = wp._port;
            WriteSoft soft = new WriteSoft();
            soft.PercentEvent += (s, percent) => inForm(() =>
            {
                progressBar.Value = Math.Min(progressBar.Maximum, percent);
                labelState.Text = "Обновление ПО: " + percent + " %";
            });
            soft.MessageEvent += (s, text) => inForm(() => labelState.Text = text);
            buttonSoft.Enabled = false;
            progressBar.Maximum = 100;
            progressBar.Value = 0;
            labelState.Text = "";
            wp._isIgnore = true;
            new Thread(() =>
            {
                try
                {
                    soft.Start(file, MetaDataProgramm.dirWriteSoft, port);
                }
                catch (Exception ex)
                {
                    // программа прошивки не запустилась: порт - программе, как в конце Start
                    writeLogFile.writeException(ex);
                    wp._isIgnore = false;
                    wp.onTestPockets();
                    inForm(() => labelState.Text = "Ошибка: " + ex.Message);
                }
                inForm(() => buttonSoft.Enabled = true);
            }) { IsBackground = true, Name = "WriteSoft" }.Start();
        }
    }
}
