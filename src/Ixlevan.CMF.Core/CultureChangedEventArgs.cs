namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Handler type for ICultureService.CurrentCultureChanged, carrying CultureChangeEventArgs.
    /// </summary>
    public delegate void CultureChangedEventHandler(object sender, CultureChangeEventArgs args);

    /// <summary>
    /// Arguments of ICultureService.CurrentCultureChanged; the new culture is the service's
    /// CurrentCulture.
    /// </summary>
    public class CultureChangeEventArgs : System.EventArgs
    {
    }
}
