/*
 * Lists the resource file formats that a configuration can name as FileExtensionType.
 */
namespace Ixlevan.CMF.Locale.Abstractions.Enums
{
    public enum ResourceFileType
    {
        JSON,
        XML,
        CSV,
        RESX
    }
}
