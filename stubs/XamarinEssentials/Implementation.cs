// Stand-in for Xamarin.Essentials' platform layer (Xamarin.Essentials.Implementation): the app data
// folder is a folder on this machine (ESSENTIALS_APP_DATA_DIRECTORY points it elsewhere),
// preferences are kept in a file there so they survive a restart, and the main thread is the one
// that the Xamarin.Forms platform stand-in's Forms.Init starts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace Xamarin.Essentials.Implementation
{
    public class FileSystemImplementation : IFileSystem
    {
        public string AppDataDirectory
        {
            get
            {
                var directory = Environment.GetEnvironmentVariable("ESSENTIALS_APP_DATA_DIRECTORY");
                if (string.IsNullOrEmpty(directory))
                {
                    var appName = (Assembly.GetEntryAssembly()?.GetName().Name) ?? "app";
                    directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), appName);
                }

                Directory.CreateDirectory(directory);
                return directory;
            }
        }
    }

    public class PreferencesImplementation : IPreferences
    {
        private static readonly object Locker = new object();

        private static string FilePath => Path.Combine(new FileSystemImplementation().AppDataDirectory, "preferences.txt");

        /// <summary>
        /// Only DateTime values are kept here, as the text of their binary form, one key and value
        /// per tab-separated line of a file, whereas Essentials keeps preferences in the platform's
        /// own store.
        /// </summary>
        public DateTime Get(string key, DateTime defaultValue)
        {
            lock (Locker)
            {
                return Read().TryGetValue(key, out var value)
                    ? DateTime.FromBinary(long.Parse(value, CultureInfo.InvariantCulture))
                    : defaultValue;
            }
        }

        public void Set(string key, DateTime value)
        {
            lock (Locker)
            {
                var values = Read();
                values[key] = value.ToBinary().ToString(CultureInfo.InvariantCulture);
                File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "\t" + pair.Value));
            }
        }

        private static Dictionary<string, string> Read()
        {
            var path = FilePath;
            return File.Exists(path)
                ? File.ReadAllLines(path).Select(line => line.Split('\t')).Where(parts => parts.Length == 2).ToDictionary(parts => parts[0], parts => parts[1])
                : new Dictionary<string, string>();
        }
    }

    public class MainThreadImplementation : IMainThread
    {
        public bool IsMainThread => !Device.IsInvokeRequired;

        public Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            if (this.IsMainThread)
            {
                return funcTask();
            }

            var completion = new TaskCompletionSource<T>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    completion.SetResult(await funcTask());
                }
                catch (Exception ex)
                {
                    completion.SetException(ex);
                }
            });
            return completion.Task;
        }
    }
}
