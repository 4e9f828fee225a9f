/*
 * Loads a named resource from a named assembly and returns it as text, asynchronously.
 */
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Abstractions
{
    internal interface IAssemblyManager
    {
        Task<string> LoadResourceString(string assemblyName, string resourceName);
    }
}
