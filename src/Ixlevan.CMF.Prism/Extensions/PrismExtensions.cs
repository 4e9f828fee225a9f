using Ixlevan.CMF.Prism.Helpers.Resolvers;
using Prism.Navigation;
using System;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Prism.Extensions
{
    /// <summary>
    /// Extension methods for Prism classes.
    /// </summary>
    public static class PrismExtensions
    {
        /// <summary>
        /// Attempts to start navigation, and reports any exceptions to the resolved IPrismErrorReporter implementation if navigation fails.
        /// </summary>
        /// <returns>The navigation task.</returns>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="prismUri">Prism navigation path.</param>
        /// <param name="params">Parms.</param>
        /// <param name="animated">If animation is required.</param>
        public static async Task NavigateAsyncWithLog(this INavigationService navigationService, string prismUri, INavigationParameters @params = null, bool animated = true)
        {
            // Unlike the Try methods, this runs on the caller's thread and performs no fallback;
            // failures are only reported.
            var navigationResult = await navigationService.NavigateAsync(prismUri, @params, null, animated);

            if (navigationResult.Success)
            {
             //Navigation was a success, nothing further to do.
                return;
            }

            // A failed result may carry no exception; it is still reported, with no exception.
            var fullStackTrace = navigationResult.Exception?.Message;

            fullStackTrace += "\n" + navigationResult.Exception?.StackTrace;

            // Each inner exception's message and stack trace are appended so the report shows the
            // whole chain, outermost first.
            for (var innerEx = navigationResult.Exception?.InnerException;
                 innerEx != null;
                 innerEx = innerEx.InnerException)
            {
                fullStackTrace += "\n" + innerEx.Message;
                fullStackTrace += "\n" + innerEx.StackTrace;
            }

            // The outer exception is still passed so reporters can inspect its type apart from the
            // text.
            PrismErrorReporterResolver.Resolve().ReportError(navigationResult.Exception,
                                                             fullStackTrace);
        }
    }
}
