using System;
using System.IO;
using System.Windows.Forms;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Резервная копия GL: память прибора, которую читает fillQueue("readBackup"), - в файл, который
    /// выбирает пользователь; файл - в прибор (fillQueue("writeBackup")). Файл - образ настроек, как
    /// в окне (блок n с (n-1)*16).
    /// </summary>
    public partial class FormMain
    {
        ToolStripButton buttonBackupRead;
        ToolStripButton buttonBackupWrite;

        void initBackup()
        {
            buttonBackupRead = new ToolStripButton("Резервная копия в файл") { Name = "readBackup", Visible = false };
            buttonBackupWrite = new ToolStripButton("Резервная копия в прибор") { Name = "writeBackup", Visible = false };
            buttonBackupRead.Click += (s, e) =>
            {
                using (SaveFileDialog d = new SaveFileDialog { Filter = "Резервная копия (*.bin)|*.bin|Все файлы|*.*" })
                    if (d.ShowDialog(this) == DialogResult.OK)
                        readBackup(d.FileName);
            };
            buttonBackupWrite.Click += (s, e) =>
            {
                using (OpenFileDialog d = new OpenFileDialog { Filter = "Резервная копия (*.bin)|*.bin|Все файлы|*.*" })
                    if (d.ShowDialog(this) == DialogResult.OK)
                        writeBackup(d.FileName);
            };
            toolRW.Items.Add(buttonBackupRead);
            toolRW.Items.Add(buttonBackupWrite);
            // после обработчиков окна: прибор уже создан или убран
            wp.Connect += (s, isConnect, port, res, name) => inForm(showButtonsBackup);
            wp.DisConnect += (s, isConnect, isError) => inForm(showButtonsBackup);
        }

        void showButtonsBackup()
        {
            buttonBackupRead.Visible = buttonBackupWrite.Visible = pribor is GL;
        }

        /// <summary> Чтение для резервной копии - как чтение конфигурации, образ - в файл </summary>
        public void readBackup(string file)
        {
            startJob("read", () =>
            {
                readBuffer = new byte[0x10008 * 16];
                readLength = 0;
                pribor.fillQueue("readBackup", pocketNull, dataSettings, pribor.createListPartArray());
            }, replies =>
            {
                try
                {
                    File.WriteAllBytes(file, dataSettings);
                    labelState.Text = "Резервная копия сохранена: " + file;
                }
                catch (Exception ex)
                {
                    writeLogFile.writeException(ex);
                    labelState.Text = "Ошибка: " + ex.Message;
                }
            });
        }

        /// <summary>
        /// Запись резервной копии: поля прибора (радиоустройства для "LineDevice") - из файла, в прибор
        /// - образ файла. Запись кончается перезапуском прибора, как запись конфигурации.
        /// </summary>
        public void writeBackup(string file)
        {
            if (pribor == null || actionRW != "")
                return;
            try
            {
                byte[] data = File.ReadAllBytes(file);
                pribor.convertArrInField(data);
                dataSettings = data;
            }
            catch (Exception ex)
            {
                writeLogFile.writeException(ex);
                labelState.Text = "Ошибка разбора конфигурации";
                // поля прибора - снова из прочитанного образа
                if (MetaDataProgramm.isReadConf)
                    pribor.convertArrInField(dataSettings);
                return;
            }
            startExchange("write", () => pribor.fillQueue("writeBackup", pocketNull, dataSettings, pribor.createListPartArray()));
        }
    }
}
