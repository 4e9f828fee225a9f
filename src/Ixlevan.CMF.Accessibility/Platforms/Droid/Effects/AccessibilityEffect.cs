/*
 * Gives a Xamarin.Forms element a screen-reader role on Android and is exported as
 * "AccessibilityEffect" in the "Ixlevan.CMF" group. When the effect attaches, it reads the
 * element's trait through Accessibility.GetAccessibilityTraits. It then installs a delegate on the
 * native view, and that delegate rewrites the node info TalkBack reads for the view.
 */
using Android.Views;
using Android.Views.Accessibility;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;
using Ixlevan.CMF.Accessibility.Effects;
using Ixlevan.CMF.Accessibility.Enums;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ResolutionGroupName("Ixlevan.CMF")]
[assembly: Xamarin.Forms.ExportEffect(typeof(Ixlevan.CMF.Accessibility.Platforms.Droid.Effects.AccessibilityEffect), "AccessibilityEffect")]
namespace Ixlevan.CMF.Accessibility.Platforms.Droid.Effects
{
    public class AccessibilityEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            SetAccessibility();
        }

        protected override void OnDetached()
        {
        }



        private void SetAccessibility()
        {
            Enums.AccessibilityTrait accessibilityTrait = Ixlevan.CMF.Accessibility.Effects.Accessibility.GetAccessibilityTraits(Element);
            // Control is the inner native widget. Elements rendered without one only have a
            // Container, so the delegate goes there instead. If both are null, nothing is set.
            if (Control != null)
            {
                ViewCompat.SetAccessibilityDelegate(Control, new ViewCompatAccessibilityDelegate(accessibilityTrait));
            }
            else if (Container != null)
            {
                ViewCompat.SetAccessibilityDelegate(Container, new ViewCompatAccessibilityDelegate(accessibilityTrait));
            }
        }

        internal class ViewCompatAccessibilityDelegate : AccessibilityDelegateCompat
        {
            /// <summary>
            /// The trait is captured once, when the delegate is built. A later change to the
            /// element's trait has no effect until the effect attaches again.
            /// </summary>
            private Ixlevan.CMF.Accessibility.Enums.AccessibilityTrait customTraits;

            public ViewCompatAccessibilityDelegate(Enums.AccessibilityTrait accessibilityTrait)
            {
                this.customTraits = accessibilityTrait;
            }

            public override void OnInitializeAccessibilityEvent(View host, AccessibilityEvent e)
            {
                base.OnInitializeAccessibilityEvent(host, e);
            }

            public override void OnInitializeAccessibilityNodeInfo(View host, AccessibilityNodeInfoCompat info)
            {

                // The base call fills in the default node info first, so the role settings below
                // override the defaults.
                base.OnInitializeAccessibilityNodeInfo(host, info);

                // Both Header and Button_Header only mark a heading, so Button_Header gets neither
                // the button class nor the clickable flag. Any other trait leaves the defaults
                // untouched.
                if (customTraits == Enums.AccessibilityTrait.Header || customTraits == Enums.AccessibilityTrait.Button_Header)
                {
                    info.Heading = true;
                }
                else if (customTraits == Enums.AccessibilityTrait.Button)
                {
                    // Reporting the Button class name lets TalkBack announce the view as a button,
                    // and Clickable lets it offer activation.
                    info.ClassName = "android.widget.Button";
                    info.Clickable = true;
                }
                else if (customTraits == Enums.AccessibilityTrait.Link)
                {
                    info.RoleDescription = "Link";
                    info.Clickable = true;
                }
                }
        }
    }
}
