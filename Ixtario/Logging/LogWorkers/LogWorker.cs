using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Collections.Concurrent;
using Ixtario.Logging.LogRecordClasses;

namespace Ixtario.Logging.LogWorkers
{
	public class LogWorker : ILogWorker, IDisposable
	{
		private const string Key = "F6gf6RbvcGUa9JYAW0:x";

		//--временные переменные
		static string FilePath = "";
		private static string _startDirectory = "";

		static FileStream fStream = null;
		static DateTime LastTime = DateTime.Now;
		//--временные переменные
		static bool UseEncryption = true;

		//--тех переменные для работы с расписанием в INI ФАЙЛЕ
		static int Level;
		static DateTime StartTime;
		static DateTime StopTime;

		/// <summary>
		/// Возвращает и устанавливает базовый каталог логов
		/// </summary>
		static string StartDirectory
		{
			get
			{
				return _startDirectory;
			}
			set
			{
				_startDirectory = value.Trim();
				if( _startDirectory.Length == 0 || _startDirectory[_startDirectory.Length - 1].ToString() != @"\" )
					_startDirectory = _startDirectory + @"\";
			}
		}
		//--тех переменные для работы с расписанием в INI ФАЙЛЕ

		//----Методы класса----
		public LogWorker(string logFilePath, bool useEncryption = false, string iniFilePath = null, int maxRecordLevel = int.MaxValue)
		{
			StartDirectory = logFilePath;
			UseEncryption = useEncryption;

			//Если указан INI файл, то выполняется его разбор и формирование параметров работы
			if (iniFilePath != null)
				{
				try
				{
					//Если указанного файла не существует, то выбрасывается исключение
					if (!File.Exists(iniFilePath))
						throw new FileNotFoundException("На найден файл конфигурации логирования по адресу: \"" + iniFilePath + "\"");

					//Чтение всего конфигурационного файла
					string iniContent = File.ReadAllText(iniFilePath, Encoding.GetEncoding(1251));

					//Разбиение файла по разделителю - \r\n
					string[] iniStrings = iniContent.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

					int duration = 0 + 48;	//Длительность работы - Настройка не указанна - ставим по умолчанию 48 часов
					int level = 0;			//Уровень фильтра ошибок (идёт сравнение с записью лога, в случае если запись имеет уровень выше, чем указанный в ini, то такая запись не будет записана)
					bool rewriteOnStart = false;//Сбросить старый файл, если находится на перезаписи?
					DateTime startTime = DateTime.Now;	//Время старта записывания в лог файл
					bool startTimeIsSet = false;	//Присутствует параметр старт?

					//Перебор всех строк конфигурационного файла
					for (int j = 0; j < iniStrings.Length; j++)
					{
						//Если обнаружен комментарий, то удаляем его, и все что после него
						if (iniStrings[j].IndexOf(';') > -1)
							iniStrings[j] = iniStrings[j].Substring(0, iniStrings[j].IndexOf(';')).Trim();

						//Имя параметра и его значение разделяются знаком '='
						string[] paramArray = iniStrings[j].Split(new char[] { '=' });
						if (paramArray.Length == 2)
						{
							//Параметр отвечающий за продолжительность (также работает параметр при положительном символе в любом месте строки)
							if (paramArray[0].Trim().IndexOf("Duration") != -1)
								duration = Convert.ToInt32(paramArray[1]);

							//Параметр отвечающий за уровень фильтрации логов (также работает параметр при положительном символе в любом месте строки)
							if (paramArray[0].Trim().IndexOf("Level") != -1)
								level = Convert.ToInt32(paramArray[1]);

							//Параметр отвечающий за перезапись файла лога при старте (также работает параметр при положительном символе в любом месте строки)
							//ВАЖНО!!!
							//Параметр всего лишь указывает, что для файла с именем в формате даты-времени будет сделана перезапись старого файла лога. (если такой файл существует)
							//Таким образом старый файл будет полностью очищен (перезаписан с нуля и существует его не будет)
							if (paramArray[0].Trim().IndexOf("RewriteOnStart") != -1)
								if (paramArray[1].Trim().ToLower() == "true")
									rewriteOnStart = true;

							//Параметр отвечающий за время старта записи логов
							if (paramArray[0].Trim().IndexOf("StartTime") != -1)
							{
								startTime = Convert.ToDateTime(paramArray[1]);
								startTimeIsSet = true;
							}
						}
					}

					//Если не установлено время старта записи логов, то переопределяем ini файл, и добавляем эту запись (устанавливаем время запуска записи)
					if (!startTimeIsSet)
						{
						FileStream fs = File.Open(iniFilePath, FileMode.Append, FileAccess.Write);
						byte[] bytes = Encoding.GetEncoding(1251).GetBytes("\r\n\r\nStartTime=" + startTime + "    ;записал KLX");
						fs.Write(bytes, 0, bytes.Length);
						fs.Close();
						};

					//Если выходит за границы, то ставим стандартный срок действия
					duration = (duration < 0 || duration > 48) ? 48 : duration;

					//Производим расчёт времени окончания записи логов
					DateTime stopTime = startTime.AddHours(duration);

					//Если время завершения больше текущего, а также установлен хотябы один уровень ошибки, то начинаем записывать лог в файл
					//(т.е. происходит начало записи и окончание записи)
					if (stopTime >= DateTime.Now && level > 0)
					{
						//Инициализация создания файла
						InitializationFile(rewriteOnStart);

						Level = level;		  //Запоминаем уровень фильтрации ошибок
						StartTime = startTime; //Запоминаем время начала записи по расписанию
						StopTime = stopTime;  //Запоминаем время окончания записи во времени
					}
					else
						return;
				}
				catch (Exception e)
				{
					Console.WriteLine("LogWorker() ERROR. Путь до INI файла: \"" + iniFilePath + "\"\r\n" + e + "\r\n" + e.StackTrace);
				}
			}
			else
			{
				//Если INI файл не указан,
				//то запись логов производится всегда

				//Инициализация создания файла
				try
				{
					InitializationFile(false);
					Level = maxRecordLevel;
					StartTime = DateTime.Now;
					StopTime = DateTime.MaxValue;
				}
				catch (Exception e)
				{
					Console.WriteLine("LogWorker() ERROR. \r\n" + e + "\r\n" + e.StackTrace);
				}
			}

			//Запуск таймера отложенного логирования
			tmrWriteQueueToFile.Elapsed += (s, e) => WriteQueueToFile();
			tmrWriteQueueToFile.Start();
		}

		//Создание файла на запись
		private static void InitializationFile(bool rewriteFileOnStart = false)
		{
			//Текущее время
			DateTime date = DateTime.Now;

			//Начальный путь ко всем дочерним каталогам
			string dirStartPath = StartDirectory + date.Year + @"\" + date.Month + @"\"; //\ДИРЕКТОРИЯ С ТЕКУЩИМ ГОДОМ\ДИРЕКТОРИЯ С ТЕКУЩИМ МЕСЯЦЕМ\
			//Полный путь вместе с именем файла
			string path = dirStartPath + date.ToString().Replace(':', '-').Replace('/', '-') + ".log"; //\ДИРЕКТОРИЯ С ТЕКУЩИМ ГОДОМ\ДИРЕКТОРИЯ С ТЕКУЩИМ МЕСЯЦЕМ\ДАТА-ВРЕМЯ ЗАПИСИ ФАЙЛА.log

			//Если текущий каталог не существует, то рекурсивно генерируем путь ко всем директориям, согласно выше сформированному образцу
			if (!(Directory.Exists(dirStartPath)))
				Directory.CreateDirectory(dirStartPath);

			//Если указанный для записи файл не существует (в том числе и если указан rewriteFileOnStart), то выполняется его создание
			if (!File.Exists(path) || rewriteFileOnStart)
			{
				FileStream ff = File.Create(path);
				ff.Flush(true);
				ff.Close();
			}

			//Указываем полный путь к файлу в который будет производиться запись лога
			FilePath = path;
			fStream = new FileStream(path, FileMode.Append);
		}

		//Шифрование входного потока
		private static string Encrypt(string Text)
		{
			string encryptText = "";
			for (int i = 0; i < Text.Length; i++)
			{
				int b = Encoding.GetEncoding(1251).GetBytes(Text[i].ToString())[0];
				int a = Key[i % Key.Length];
				b = b ^ a;
				encryptText = encryptText + b.ToString("000");
			}
			return encryptText;
		}

		//Дешифрование входного потока
		private static string Decrypt(string Text)
		{
			try
			{
				string normalText = "";
				for (int i = 0; i < Text.Length; i = i + 3)
				{
					int t = Convert.ToInt32(Text.Substring(i, 3));
					int k = Key[i / 3 % Key.Length];
					t = t ^ k;
					normalText = normalText + Encoding.GetEncoding(1251).GetString(new byte[] { (byte)t });
				}
				return normalText;
			}
			catch (Exception)
			{
				return "";
			}
		}

		private ConcurrentQueue<ILogRecord> queue = new ConcurrentQueue<ILogRecord>();
		Timer tmrWriteQueueToFile = new Timer(200);

		private void WriteQueueToFile()
		{
			//Остановка таймера
			tmrWriteQueueToFile.Stop();

			//Формирование записи и таймера записывания лога в файл
			try
			{
				ILogRecord record;

				while (queue.TryDequeue(out record))	//Запись будет происходить до тех пор, пока очередь не опустеет
				{
					WriteRecordInFile(record);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Ошибка записи лога в файл!\r\n" + e);
			}
			finally
			{
				//Если время окончания записывания логов выходит за границу, то останавливается таймер, иначе происходит запуск таймера
				if (StopTime >= DateTime.Now)
					tmrWriteQueueToFile.Start();
			}
		}

		private void WriteRecordInFile(ILogRecord record)
		{
			//Получение строки записи в лог
			string recordStr = record.GetRecordText();

			//В случае если использовано шифрование, то строка записи шифруется
			string encryptStr = UseEncryption ? Encrypt(recordStr) : recordStr;

			//Если дата последней записи не совпадает с текущей датой, то производится пересоздание файла
			if (DateTime.Now.Date != LastTime.Date)
				InitializationFile();

			//Кодирование строки в Win 1251
			byte[] encBytes = Encoding.GetEncoding(1251).GetBytes(encryptStr + "\r\n");

			//Запись потока в файл
			fStream.Write(encBytes, 0, encBytes.Length);
			fStream.Flush(true);

			//Значение времени записи последнего лога
			LastTime = DateTime.Now;
		}

		public void AddRecord(ILogRecord record)
		{
			//Определение текущего времени
			DateTime date = DateTime.Now;

			//Игнорирование записи, если она не удовлетворяет нижеперечисленным условиям:
			if (record.Level > Level || date < StartTime || date > StopTime)
				return;

			//Добавление записи в коллекцию
			queue.Enqueue(record);
		}

		//Методы отвечающие за освобождение ресурсов
		private bool disposed = false;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// Dispose managed resources.

					//Остановка таймера отложенного логирования
					tmrWriteQueueToFile.Stop();

					while (!queue.IsEmpty)
					{
						ILogRecord record;
						//Попытка извлечения записи из очереди
						if (!queue.TryDequeue(out record))
							continue;

						//Запись логов в файл
						try
						{
							WriteRecordInFile(record);
						}
						catch (Exception) { }
					}

					//Закрытие файла лога и освобождение таймера
					if (fStream != null)
						fStream.Close();
					tmrWriteQueueToFile.Dispose();
				}
				disposed = true;
			}
		}

		~LogWorker()
		{
			Dispose(false);
		}
	}
}
