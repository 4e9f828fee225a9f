using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Ixlevan.CMF.Prism.Abstractions;
using Prism;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Ixlevan.CMF.Prism.Tests
{
    /// <summary>
    /// A Prism application as an app starts one: Forms.Init first, then its pages registered by name.
    /// </summary>
    sealed class TestApp : PrismApplicationBase
    {
        public static TestApp Start()
        {
            Forms.Init(new Context());
            var app = new TestApp();
            Application.Current = app;
            return app;
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<FirstPage>();
            containerRegistry.RegisterForNavigation<SecondPage>();
            containerRegistry.RegisterForNavigation<ThirdPage>();
            containerRegistry.RegisterForNavigation<ErrorPage>();
            containerRegistry.RegisterForNavigation<BrokenPage>();
        }
    }

    /// <summary>
    /// A page that notes whether it was made on the main thread.
    /// </summary>
    class ProbePage : ContentPage
    {
        public bool MadeOnMainThread { get; } = !Device.IsInvokeRequired;
    }

    class FirstPage : ProbePage { }

    class SecondPage : ProbePage { }

    class ThirdPage : ProbePage { }

    class ErrorPage : ProbePage { }

    /// <summary>
    /// A page that cannot be made: its failure carries an inner exception.
    /// </summary>
    class BrokenPage : ContentPage
    {
        public BrokenPage()
        {
            try
            {
                throw new FormatException("bad layout");
            }
            catch (FormatException ex)
            {
                throw new InvalidOperationException("broken page", ex);
            }
        }
    }

    /// <summary>
    /// An app's navigation failed handler: it navigates to the given page and notes what it was handed.
    /// </summary>
    sealed class ErrorPageHandler : INavigationFailedHandler
    {
        readonly string pageName;

        public ErrorPageHandler(string pageName) => this.pageName = pageName;

        public INavigationService Service { get; private set; }

        public INavigationParameters Parameters { get; private set; }

        public bool RanOnMainThread { get; private set; }

        public Task<INavigationResult> NavigateToErrorPage(INavigationService navigationService, INavigationParameters navigationParameters)
        {
            this.Service = navigationService;
            this.Parameters = navigationParameters;
            this.RanOnMainThread = !Device.IsInvokeRequired;
            return navigationService.NavigateAsync(this.pageName, navigationParameters);
        }
    }

    /// <summary>
    /// Navigation that fails without an exception, as a navigation service or as an app's navigation failed handler.
    /// </summary>
    sealed class SilentFailure : INavigationService, INavigationFailedHandler, INavigationResult
    {
        public bool Success => false;

        public Exception Exception => null;

        Task<INavigationResult> Fail() => Task.FromResult<INavigationResult>(this);

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) => this.Fail();

        public Task<INavigationResult> NavigateAsync(Uri uri, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) => this.Fail();

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) => this.Fail();

        public Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null) => this.Fail();

        public Task<INavigationResult> NavigateToErrorPage(INavigationService navigationService, INavigationParameters navigationParameters) => this.Fail();
    }

    /// <summary>
    /// An app's error reporter that keeps what it is told.
    /// </summary>
    sealed class RecordingReporter : IPrismErrorReporter
    {
        public List<(Exception Exception, string Message)> Errors { get; } = new List<(Exception, string)>();

        public List<string> Warnings { get; } = new List<string>();

        public void ReportError(Exception exception, string message) => this.Errors.Add((exception, message));

        public void ReportWarning(string message) => this.Warnings.Add(message);

        public void Clear()
        {
            this.Errors.Clear();
            this.Warnings.Clear();
        }
    }
}
