/*
 * Tooltip builder for stationary objects: the base line with number, name and server, followed by
 * labelled address, telephone and description lines.
 */
using System;
using Ixtario.Monitoring;

namespace Ixtario.Monitoring
{
    [Serializable]
    public class StationaryGuardedObjectDescriptor : GuardedObjectDescriptor
    {
        public override string GetToolTipText()
        {
            if (this.GuardedObject == null)
                return "";
            var text = base.GetToolTipText() +
                         separator + "Адрес: " + GuardedObject.Address +
                         separator + "Тел.: " + GuardedObject.Telephone +
                         separator + "Описание: " + GuardedObject.Comment;

            // The labels keep empty fields from producing blank lines, so any pair of separators
            // here comes from line breaks inside the field text itself.
            return text.Replace(separator + separator, separator);
        }
    }
}
