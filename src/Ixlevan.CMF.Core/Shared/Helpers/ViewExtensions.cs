using System;
using System.Reactive.Linq;
using System.Reactive;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core.Shared.Helpers
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Gets an observable of the scroll event from the scrollable view, sampled
        /// every 200ms. The sampling does not change the rate at which the
        /// underlying events are raised (that depends on the event generator i.e ScrollView).
        /// Returns null when the view is neither a ScrollView nor a ListView.
        /// </summary>
        /// <param name="scrollableView">The scrollable view.</param>
        /// <returns>IObservable&lt;EventPattern&lt;ScrolledEventArgs&gt;&gt;.</returns>
        public static IObservable<EventPattern<ScrolledEventArgs>> ScrollEventFromScrollableView(this View scrollableView)
        {
            // The exact type is compared, so subclasses of ScrollView or ListView get null.
            if (scrollableView.GetType() == typeof(ScrollView))
            {
                var scrollContent = (ScrollView)scrollableView;
                // Sample passes on only the last scroll event in each 200 ms window, and a window
                // with no event emits nothing. The handler is attached on subscribe and detached
                // on dispose.
                return Observable.FromEventPattern<ScrolledEventArgs>(
                                       h => scrollContent.Scrolled += h,
                                       h => scrollContent.Scrolled -= h).Sample(TimeSpan.FromMilliseconds(200));
            }
            else if (scrollableView.GetType() == typeof(ListView))
            {
                var listViewContent = (ListView)scrollableView;
                return Observable.FromEventPattern<ScrolledEventArgs>(
                                       h => listViewContent.Scrolled += h,
                                       h => listViewContent.Scrolled -= h).Sample(TimeSpan.FromMilliseconds(200));
            }

            // Callers must check for null before subscribing.
            return null;
        }
    }
}
