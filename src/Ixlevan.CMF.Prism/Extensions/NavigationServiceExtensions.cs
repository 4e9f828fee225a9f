using Ixlevan.CMF.Prism.Services;
using Prism.Navigation;
using System;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Prism.Extensions
{
    /// <summary>
    /// Extension methods for the INavigationService interface.
    /// </summary>
    public static class NavigationServiceExtensions
    {
        /// <summary>
        /// Navigates the the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="name">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateAsync(this INavigationService navigationService, string name)
        {
            // Navigation is wrapped in a delegate so the worker decides which thread it runs on;
            // calling it here would run it on the caller's thread.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(name);

            // No parameters are passed, so a fallback handler receives null parameters for this
            // overload.
            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, null);
        }

        /// <summary>
        /// Navigates the the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="name">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <param name="parameters">Navigation parameters.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateAsync(this INavigationService navigationService, string name, INavigationParameters parameters)
        {
            // The same parameters go to both the navigation and the worker so a fallback handler
            // can see what the failed navigation was given.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(name, parameters);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, parameters);
        }

        /// <summary>
        /// Navigates the the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="name">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <param name="parameters">Navigation parameters.</param>
        /// <param name="useModalNavigation">Determines the use a Modal NavigationPage.</param>
        /// <param name="animated">If set to <c>true</c> then the transition will be animated.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateAsync(this INavigationService navigationService, string name, INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            // A null useModalNavigation leaves the modal choice to the navigation service; the
            // fallback is given only the parameters.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(name, parameters, useModalNavigation, animated);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, parameters);
        }

        /// <summary>
        /// Navigates the the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="uri">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateAsync(this INavigationService navigationService, Uri uri)
        {
            // The URI form behaves like the string form; a fallback handler receives null
            // parameters.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(uri);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, null);
        }

        /// <summary>
        /// Navigates the the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="uri">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <param name="parameters">Navigation parameters.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateAsync(this INavigationService navigationService, Uri uri, INavigationParameters parameters)
        {
            // Parameters are passed both to the navigation and to the worker for use by any
            // fallback handler.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(uri, parameters);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, parameters);
        }

        /// <summary>
        /// Navigates the the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="uri">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <param name="parameters">Navigation parameters.</param>
        /// <param name="useModalNavigation">Determines the use a Modal NavigationPage.</param>
        /// <param name="animated">If set to <c>true</c> then the transition will be animated.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateAsync(this INavigationService navigationService, Uri uri, INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            // The modal and animation flags apply only to this navigation, not to any fallback
            // page.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(uri, parameters, useModalNavigation, animated);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, parameters);
        }

        /// <summary>
        /// Attempt Modal navigation to the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="path">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <param name="animated">If set to <c>true</c> then the transition will be animated.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateModallyAsync(this INavigationService navigationService, string path, bool animated = true)
        {
            // Passing true forces modal navigation; the handler gets null parameters if this
            // fails.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(path, null, true, animated);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, null);
        }

        /// <summary>
        /// Attempt Modal navigation to the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="path">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <param name="parameters">Navigation parameters.</param>
        /// <param name="animated">If set to <c>true</c> then the transition will be animated.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateModallyAsync(this INavigationService navigationService, string path, INavigationParameters parameters, bool animated = true)
        {
            // Modal is forced on; animation defaults to true unless the caller passes false.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(path, parameters, true, animated);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, parameters);
        }

        /// <summary>
        /// Attempt Modal navigation to the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="uri">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <param name="animated">If set to <c>true</c> then the transition will be animated.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateModallyAsync(this INavigationService navigationService, Uri uri, bool animated = true)
        {
            // The URI modal form mirrors the string form, including null parameters for the
            // fallback.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(uri, null, true, animated);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, null);
        }

        /// <summary>
        /// Attempt Modal navigation to the view corresponding to the supplied XAML view or Android view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="uri">The XAML view or Android view (ClassName) to navigate to.</param>
        /// <param name="parameters">Navigation parameters.</param>
        /// <param name="animated">If set to <c>true</c> then the transition will be animated.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateModallyAsync(this INavigationService navigationService, Uri uri, INavigationParameters parameters, bool animated = true)
        {
            // Parameters are shared with the fallback so the error page can read them.
            Func<Task<INavigationResult>> navigateTo = () => navigationService.NavigateAsync(uri, parameters, true, animated);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateTo, parameters);
        }

        /// <summary>
        /// Attempt to go back to the previous view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateBackAsync(this INavigationService navigationService)
        {
            // A failed back navigation also triggers the fallback, so a registered handler may
            // open an error page even though the user was going back.
            Func<Task<INavigationResult>> navigateBack = () => navigationService.GoBackAsync();

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateBack, null);
        }

        /// <summary>
        /// Attempt to go back to the previous view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="parameters">The parameters to be sent to the destination.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateBackAsync(this INavigationService navigationService, INavigationParameters parameters)
        {
            // The parameters are delivered to the previous page and handed to the fallback if
            // going back fails.
            Func <Task<INavigationResult>> navigateBack = () => navigationService.GoBackAsync(parameters);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateBack, parameters);
        }

        /// <summary>
        /// Attempt to go back to the previous view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="parameters">The parameters to be sent to the destination.</param>
        /// <param name="useModalNavigation">The useModalNavigation Setting to be used to preform this action</param>
        /// <param name="animated">If set to <c>true</c> then the transition will be animated.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateBackAsync(this INavigationService navigationService, INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            // The explicit modal and animation flags reach only the back navigation.
            Func<Task<INavigationResult>> navigateBack = () => navigationService.GoBackAsync(parameters, useModalNavigation, animated);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateBack, parameters);
        }

        /// <summary>
        /// Attempt to go back to the root view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateBackToRootAsync(this INavigationService navigationService)
        {
            // Null is passed explicitly to choose the parameter overload of GoBackToRootAsync.
            Func<Task<INavigationResult>> navigateBack = () => navigationService.GoBackToRootAsync(null);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateBack, null);
        }

        /// <summary>
        /// Attempt to go back to the root view.
        /// </summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="parameters">The parameters to be sent to the destination.</param>
        /// <returns>True if navigation succeeded, otherwise false.</returns>
        public static async Task<bool> TryNavigateBackToRootAsync(this INavigationService navigationService, INavigationParameters parameters)
        {
            // Going back to the root also uses the fallback path when it fails.
            Func<Task<INavigationResult>> navigateBack = () => navigationService.GoBackToRootAsync(parameters);

            return await NavigationServiceWorker.Instance.NavigateOnMainThread(navigationService, navigateBack, parameters);
        }
    }
}
