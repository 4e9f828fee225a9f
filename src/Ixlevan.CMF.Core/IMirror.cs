using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Mirror is the actual element that performs the mirroring using the VisualTransformAttributes
    /// found in the element tree.
    /// </summary>
    internal interface IMirror
    {
        /// <summary>
        /// Returns false when this mirror did not handle the target, so another can try.
        /// </summary>
        bool TryHandleMirror(VisualElement target, LayoutDirection direction, bool childrenOnly);
        void SetCoordinator(IMirrorService coordinator);
    }
}
