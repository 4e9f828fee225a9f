// Stand-in for the Xamarin.Forms Android platform: VisualElementRenderer<TElement>, a native view
// group for an element. SetElement creates the renderers of the element's children as its child
// views (and follows children added or removed later), calls OnElementChanged, then attaches the
// element's effects; element property changes reach OnElementPropertyChanged.
using System.ComponentModel;
using Android.Content;
using Xamarin.Forms;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    public partial class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer, IEffectControlProvider
        where TElement : VisualElement
    {
        public VisualElementRenderer(Context context)
            : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => this.Element;

        public AView View => this;

        public void SetElement(VisualElement element)
        {
            TElement oldElement = this.Element;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= this.OnElementPropertyChanged;
                oldElement.ChildAdded -= this.OnChildAdded;
                oldElement.ChildRemoved -= this.OnChildRemoved;
                oldElement.EffectControlProvider = null;
            }

            this.Element = (TElement)element;
            Platform.SetRenderer(element, this);
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                this.AddChildRenderer(child);
            }

            element.PropertyChanged += this.OnElementPropertyChanged;
            element.ChildAdded += this.OnChildAdded;
            element.ChildRemoved += this.OnChildRemoved;
            this.OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, this.Element));
            element.EffectControlProvider = this;
        }

        void IEffectControlProvider.RegisterEffect(Effect effect) => this.RegisterEffect(effect);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Gives a platform effect this renderer as its container.
        /// </summary>
        protected virtual void RegisterEffect(Effect effect) => (effect as PlatformEffect)?.SetContainer(this);

        private void AddChildRenderer(Element child)
        {
            if (child is VisualElement visualChild)
            {
                this.AddView(Platform.CreateRendererWithContext(visualChild, this.Context).View);
            }
        }

        private void OnChildAdded(object sender, ElementEventArgs e) => this.AddChildRenderer(e.Element);

        private void OnChildRemoved(object sender, ElementEventArgs e)
        {
            if (e.Element is VisualElement visualChild && Platform.GetRenderer(visualChild) is IVisualElementRenderer renderer)
            {
                this.RemoveView(renderer.View);
            }
        }
    }

    /// <summary>
    /// The renderer of an element whose type has none registered.
    /// </summary>
    public partial class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context)
            : base(context)
        {
        }
    }

    /// <summary>
    /// A renderer whose element is shown by a native control, its first child view.
    /// </summary>
    public partial class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View
        where TNativeView : AView
    {
        public ViewRenderer(Context context)
            : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            if (this.Control != null)
            {
                this.RemoveView(this.Control);
            }

            this.Control = control;
            this.AddView(control);
        }

        protected override void RegisterEffect(Effect effect)
        {
            base.RegisterEffect(effect);
            (effect as PlatformEffect)?.SetControl(this.Control);
        }
    }
}
