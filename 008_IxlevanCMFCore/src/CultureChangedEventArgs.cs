namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Handler type for ICultureService.CurrentCultureChanged, carrying CultureChangeEventArgs.
    /// </summary>
    public delegate void CultureChangedEventHandler(object sender, CultureChangeEventArgs args);
}
