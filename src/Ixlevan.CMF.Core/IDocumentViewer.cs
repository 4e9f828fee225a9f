namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Provides an interface to the OS specific routines for opening file formats for which there is
    /// no native viewer, eg PDF.
    /// </summary>
    public interface IDocumentViewer
    {
        /// <summary>
        /// Each method takes the path of the file to open in the platform viewer.
        /// </summary>
        void OpenPdf(string filePath);

        void OpenExcelSpreadsheet(string filePath);

        void OpenWordDocument(string filePath);

    }
}
