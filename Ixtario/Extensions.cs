using System;
using System.Globalization;

namespace Ixtario
{
    /// <summary>
    /// Методы-расширения
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Обрезает строку до указанной длины.
        /// </summary>
        /// <param name="str">Исходная строка.</param>
        /// <param name="Length">Длина.</param>
        /// <returns>Исходная строка, но обрезанная.</returns>
        public static string TrimLen(this string str, int Length)
        {
            // A null string throws NullReferenceException here for positive lengths; zero or
            // negative lengths throw ArgumentException first.
            if (Length <= 0) throw new ArgumentException("Длина для проверки строки должна быть больше нуля.");
            else return (str.Length <= Length) ? (str) : (str.Substring(0, Length));
        }

        /// <summary>
        /// Дополняет строку. Добавляет символы перевода и новой строки для дальнейшего заполнения, если это надо.
        /// </summary>
        /// <param name="str">Строка для подготовки.</param>
        /// <param name="Line">Исходные данные для добавления в строку.</param>
        /// <returns>Строку, подготовленную к добавлению в неё новой строки.</returns>
        public static string Append(this string str, string Line)
        {
            // Only the first line has no separator; for example "a".Append("b") gives "a\r\nb",
            // while "".Append("b") gives "b".
            return str += (((str.Length == 0) ? ("") : ("\r\n")) + Line);
        }
        /// <summary>
        /// Время в строковом формате для SQL базы
        /// </summary>
        public static string ToSqlDateTime(this DateTime time) { return "'"+time.ToString("yyyy-MM-dd HH:mm:ss")+"'"; }
        /// <summary>
        /// Время в строковом формате для Access базы
        /// </summary>
        public static string ToAccessDateFormat(this DateTime time) { return "#" + time.ToString(CultureInfo.InvariantCulture) + "#"; }
    }
}
