// Stand-in for ComponentOne's C1.WPF controls BMTool calls: C1Expander, C1Icon/C1IconTemplate, C1TreeView/C1TreeViewItem
// (with in-place header editing and drag and drop through C1DragDropManager), and the C1TransformToVisual extension.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace C1.WPF
{
    /// <summary>
    /// Adds nothing to WPF's Expander in this stub; ComponentOne's C1Expander is its own control,
    /// with its own template and extra properties such as ExpandIconAlignment.
    /// </summary>
    public class C1Expander : Expander
    {
    }

    public class C1Icon : ContentControl
    {
        public C1Icon(Geometry geometry)
        {
            var path = new Path { Data = geometry, Stretch = Stretch.Uniform };
            path.SetBinding(Shape.FillProperty, new Binding(nameof(Foreground)) { Source = this });
            Content = path;
            Width = 10;
            Height = 10;
        }
    }

    public class C1IconTemplate
    {
        private readonly Func<C1Icon> _createIcon;

        public C1IconTemplate(Func<C1Icon> createIcon)
        {
            _createIcon = createIcon;
        }

        public static C1IconTemplate TriangleNorth { get; } = new C1IconTemplate(() => new C1Icon(Geometry.Parse("M 0,1 L 0.5,0 L 1,1 Z")));

        public static C1IconTemplate TriangleSouth { get; } = new C1IconTemplate(() => new C1Icon(Geometry.Parse("M 0,0 L 1,0 L 0.5,1 Z")));

        public C1Icon CreateIcon()
        {
            return _createIcon();
        }
    }

    public static class Extensions
    {
        public static GeneralTransform C1TransformToVisual(this UIElement element, UIElement visual)
        {
            return element.TransformToVisual(visual);
        }
    }

    public class ItemPreparedEventArgs : EventArgs
    {
        public ItemPreparedEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }

    public enum DragDropEffect { None, Move }

    public delegate void DragDropEventHandler(object source, DragDropEventArgs e);

    public class DragDropEventArgs : EventArgs
    {
        public DragDropEventArgs(UIElement dragSource)
        {
            DragSource = dragSource;
        }

        public UIElement DragSource { get; }
        public DragDropEffect Effect { get; set; }

        public Point GetPosition(UIElement relativeTo)
        {
            return Mouse.GetPosition(relativeTo);
        }
    }

    /// <summary>Holds the canvas drawn over the window while a drag is under way.</summary>
    public class C1DragDropManager
    {
        private readonly UIElement _owner;
        private CanvasAdorner _adorner;

        internal C1DragDropManager(UIElement owner)
        {
            _owner = owner;
        }

        public Canvas Canvas { get; } = new Canvas { IsHitTestVisible = false };

        internal void Show()
        {
            var root = Window.GetWindow(_owner)?.Content as UIElement ?? _owner;
            var layer = AdornerLayer.GetAdornerLayer(root);
            if (layer == null || _adorner != null) return;
            _adorner = new CanvasAdorner(root, Canvas);
            layer.Add(_adorner);
        }

        internal void Hide()
        {
            if (_adorner == null) return;
            AdornerLayer.GetAdornerLayer(_adorner.AdornedElement)?.Remove(_adorner);
            _adorner.Release();
            _adorner = null;
        }

        private sealed class CanvasAdorner : Adorner
        {
            private readonly Canvas _canvas;

            public CanvasAdorner(UIElement adornedElement, Canvas canvas) : base(adornedElement)
            {
                _canvas = canvas;
                IsHitTestVisible = false;
                AddVisualChild(canvas);
            }

            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index) => _canvas;

            protected override Size ArrangeOverride(Size finalSize)
            {
                _canvas.Arrange(new Rect(finalSize));
                return finalSize;
            }

            public void Release() => RemoveVisualChild(_canvas);
        }
    }

    public class C1TreeView : TreeView
    {
        private C1DragDropManager _dragDropManager;
        private C1TreeViewItem _dragSource;
        private Point _mouseDownPoint;
        private bool _dragging;

        public new C1TreeViewItem SelectedItem => base.SelectedItem as C1TreeViewItem;

        /// <summary>Items can be dragged (raising DragOver and DragDrop) only when this is true; false by default.</summary>
        public bool AllowDragDrop { get; set; }

        public event EventHandler<ItemPreparedEventArgs> ItemPrepared;
        public new event DragDropEventHandler DragOver;
        public event DragDropEventHandler DragDrop;
        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>The item under a point given in the coordinates of the window (as MouseEventArgs.GetPosition(null) gives it).</summary>
        public C1TreeViewItem GetNode(Point point)
        {
            var root = PresentationSource.FromVisual(this)?.RootVisual;
            var hit = root == null ? null : VisualTreeHelper.HitTest(root, point)?.VisualHit;
            while (hit != null && !(hit is C1TreeViewItem)) hit = VisualTreeHelper.GetParent(hit);
            var item = hit as C1TreeViewItem;
            return item != null && item.Tree == this ? item : null;
        }

        public void StartEditing()
        {
            StartEditing(SelectedItem);
        }

        public void StartEditing(C1TreeViewItem item)
        {
            item?.BeginEdit();
        }

        internal void OnItemPrepared(DependencyObject element)
        {
            ItemPrepared?.Invoke(this, new ItemPreparedEventArgs(element));
        }

        protected override DependencyObject GetContainerForItemOverride() => new C1TreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is C1TreeViewItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            OnItemPrepared(element);
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent,
                e.OldValue == null ? new object[0] : new[] { e.OldValue }, e.NewValue == null ? new object[0] : new[] { e.NewValue }));
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            var source = e.OriginalSource as DependencyObject;
            while (source != null && !(source is C1TreeViewItem)) source = source is Visual ? VisualTreeHelper.GetParent(source) : LogicalTreeHelper.GetParent(source);
            _dragSource = source as C1TreeViewItem;
            _mouseDownPoint = e.GetPosition(this);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (_dragSource == null || e.LeftButton != MouseButtonState.Pressed) return;
            if (!_dragging)
            {
                if (!AllowDragDrop) return;
                var moved = e.GetPosition(this) - _mouseDownPoint;
                if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance) return;
                _dragging = true;
                if (_dragDropManager == null) _dragDropManager = new C1DragDropManager(this);
                _dragDropManager.Show();
                CaptureMouse();
            }
            DragOver?.Invoke(_dragDropManager, new DragDropEventArgs(_dragSource));
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (_dragging)
            {
                _dragging = false;
                ReleaseMouseCapture();
                _dragDropManager.Hide();
                DragDrop?.Invoke(_dragDropManager, new DragDropEventArgs(_dragSource));
            }
            _dragSource = null;
        }
    }

    public class C1TreeViewItem : TreeViewItem
    {
        public C1TreeViewItem ParentItem => Parent as C1TreeViewItem;

        internal C1TreeView Tree
        {
            get
            {
                DependencyObject parent = Parent;
                while (parent is C1TreeViewItem item) parent = item.Parent;
                return parent as C1TreeView;
            }
        }

        /// <summary>Shows a text box in place of the header; Enter or leaving it keeps the text, Esc restores the old header.</summary>
        internal void BeginEdit()
        {
            var oldHeader = Header;
            var box = new TextBox { Text = oldHeader as string ?? string.Empty, MinWidth = 80 };
            var done = false;
            Action<bool> finish = keep =>
            {
                if (done) return;
                done = true;
                Header = keep ? box.Text : oldHeader;
            };
            box.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter) finish(true);
                else if (e.Key == Key.Escape) finish(false);
            };
            box.LostKeyboardFocus += (s, e) => finish(true);
            box.Loaded += (s, e) =>
            {
                box.Focus();
                box.SelectAll();
            };
            Header = box;
        }

        protected override DependencyObject GetContainerForItemOverride() => new C1TreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is C1TreeViewItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            Tree?.OnItemPrepared(element);
        }
    }
}
