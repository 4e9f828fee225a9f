/*
 * Contract for a single operation that takes a message string to announce.
 */
namespace Ixlevan.CMF.Accessibility.Interfaces
{
    public interface IAccessibilityService
    {
        void AnnounceAccessibilityMessage(string message);
    }
}
