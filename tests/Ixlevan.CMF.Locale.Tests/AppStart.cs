/*
 * Each AppStart is a load context that loads the two locale assemblies afresh from the test output
 * folder, so the static Instance singletons reached through reflection are new, as after a
 * restart. All other assemblies resolve in the default context, so the interfaces and models stay
 * shared types and the casts hold. The constructor sets a process-wide variable, which is why
 * tests run one at a time. TableProvider is the provider handed to RegisterLocaleService: it
 * counts calls, can hold back en-GB, and fails when given no table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlevan.CMF.Locale.Tests
{
    /// <summary>
    /// One start of an app: the locale parts are loaded afresh, so their singletons are new, as
    /// after a restart; the app data folder (cache and preferences) is the one given.
    /// </summary>
    internal sealed class AppStart : AssemblyLoadContext
    {
        public AppStart(string appData)
        {
            // Process-wide, so whichever AppStart was made last decides the app data folder for
            // every context.
            Environment.SetEnvironmentVariable("ESSENTIALS_APP_DATA_DIRECTORY", appData);
        }

        public static string NewAppData() => Directory.CreateTempSubdirectory("locale").FullName;

        public ILocaleService LocaleService => (ILocaleService)this.Get("Ixlevan.CMF.Locale", "LocaleService", "Instance");

        public ITranslationService TranslationService => (ITranslationService)this.Get("Ixlevan.CMF.Locale", "TranslationService", "Instance");

        public static LocaleServiceConfiguration Configuration() => new LocaleServiceConfiguration(typeof(AppStart).Assembly);

        public void RegisterLocaleService(params ITranslationResourceProvider[] providers) =>
            this.Call("Ixlevan.CMF.Locale.IoC", "Ixlevan.CMF.Locale.IoC.LocaleService", "RegisterLocaleService", providers);

        /// <summary>
        /// Single throws unless exactly one public method has this name and argument count; null as
        /// target means the method must be static.
        /// </summary>
        public object Call(string assembly, string type, string method, params object[] args) =>
            this.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(type).GetMethods()
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);

        /// <summary>
        /// The next LocaleChanged, e.g. the one the background refresh raises.
        /// </summary>
        public static Task<LocaleChangedEventArgs> NextLocaleChange(ITranslationService translationService)
        {
            var changed = new TaskCompletionSource<LocaleChangedEventArgs>();
            // Declared before assignment so the lambda can remove itself after the first event;
            // TrySetResult ignores any later raise.
            EventHandler<LocaleChangedEventArgs> handler = null;
            handler = (sender, args) =>
            {
                translationService.LocaleChanged -= handler;
                changed.TrySetResult(args);
            };
            translationService.LocaleChanged += handler;
            // The task faults with a TimeoutException if no change arrives within ten seconds.
            return changed.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Returning null sends every other name to the default context, keeping types such as
        /// ILocaleService identical across contexts.
        /// </summary>
        protected override Assembly Load(AssemblyName assemblyName) =>
            assemblyName.Name == "Ixlevan.CMF.Locale" || assemblyName.Name == "Ixlevan.CMF.Locale.IoC"
                ? this.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, assemblyName.Name + ".dll"))
                : null;

        /// <summary>
        /// The type name is built from the assembly name, so the type must sit in the namespace of
        /// that name.
        /// </summary>
        private object Get(string assembly, string type, string property) =>
            this.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(assembly + "." + type).GetProperty(property).GetValue(null);
    }

    /// <summary>
    /// A translation provider that serves the tables it is given and counts the calls; given a
    /// hold, it answers for en-GB only once the hold is done.
    /// </summary>
    internal sealed class TableProvider : ITranslationResourceProvider
    {
        private readonly Dictionary<string, string> table;
        private readonly Task hold;

        public TableProvider(Dictionary<string, string> table, Task hold = null)
        {
            this.table = table;
            this.hold = hold;
        }

        public int Calls { get; private set; }

        public async Task<ILocalisedTranslations> GetTranslationsForLocale(ILocale locale)
        {
            this.Calls++;
            // Only en-GB waits; other locales answer at once.
            if (this.hold != null && locale.LocaleName == "en-GB")
            {
                await this.hold;
            }

            // A null table fails after the call was counted and after any hold.
            if (this.table == null)
            {
                throw new InvalidOperationException("provider is down");
            }

            // A copy, so callers cannot change the given table.
            return new LocalisedTranslations(locale, new Dictionary<string, string>(this.table));
        }
    }
}
