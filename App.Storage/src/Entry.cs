namespace App.Storage
{
    /// <summary>
    /// Listener of a Document, Folder or Observable: told of each value read, with the item and the
    /// notice's arguments.
    /// </summary>
    internal interface Entry
    {
        void HandleNotification(ChangeArgs notification, params object[] args);
    }
}
