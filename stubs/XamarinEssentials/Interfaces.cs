// Stand-in for Xamarin.Essentials.Interfaces: the interfaces of the Essentials services that the
// project calls, with the members it calls.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials.Interfaces
{
    public interface IPreferences
    {
        DateTime Get(string key, DateTime defaultValue);

        void Set(string key, DateTime value);
    }

    public interface IFileSystem
    {
        string AppDataDirectory { get; }
    }

    public interface IMainThread
    {
        bool IsMainThread { get; }

        Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask);
    }
}
