using System;
using System.ComponentModel;
using System.Reflection;
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Shared by the picker renderers. The native text is aligned through the renderer's callback
    /// from the element's HorizontalTextAlignment where it has one (Start otherwise): when the
    /// element is set, when the alignment changes and when the view's size changes. Dispose
    /// unhooks the renderer, after which nothing is aligned.
    /// </summary>
    public class PickerRendererHelper<TElement, TControl> : IDisposable
        where TElement : Xamarin.Forms.View
        where TControl : Android.Views.View
    {
        private ViewRenderer<TElement, TControl> renderer;
        private Action<GravityFlags> setTextAlignment;

        public PickerRendererHelper(ViewRenderer<TElement, TControl> renderer, Action<GravityFlags> setTextAlignment, Context context)
        {
            this.renderer = renderer;
            this.setTextAlignment = setTextAlignment;
        }

        public void OnElementChangedHandler(ElementChangedEventArgs<TElement> e)
        {
            if (e.NewElement != null)
            {
                this.UpdateTextAlignment();
            }
        }

        public void OnElementPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            var property = GetHorizontalTextAlignmentProperty(this.renderer?.Element);
            if (property != null && e.PropertyName == property.PropertyName)
            {
                this.UpdateTextAlignment();
            }
        }

        public void OnSizeChangedHandler(int w, int h, int oldw, int oldh)
        {
            this.UpdateTextAlignment();
        }

        public void Dispose()
        {
            this.renderer = null;
            this.setTextAlignment = null;
        }

        /// <summary>
        /// Start, Center and End become the matching horizontal gravity, kept vertically centred.
        /// Nothing is done without an element and its native control.
        /// </summary>
        private void UpdateTextAlignment()
        {
            var element = this.renderer?.Element;
            if (element == null || this.renderer.Control == null || this.setTextAlignment == null)
            {
                return;
            }

            var property = GetHorizontalTextAlignmentProperty(element);
            var alignment = property == null ? Xamarin.Forms.TextAlignment.Start : (Xamarin.Forms.TextAlignment)element.GetValue(property);

            GravityFlags horizontal;
            switch (alignment)
            {
                case Xamarin.Forms.TextAlignment.Center:
                    horizontal = GravityFlags.CenterHorizontal;
                    break;
                case Xamarin.Forms.TextAlignment.End:
                    horizontal = GravityFlags.End;
                    break;
                default:
                    horizontal = GravityFlags.Start;
                    break;
            }

            this.setTextAlignment(horizontal | GravityFlags.CenterVertical);
        }

        /// <summary>
        /// The element's HorizontalTextAlignmentProperty (Picker has one, TimePicker has none), or
        /// null.
        /// </summary>
        private static BindableProperty GetHorizontalTextAlignmentProperty(TElement element)
        {
            return element?.GetType()
                .GetField("HorizontalTextAlignmentProperty", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                ?.GetValue(null) as BindableProperty;
        }
    }
}
