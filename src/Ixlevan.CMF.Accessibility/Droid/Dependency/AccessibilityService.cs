/*
 * Speaks a message aloud through Android's accessibility system and is registered as the
 * Xamarin.Forms dependency for IAccessibilityService. Nothing is sent unless the system
 * accessibility manager reports that accessibility is enabled.
 */
using System;
using Android.App;
using Android.Views.Accessibility;
using Ixlevan.CMF.Accessibility.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(Ixlevan.CMF.Accessibility.Droid.Dependency.AccessibilityService))]
namespace Ixlevan.CMF.Accessibility.Droid.Dependency
{
    public class AccessibilityService : IAccessibilityService
    {
        public void AnnounceAccessibilityMessage(string message)
        {
            AccessibilityManager accessibilityManager = (AccessibilityManager)Application.Context.GetSystemService(Android.App.Application.AccessibilityService);

            if (accessibilityManager.IsEnabled)
            {

                // Obtain takes an event from Android's pool of reusable events instead of
                // allocating a new one.
                AccessibilityEvent accessibilityEvent = AccessibilityEvent.Obtain();

                accessibilityEvent.EventType = Android.Views.Accessibility.EventTypes.Announcement;
                accessibilityEvent.Text.Add(new Java.Lang.String(message));
                accessibilityManager.SendAccessibilityEvent(accessibilityEvent);

        }
        }
    }
}
