/*
 * Base tooltip builder for a GuardedObject. It yields the zero-padded number and the name,
 * followed by the server name in angle brackets when ServerName has non-blank text. Subclasses
 * override GetToolTipText, call the base version and append their own lines using the protected
 * separator.
 */
using System;

namespace Ixtario.Monitoring
{
    /// <summary>
    /// Базовый класс для получения текста всплывающей подсказки
    /// </summary>
    [Serializable]
    public abstract class GuardedObjectDescriptor : IGuardedObjectDescriptor
    {
        private string serverName;
        public string ServerName
        {
            get
            {
                return this.serverName;
            }
            set
            {
                serverName = value;
            }
        }

        private GuardedObject guardedObject;
        public GuardedObject GuardedObject
        {
            get
            {
                return this.guardedObject;
            }
            set
            {
                this.guardedObject = value;
            }
        }


        protected string separator = Environment.NewLine;

        protected GuardedObjectDescriptor()
        {
        }

        /// <summary>
        /// Получить текст всплывающей подсказки
        /// </summary>
        /// <returns>Строка для всплывающей подсказки, выводимой в элементе управления от клиента</returns>
        public virtual string GetToolTipText()
        {
            // With no object bound, the tooltip is an empty string rather than an error.
            if (this.GuardedObject == null)
                return "";
            // The 0000 format pads the number to at least four digits: Number 7 gives "0007 Name",
            // and 12345 stays "12345 Name".
            var text = String.Format("{0:0000} {1}", GuardedObject.Number, GuardedObject.Name);

            if (!string.IsNullOrWhiteSpace(ServerName))
                text += " <" + ServerName + ">";

            return text;
        }
    }
}
