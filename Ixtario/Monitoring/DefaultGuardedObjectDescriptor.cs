/*
 * Builds the default tooltip text for a GuardedObject: the number and name, then the address,
 * telephone and comment, each on its own line. GuardedObject.ToolTipText creates one of these and
 * binds it to itself when no other descriptor is set.
 */
using System;
using System.Windows.Forms;

namespace Ixtario.Monitoring
{
    [Serializable]
    public class DefaultGuardedObjectDescriptor : IGuardedObjectDescriptor
    {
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

        public DefaultGuardedObjectDescriptor()
        {
        }

        /// <summary>
        /// Получить текст всплывающей подсказки
        /// </summary>
        /// <returns>Строка для всплывающей подсказки, выводимой в элементе управления от клиента</returns>
        public string GetToolTipText()
        {
            string text;
            text = String.Format("{0:0000} {1}", GuardedObject.Number, GuardedObject.Name);

            text += separator + GuardedObject.Address;
            text += separator + GuardedObject.Telephone;
            text += separator + GuardedObject.Comment;

            // A blank field leaves two separators in a row, and one pass of Replace merges each
            // such pair. For example, an empty address puts the telephone line directly under the
            // name line.
            return text.Replace(separator + separator, separator);
        }
    }
}
