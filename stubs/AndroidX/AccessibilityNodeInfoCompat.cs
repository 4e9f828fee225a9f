// Stand-in for AndroidX.Core: AndroidX.Core.View.Accessibility's node info (what a screen reader
// reads of a view), its actions, and IAccessibilityViewCommand.
namespace AndroidX.Core.View.Accessibility
{
    public partial class AccessibilityNodeInfoCompat : Java.Lang.Object
    {
        public const int ActionClick = 16;

        public string ClassName { get; set; }

        public bool Clickable { get; set; }

        public bool Heading { get; set; }

        public string RoleDescription { get; set; }

        public static AccessibilityNodeInfoCompat Obtain() => new AccessibilityNodeInfoCompat();

        public partial class AccessibilityActionCompat : Java.Lang.Object
        {
            public AccessibilityActionCompat(int actionId, string label)
            {
                this.Id = actionId;
                this.Label = label;
            }

            public int Id { get; }

            public string Label { get; }
        }
    }

    public partial class AccessibilityViewCommandCommandArguments : Java.Lang.Object
    {
    }

    public partial interface IAccessibilityViewCommand
    {
        bool Perform(Android.Views.View p0, AccessibilityViewCommandCommandArguments p1);
    }
}
