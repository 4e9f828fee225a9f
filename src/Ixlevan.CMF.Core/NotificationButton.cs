namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// One action button of a notification. Label is shown on the button and comes back as the
    /// action; Data comes back with it.
    /// </summary>
    public class NotificationButton
    {
        public string Label { get; set; }

        public string Data { get; set; }
    }
}
