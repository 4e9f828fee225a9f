namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// The coordinator an IMirror is handed through SetCoordinator.
    /// </summary>
    internal interface IMirrorService
    {
    }
}
