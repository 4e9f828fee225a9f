// Stand-in for the Xamarin.Forms Android platform: the table view renderer (a ListView whose
// adapter, the model renderer, gives one row per section header, a TextCell of the section's
// title, and one per cell) and the cell renderers: GetCell makes a cell's native view through
// GetCellCore; a text cell is shown by a BaseCellView, a view cell by a layout holding its view's
// renderer.
using Android.Content;
using System.Collections.Generic;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    using BaseAdapter = global::Android.Widget.BaseAdapter;
    using LinearLayout = global::Android.Widget.LinearLayout;
    using ListView = global::Android.Widget.ListView;

    public partial class TableViewRenderer : ViewRenderer<TableView, ListView>
    {
        public TableViewRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TableView> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                this.SetNativeControl(new ListView(this.Context));
            }

            if (e.NewElement != null)
            {
                this.Control.Adapter = this.GetModelRenderer(this.Control, e.NewElement);
            }
        }

        protected virtual TableViewModelRenderer GetModelRenderer(ListView listView, TableView view) =>
            new TableViewModelRenderer(this.Context, listView, view);
    }

    public partial class TableViewModelRenderer : BaseAdapter
    {
        private readonly Context context;
        private readonly List<Cell> cells = new List<Cell>();

        public TableViewModelRenderer(Context context, ListView listView, TableView view)
        {
            this.context = context;
            foreach (TableSection section in view.Root)
            {
                this.cells.Add(new TextCell { Text = section.Title });
                this.cells.AddRange(section);
            }
        }

        public override int Count => this.cells.Count;

        public Cell GetCellForPosition(int position) => this.cells[position];

        public override AView GetView(int position, AView convertView, AViewGroup parent)
        {
            Cell cell = this.GetCellForPosition(position);
            var renderer = Internals.Registrar.Registered.GetHandlerForObject<CellRenderer>(cell)
                ?? (cell is ViewCell ? new ViewCellRenderer() : (CellRenderer)new TextCellRenderer());
            return renderer.GetCell(cell, convertView, parent, this.context);
        }
    }

    public partial class CellRenderer : IRegisterable
    {
        public AView GetCell(Cell item, AView convertView, AViewGroup parent, Context context) =>
            this.GetCellCore(item, convertView, parent, context);

        protected virtual AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context) =>
            new BaseCellView(context, item);
    }

    public partial class TextCellRenderer : CellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            var view = new BaseCellView(context, item);
            view.MainText = (item as TextCell)?.Text;
            return view;
        }
    }

    public partial class ViewCellRenderer : CellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            var container = new LinearLayout(context);
            if (item is ViewCell viewCell && viewCell.View != null)
            {
                container.AddView(Platform.CreateRendererWithContext(viewCell.View, context).View);
            }

            return container;
        }
    }

    /// <summary>
    /// The native view of a cell: its main text, in the cell's text colour or the default one.
    /// </summary>
    public partial class BaseCellView : LinearLayout
    {
        public BaseCellView(Context context, Cell cell)
            : base(context)
        {
            this.Cell = cell;
        }

        public Cell Cell { get; }

        public string MainText { get; set; }

        public Color DefaultMainTextColor { get; private set; } = Color.Default;

        public void SetDefaultMainTextColor(Color defaultColor) => this.DefaultMainTextColor = defaultColor;
    }
}
