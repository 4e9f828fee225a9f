// Stand-in for the Xamarin.Forms Android platform: IVisualElementRenderer, the native side of a
// Forms element.
using Xamarin.Forms;

namespace Xamarin.Forms.Platform.Android
{
    public partial interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }

        global::Android.Views.View View { get; }

        void SetElement(VisualElement element);
    }
}
