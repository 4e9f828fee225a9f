using System;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// A notification received or tapped: its identifier, texts, and the label and data of the
    /// button that was pressed, if any.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string Action { get; set; }

        public string Data { get; set; }
    }
}
