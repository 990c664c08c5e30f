namespace App.Storage
{
    /// <summary>
    /// Plain texts of the licence library's named resources (ProductKey, RegistryStore).
    /// </summary>
    internal static class Res
    {
        internal const string EmptyLicense = "The licence key name must not be empty.";

        internal const string LicenseKind = "KEY";

        internal const string ToStringTemplate = "{0:X2}";

        internal const string ToStringTemplate_v2 = "{0:x2}";

        internal const string Unknown = "Software";

        internal const string Template = "\\";

        internal const string LicenseKey = "LicenseKey";
    }
}
