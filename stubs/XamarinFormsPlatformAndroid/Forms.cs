// Stand-in for the Xamarin.Forms Android platform: Forms.Init, as an app calls it at its start,
// sets Device.PlatformServices (RuntimePlatform "Android", one main thread that runs what is
// begun on it in order) and the system resources that an Application needs, and registers the
// ExportRenderer and ExportEffect handlers of the assemblies loaded by then.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static readonly object Locker = new object();

        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity)
        {
            lock (Locker)
            {
                Context = activity;
                if (IsInitialized)
                {
                    return;
                }

                Device.PlatformServices = new AndroidPlatformServices();
                DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
                Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
                IsInitialized = true;
            }
        }

        private sealed class AndroidSystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private sealed class AndroidPlatformServices : IPlatformServices
        {
            private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            private readonly Thread mainThread;

            public AndroidPlatformServices()
            {
                this.mainThread = new Thread(this.Loop) { IsBackground = true, Name = "main" };
                this.mainThread.Start();
            }

            public bool IsInvokeRequired => Thread.CurrentThread != this.mainThread;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => this.queue.Add(action);

            public Ticker CreateTicker() => new TimerTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => this.GetMD5Hash(input);

            public string GetMD5Hash(string input) =>
                string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using (var client = new HttpClient())
                {
                    var bytes = await client.GetByteArrayAsync(uri, cancellationToken);
                    return new MemoryStream(bytes);
                }
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri)
            {
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => this.BeginInvokeOnMainThread(() =>
                {
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }), null, interval, interval);
            }

            public void QuitApplication()
            {
            }

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

            private void Loop()
            {
                foreach (var action in this.queue.GetConsumingEnumerable())
                {
                    action();
                }
            }
        }

        private sealed class TimerTicker : Ticker
        {
            private readonly Timer timer;

            public TimerTicker()
            {
                this.timer = new Timer(_ => Device.BeginInvokeOnMainThread(() => this.SendSignals()));
            }

            protected override void EnableTimer() => this.timer.Change(16, 16);

            protected override void DisableTimer() => this.timer.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}
