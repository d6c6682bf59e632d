using System;

namespace Ixtario.Monitoring
{
	/// <summary>
	/// Событие
	/// </summary>
	[Serializable()]
	public class Event
	{
        /// <summary>
        /// Субъект
        /// </summary>
		public string Subject;
        /// <summary>
        /// Объект
        /// </summary>
        public string Object;
        /// <summary>
        /// Серверное время
        /// </summary>
        public DateTime ServerTime;
        /// <summary>
        /// Время объекта мониторинга
        /// </summary>
        public DateTime ObjectTime;
        /// <summary>
        /// Статус
        /// </summary>
        public int Status;

		/// <summary>
		/// Конструктор
		/// </summary>
        /// <param name="sub">Субъект</param>
        /// <param name="obj">Объект</param>
        /// <param name="st">Серверное время</param>
        /// <param name="ot">Время объекта мониторинга</param>
        /// <param name="stat">Статус</param>
		public Event(string sub, string obj, DateTime st, DateTime ot, int stat)
		{
			// Fields are stored as given, with no null or range checks.
			Subject = sub; Object = obj;
			ServerTime = st; ObjectTime = ot;
			Status = stat;
		}
	}
}
