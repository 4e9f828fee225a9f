/*
 * Lists the file names in a locale directory and reads or writes translations under a given file
 * name. Writes are asynchronous and report success as a boolean. Reads are synchronous and take
 * the locale separately from the file name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocaleFileManager
    {
        List<string> GetLocaleDirectoryFileNames();

        Task<bool> WriteTranslations(string fileName, ILocalisedTranslations translations);

        ILocalisedTranslations ReadTranslations(ILocale locale, string fileName);
    }
}
