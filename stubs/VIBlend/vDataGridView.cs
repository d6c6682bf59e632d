// Заглушка: замена сетки VIBlend vDataGridView (сторонняя библиотека) на основе DataGridView
// WinForms. Есть только члены, которые вызывает программа: колонки и строки (ColumnsHierarchy,
// RowsHierarchy), значения и стиль ячеек (CellsArea), тема; свойства дизайнера только хранятся.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VIBlend.Utilities;
using Grid = System.Windows.Forms.DataGridView;

namespace VIBlend.Utilities
{
    public enum VIBLEND_THEME { LAVANDA }
}

namespace VIBlend.WinForms.DataGridView
{
    public enum FilterDisplayMode { Default }
    public enum GridLinesDisplayMode { DISPLAY_ALL }
    public enum PivotTotalsMode { DISPLAY_BOTH }

    public class DataGridLocalization
    {
    }

    public class GridCellStyle
    {
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public Color TextColorSelected { get; set; }
    }

    /// <summary>
    /// Один общий стиль ячеек на тему: GetDefaultTheme отдаёт тот же объект при каждом вызове.
    /// </summary>
    public class GridTheme
    {
        private static Dictionary<VIBLEND_THEME, GridTheme> themes = new Dictionary<VIBLEND_THEME, GridTheme>();

        public GridCellStyle GridCellStyle { get; private set; }

        public static GridTheme GetDefaultTheme(VIBLEND_THEME theme)
        {
            if (!themes.ContainsKey(theme))
                themes[theme] = new GridTheme { GridCellStyle = new GridCellStyle { Font = Control.DefaultFont, TextColor = Color.Black, TextColorSelected = Color.White } };
            return themes[theme];
        }
    }

    /// <summary>
    /// Строка или колонка сетки; Width задаёт ширину колонки.
    /// </summary>
    public class HierarchyItem
    {
        internal DataGridViewBand band;

        public int Width
        {
            get { return ((DataGridViewColumn)band).Width; }
            set { ((DataGridViewColumn)band).Width = value; }
        }
    }

    public class HierarchyItemsCollection
    {
        private Hierarchy owner;
        private List<HierarchyItem> items = new List<HierarchyItem>();

        internal HierarchyItemsCollection(Hierarchy owner)
        {
            this.owner = owner;
        }

        public HierarchyItem this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>
        /// Колонка с заголовком caption или строка с подписью caption.
        /// </summary>
        public HierarchyItem Add(string caption)
        {
            Grid grid = owner.grid;
            HierarchyItem item = new HierarchyItem();
            if (owner.isColumns)
            {
                item.band = grid.Columns[grid.Columns.Add("c" + grid.Columns.Count, caption)];
            }
            else
            {
                DataGridViewRow row = grid.Rows[grid.Rows.Add()];
                row.HeaderCell.Value = caption;
                item.band = row;
            }
            items.Add(item);
            return item;
        }

        internal void Clear()
        {
            items.Clear();
            if (owner.isColumns) owner.grid.Columns.Clear(); else owner.grid.Rows.Clear();
        }
    }

    /// <summary>
    /// Колонки или строки сетки.
    /// </summary>
    public class Hierarchy
    {
        internal Grid grid;
        internal bool isColumns;

        internal Hierarchy(Grid grid, bool isColumns)
        {
            this.grid = grid;
            this.isColumns = isColumns;
            Items = new HierarchyItemsCollection(this);
        }

        public HierarchyItemsCollection Items { get; private set; }

        public bool Visible
        {
            get { return isColumns ? grid.ColumnHeadersVisible : grid.RowHeadersVisible; }
            set { if (isColumns) grid.ColumnHeadersVisible = value; else grid.RowHeadersVisible = value; }
        }

        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// These settings are only stored in this stub and change nothing in the grid, unlike
        /// VIBlend, where they control dragging, resizing, stretching and header layout.
        /// </summary>
        public bool AllowDragDrop { get; set; }
        public bool AllowResize { get; set; }
        public bool AutoStretchColumns { get; set; }
        public bool Fixed { get; set; }
        public bool ShowExpandCollapseButtons { get; set; }
        public bool CompactStyleRenderingEnabled { get; set; }
        public int CompactStyleRenderingItemsIndent { get; set; }
    }

