// Stand-in for the navigation service an app gets from Prism (Prism.Navigation): it navigates among
// the pages registered by name, pushing them onto the app's navigation stack (modally when asked),
// or making the first one the app's main page when the path starts with '/' or there is none yet,
// and pops the stack going back. A failure (unknown name, nothing to go back to, a page that cannot
// be made) gives a failed result carrying its exception.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public class NavigationParameters : Dictionary<string, object>, INavigationParameters
    {
    }

    public class NavigationResult : INavigationResult
    {
        public NavigationResult(Exception exception = null)
        {
            this.Exception = exception;
        }

        public bool Success => this.Exception == null;

        public Exception Exception { get; }
    }

    public class PageNavigationService : INavigationService
    {
        private readonly PrismApplicationBase application;

        public PageNavigationService(PrismApplicationBase application)
        {
            this.application = application;
        }

        private Page CurrentPage => this.application.MainPage?.Navigation.ModalStack.LastOrDefault() ?? this.application.MainPage;

        public Task<INavigationResult> NavigateAsync(Uri uri, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) =>
            this.NavigateAsync(uri.IsAbsoluteUri ? uri.AbsolutePath : uri.OriginalString, parameters, useModalNavigation, animated);

        /// <summary>
        /// The parameters reach no page or view model, and no view model is bound to the page made,
        /// unlike Prism, which binds view models and hands parameters to those that take part in
        /// navigation.
        /// </summary>
        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            try
            {
                var pages = name.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(this.application.Container.ResolvePage).ToList();
                var current = name.StartsWith("/", StringComparison.Ordinal) ? null : this.CurrentPage;
                foreach (var page in pages)
                {
                    if (current == null)
                    {
                        this.application.MainPage = page;
                    }
                    else if (useModalNavigation == true)
                    {
                        await current.Navigation.PushModalAsync(page, animated);
                    }
                    else
                    {
                        await current.Navigation.PushAsync(page, animated);
                    }

                    current = page;
                }

                return new NavigationResult();
            }
            catch (Exception ex)
            {
                return new NavigationResult(ex);
            }
        }

        public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            try
            {
                var navigation = (this.CurrentPage ?? throw new InvalidOperationException("The app has no page to go back from.")).Navigation;
                if (useModalNavigation != true && navigation.NavigationStack.Count > 1)
                {
                    await navigation.PopAsync(animated);
                }
                else if (useModalNavigation != false && navigation.ModalStack.Count > 0)
                {
                    await navigation.PopModalAsync(animated);
                }
                else
                {
                    throw new InvalidOperationException("There is no page to go back to.");
                }

                return new NavigationResult();
            }
            catch (Exception ex)
            {
                return new NavigationResult(ex);
            }
        }

        public async Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null)
        {
            try
            {
                var navigation = (this.CurrentPage ?? throw new InvalidOperationException("The app has no page to go back from.")).Navigation;
                await navigation.PopToRootAsync();
                return new NavigationResult();
            }
            catch (Exception ex)
            {
                return new NavigationResult(ex);
            }
        }
    }
}
