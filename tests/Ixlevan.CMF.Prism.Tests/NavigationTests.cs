/*
 * Tests the Try* navigation extensions, the failure path through INavigationFailedHandler, error
 * reporting, and the container and main-thread helpers on a TestApp. The constructor sets the
 * shared reporter, starts the app, builds the worker, navigates to /NavigationPage/FirstPage and
 * then clears the reporter. Each test therefore starts with one page and no reports. Navigation
 * calls go through Task.Run so they begin off the test thread, and pages and the error handler
 * record whether they ran on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ixlevan.CMF.Prism.Abstractions;
using Ixlevan.CMF.Prism.Exceptions;
using Ixlevan.CMF.Prism.Extensions;
using Ixlevan.CMF.Prism.Helpers;
using Ixlevan.CMF.Prism.Helpers.Resolvers;
using Ixlevan.CMF.Prism.Services;
using Prism.Navigation;
using Xamarin.Essentials.Implementation;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;
using Xunit;

namespace Ixlevan.CMF.Prism.Tests
{
    /// <summary>
    /// Every test starts a new app on the shared Application.Current; the worker singleton is built
    /// once, with the shared reporter, before any test counts reports, so the order does not matter.
    /// </summary>
    public class NavigationTests
    {
        /// <summary>
        /// The reporter is static, because xUnit makes a new instance of the class for each test
        /// while the worker singleton keeps the first reporter.
        /// </summary>
        static readonly RecordingReporter Reporter = new RecordingReporter();

        readonly TestApp app;
        readonly INavigationService navigation;

        public NavigationTests()
        {
            // Set before the worker singleton is first built, so the worker takes this reporter.
            PrismErrorReporterResolver.SetInstance(Reporter);
            this.app = TestApp.Start();
            // Reading Instance forces the worker to be built now.
            _ = NavigationServiceWorker.Instance;
            this.navigation = this.app.Container.Resolve<INavigationService>();
            // A constructor cannot await, so .Result blocks until the first page is shown.
            Assert.True(this.navigation.NavigateAsync("/NavigationPage/FirstPage").Result.Success);
            Reporter.Clear();
        }

        IReadOnlyList<Page> Stack => this.app.MainPage.Navigation.NavigationStack;

        IReadOnlyList<Page> ModalStack => this.app.MainPage.Navigation.ModalStack;

        [Theory]
        [InlineData("name", false)]
        [InlineData("name parameters", false)]
        [InlineData("name modal", true)]
        [InlineData("uri", false)]
        [InlineData("uri parameters", false)]
        [InlineData("uri modal", true)]
        [InlineData("modally name", true)]
        [InlineData("modally name parameters", true)]
        [InlineData("modally uri", true)]
        [InlineData("modally uri parameters", true)]
        public async Task TryNavigateAsync_ShowsThePageMadeOnTheMainThread(string form, bool modal)
        {
            // The form string selects an overload, and the switch's last arm covers "modally uri
            // parameters".
            var parameters = new NavigationParameters { { "id", 7 } };
            var uri = new Uri("SecondPage", UriKind.Relative);
            Func<Task<bool>> call = form switch
            {
                "name" => () => this.navigation.TryNavigateAsync("SecondPage"),
                "name parameters" => () => this.navigation.TryNavigateAsync("SecondPage", parameters),
                "name modal" => () => this.navigation.TryNavigateAsync("SecondPage", parameters, true, false),
                "uri" => () => this.navigation.TryNavigateAsync(uri),
                "uri parameters" => () => this.navigation.TryNavigateAsync(uri, parameters),
                "uri modal" => () => this.navigation.TryNavigateAsync(uri, parameters, true, false),
                "modally name" => () => this.navigation.TryNavigateModallyAsync("SecondPage"),
                "modally name parameters" => () => this.navigation.TryNavigateModallyAsync("SecondPage", parameters),
                "modally uri" => () => this.navigation.TryNavigateModallyAsync(uri),
                _ => () => this.navigation.TryNavigateModallyAsync(uri, parameters),
            };

            Assert.True(await Task.Run(call));

            // Modal forms land on the modal stack, and the rest land on the navigation stack.
            var page = Assert.IsType<SecondPage>((modal ? this.ModalStack : this.Stack).Last());
            Assert.True(page.MadeOnMainThread);
            Assert.Empty(Reporter.Errors);
        }

        [Theory]
        [InlineData("plain")]
        [InlineData("parameters")]
        [InlineData("flags")]
        public async Task TryNavigateBack_PopsOnePageThenBackToRootLeavesTheFirst(string form)
        {
            // A relative path pushes two pages, so the stack becomes FirstPage, SecondPage,
            // ThirdPage.
            await this.navigation.NavigateAsync("SecondPage/ThirdPage");
            var parameters = new NavigationParameters();
            Func<Task<bool>> back = form switch
            {
                "plain" => () => this.navigation.TryNavigateBackAsync(),
                "parameters" => () => this.navigation.TryNavigateBackAsync(parameters),
                _ => () => this.navigation.TryNavigateBackAsync(parameters, null, false),
            };
            // Only "plain" uses the overload without parameters.
            Func<Task<bool>> root = form == "plain"
                ? () => this.navigation.TryNavigateBackToRootAsync()
                : () => this.navigation.TryNavigateBackToRootAsync(parameters);

            Assert.True(await Task.Run(back));
            Assert.IsType<SecondPage>(this.Stack.Last());

            Assert.True(await Task.Run(root));
            // Going back to root leaves only FirstPage.
            Assert.IsType<FirstPage>(Assert.Single(this.Stack));
        }

        [Fact]
        public async Task FailedNavigation_WithAHandler_ShowsItsErrorPageAndReportsTheFailure()
        {
            var handler = new ErrorPageHandler("ErrorPage");
            this.app.Container.RegisterSingleton<INavigationFailedHandler>(() => handler);
            var parameters = new NavigationParameters { { "id", 7 } };

            // The call reports success because the handler's error page was shown.
            Assert.True(await Task.Run(() => this.navigation.TryNavigateAsync("MissingPage", parameters)));

            Assert.Same(this.navigation, handler.Service);
            Assert.Same(parameters, handler.Parameters);
            Assert.True(handler.RanOnMainThread);
            Assert.IsType<ErrorPage>(this.Stack.Last());
            // The failure is still reported, as a KeyNotFoundException for the unregistered page.
            Assert.IsType<KeyNotFoundException>(Assert.Single(Reporter.Errors).Exception);
        }

        [Fact]
        public async Task FailedNavigation_WhenTheErrorPageFailsToo_ReportsBothAndFails()
        {
            this.app.Container.RegisterSingleton<INavigationFailedHandler>(() => new ErrorPageHandler("MissingErrorPage"));

            Assert.False(await Task.Run(() => this.navigation.TryNavigateAsync("MissingPage")));

            // When the error page also fails, both failures are joined in one AggregateException,
            // in the order they happened.
            var aggregate = Assert.IsType<AggregateException>(Assert.Single(Reporter.Errors).Exception);
            Assert.Collection(aggregate.InnerExceptions,
                ex => Assert.Contains("'MissingPage'", ex.Message),
                ex => Assert.Contains("'MissingErrorPage'", ex.Message));

            Reporter.Clear();
            // SilentFailure fails without an exception, so the aggregate holds only the first
            // failure.
            this.app.Container.RegisterSingleton<INavigationFailedHandler>(() => new SilentFailure());

            Assert.False(await Task.Run(() => this.navigation.TryNavigateAsync("MissingPage")));

            aggregate = Assert.IsType<AggregateException>(Assert.Single(Reporter.Errors).Exception);
            Assert.Contains("'MissingPage'", Assert.Single(aggregate.InnerExceptions).Message);
        }

        [Fact]
        public async Task FailedNavigation_WithNoHandler_ReportsTheFailureAndFails()
        {
            // Going back from the root page fails with no handler registered, and the warning
            // names the handler interface.
            Assert.False(await Task.Run(() => this.navigation.TryNavigateBackAsync()));

            Assert.IsType<InvalidOperationException>(Assert.Single(Reporter.Errors).Exception);
            Assert.Contains(nameof(INavigationFailedHandler), Assert.Single(Reporter.Warnings));
            Assert.IsType<FirstPage>(Assert.Single(this.Stack));
        }

        [Fact]
        public void ErrorReporter_IsTheContainersElseTheConsoleOne()
        {
            // With no instance set and none registered, the console reporter is resolved.
            PrismErrorReporterResolver.SetInstance(null);
            Assert.IsType<ConsoleErrorReporter>(PrismErrorReporterResolver.Resolve());

            var registered = new RecordingReporter();
            // A reporter registered in the container is resolved in its place.
            this.app.Container.RegisterSingleton<IPrismErrorReporter>(() => registered);
            Assert.Same(registered, PrismErrorReporterResolver.Resolve());
        }

        [Fact]
        public async Task NavigateAsyncWithLog_ReportsOnlyAFailureWithItsWholeInnerChain()
        {
            await this.navigation.NavigateAsyncWithLog("SecondPage");
            Assert.Empty(Reporter.Errors);

            // BrokenPage's constructor throws, so its failure arrives wrapped in a
            // TargetInvocationException.
            await this.navigation.NavigateAsyncWithLog("BrokenPage");

            var (exception, message) = Assert.Single(Reporter.Errors);
            Assert.IsType<TargetInvocationException>(exception);
            // TargetInvocationException wraps InvalidOperationException, which wraps
            // FormatException.
            var chain = new[] { exception, exception.InnerException, exception.InnerException.InnerException };
            Assert.IsType<FormatException>(chain[2]);
            // The message joins each exception's message and stack trace with newlines, from the
            // outermost exception inward.
            Assert.Equal(string.Join("\n", chain.Select(ex => ex.Message + "\n" + ex.StackTrace)), message);

            Reporter.Clear();
            // A failed result with no exception is still reported, with a null exception.
            await new SilentFailure().NavigateAsyncWithLog("SecondPage");
            Assert.Null(Assert.Single(Reporter.Errors).Exception);
        }

        [Fact]
        public void ContainerHelper_ResolvesRegisteredTypesAndGivesDefaultForOthers()
        {
            Assert.IsType<PageNavigationService>(ContainerHelper.Resolve<INavigationService>());

            // An unregistered type gives default, along with a warning that names it.
            Assert.Null(ContainerHelper.Resolve<INavigationFailedHandler>());
            Assert.Contains(nameof(INavigationFailedHandler), Assert.Single(Reporter.Warnings));

            // A registration that throws gives default and is reported as an error.
            this.app.Container.Register<IMainThread>(() => throw new InvalidOperationException("no main thread"));
            Assert.Null(ContainerHelper.Resolve<IMainThread>());
            Assert.IsType<InvalidOperationException>(Assert.Single(Reporter.Errors).Exception);
        }

        [Fact]
        public void ContainerHelper_WithoutAPrismApplication_Throws()
        {
            // A plain Application replaces the Prism one.
            Application.Current = new Application();

            Assert.Throws<PrismApplicationNotFoundException>(() => ContainerHelper.Resolve<INavigationService>());
        }

        [Fact]
        public void MainThreadHelper_UsesTheContainersMainThreadElseReportsAndUsesTheImplementation()
        {
            // ResetLazy clears the cached instance. With no IMainThread registered, an error
            // naming it is reported and MainThreadImplementation is used.
            MainThreadHelper.ResetLazy();
            Assert.IsType<MainThreadImplementation>(MainThreadHelper.Instance);
            Assert.Contains(nameof(IMainThread), Assert.Single(Reporter.Errors).Message);

            var registered = new MainThreadImplementation();
            this.app.Container.RegisterSingleton<IMainThread>(() => registered);
            // Resetting again makes the helper pick up the newly registered instance.
            MainThreadHelper.ResetLazy();
            Assert.Same(registered, MainThreadHelper.Instance);
        }
    }
}
