/*
 * Lists the kinds of data view, numbered 0 to 6, with None as the default 0.
 */
namespace Ixtario.Monitoring
{
    public enum DataViewType
    {
        None = 0,
        Html = 1,
        Map = 2,
        Object = 3,
        Table = 4,
        Persona = 5,
        Device = 6
    }
}
