namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Helper interface to interact with the keyboard
    /// reason for adding is that some issues with the keyboard THREAD -ABORT messages
    /// so hiding manually can flush this threading issue away yay.
    /// </summary>
    public interface IKeyboardService
    {
        /// <summary>
        /// Unless told otherwise, clearFocus is true and focus is dropped too.
        /// </summary>
        void HideKeyboard(bool clearFocus = true);

    }
}
