/*
 * Requires a single method that returns text for a tooltip.
 */
using Ixtario.Classes;
using Ixtario.Tasks;
using Ixtario.MetaData;

namespace Ixtario.Monitoring
{
    public interface IGuardedObjectDescriptor
    {
        string GetToolTipText();
    }
}
