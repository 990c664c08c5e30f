namespace App.Storage.LicenseTexts
{
    /// <summary>
    /// Plain texts of the licence library's named resources (NameResolver). Kept apart from the
    /// program's NorneZo.Properties.Resources, which App.Storage files import.
    /// </summary>
    internal static class Resources
    {
        internal const string NullOrEmpty = "The licence text must not be null or empty.";
    }

    /// <summary>
    /// Why a licence call was refused before any check ran.
    /// </summary>
    internal enum Errors
    {
        REQUIRED_ARGUMENT_NULL_OR_EMPTY = 1,
    }
}