    public class CellsArea
    {
        private Grid grid;

        internal CellsArea(Grid grid)
        {
            this.grid = grid;
        }

        public bool AllowCellMerge { get; set; }
        public bool ConditionalFormattingEnabled { get; set; }

        public void SetCellValue(HierarchyItem row, HierarchyItem column, object value)
        {
            grid.Rows[row.band.Index].Cells[column.band.Index].Value = value;
        }

        /// <summary>
        /// Стиль переносится в строку (копией), так что последующие изменения общего стиля её не трогают.
        /// </summary>
        public void SetCellDrawStyle(HierarchyItem row, GridCellStyle style)
        {
            DataGridViewCellStyle st = grid.Rows[row.band.Index].DefaultCellStyle;
            st.Font = style.Font;
            st.ForeColor = style.TextColor;
            st.SelectionForeColor = style.TextColorSelected;
        }
    }

    public class vDataGridView : Control
    {
        public enum SELECTION_MODE { CELL_SELECT }

        private Grid grid = new Grid();

        public vDataGridView()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            Controls.Add(grid);
            RowsHierarchy = new Hierarchy(grid, false);
            ColumnsHierarchy = new Hierarchy(grid, true);
            CellsArea = new CellsArea(grid);
        }

        public Hierarchy RowsHierarchy { get; private set; }
        public Hierarchy ColumnsHierarchy { get; private set; }
        public CellsArea CellsArea { get; private set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }

        /// <summary>
        /// All properties from here on are only stored in this stub and have no effect on the grid,
        /// unlike VIBlend, where they switch features such as animation, filtering, grouping,
        /// tooltips and scrolling.
        /// </summary>
        public bool AllowAnimations { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool AllowClipDrawing { get; set; }
        public bool AllowContextMenuColumnChooser { get; set; }
        public bool AllowContextMenuFiltering { get; set; }
        public bool AllowContextMenuGrouping { get; set; }
        public bool AllowContextMenuSorting { get; set; }
        public bool AllowCopyPaste { get; set; }
        public bool AllowDefaultContextMenu { get; set; }
        public bool AllowDragDropIndication { get; set; }
        public bool AllowHeaderItemHighlightOnCellSelection { get; set; }
        public bool AutoUpdateOnListChanged { get; set; }
        public bool BindingProgressEnabled { get; set; }
        public int BindingProgressSampleRate { get; set; }
        public Color BorderColor { get; set; }
        public bool EnableColumnChooser { get; set; }
        public bool EnableResizeToolTip { get; set; }
        public bool EnableToolTips { get; set; }
        public FilterDisplayMode FilterDisplayMode { get; set; }
        public DashStyle GridLinesDashStyle { get; set; }
        public GridLinesDisplayMode GridLinesDisplayMode { get; set; }
        public bool GroupingEnabled { get; set; }
        public int HorizontalScroll { get; set; }
        public int HorizontalScrollBarLargeChange { get; set; }
        public int HorizontalScrollBarSmallChange { get; set; }
        public ImageList ImageList { get; set; }
        public DataGridLocalization Localization { get; set; }
        public bool MultipleSelectionEnabled { get; set; }
        public bool PivotColumnsTotalsEnabled { get; set; }
        public PivotTotalsMode PivotColumnsTotalsMode { get; set; }
        public bool PivotRowsTotalsEnabled { get; set; }
        public PivotTotalsMode PivotRowsTotalsMode { get; set; }
        public bool ScrollBarsEnabled { get; set; }
        public DashStyle SelectionBorderDashStyle { get; set; }
        public bool SelectionBorderEnabled { get; set; }
        public int SelectionBorderWidth { get; set; }
        public SELECTION_MODE SelectionMode { get; set; }
        public int ToolTipDuration { get; set; }
        public int ToolTipShowDelay { get; set; }
        public int VerticalScroll { get; set; }
        public int VerticalScrollBarLargeChange { get; set; }
        public int VerticalScrollBarSmallChange { get; set; }
        public bool VirtualModeCellDefault { get; set; }
    }
}
