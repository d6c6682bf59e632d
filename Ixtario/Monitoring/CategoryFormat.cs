namespace Ixtario.Monitoring
{
    /// <summary>
    /// Формат представления категории (Category.IDFormat): те же значения, что DataViewType.
    /// Категории без своего вида (шлейф, раздел, событие) показываются стандартной HTML-карточкой.
    /// </summary>
    public enum CategoryFormat
    {
        Object = DataViewType.Object,
        Device = DataViewType.Device,
        Map = DataViewType.Map,
        Persona = DataViewType.Persona,
        Standart = DataViewType.Html
    }
}
