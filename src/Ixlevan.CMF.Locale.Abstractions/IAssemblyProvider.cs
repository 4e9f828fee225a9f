/*
 * Puts assembly loading and manifest resource access behind an interface so resource lookup can be
 * substituted. The Assembly that Load returns is what the other two methods take.
 */
using System.IO;
using System.Reflection;

namespace Ixlevan.CMF.Locale.Abstractions
{
    internal interface IAssemblyProvider
    {
        Assembly Load(string assemblyName);

        string[] GetManifestResourceNames(Assembly assembly);

        Stream GetManifestResourceStream(Assembly assembly, string resourceName);
    }
}
