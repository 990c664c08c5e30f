namespace App.Storage
{
    /// <summary>
    /// Algorithm number of a licence key; LicenseKeyEncoder reads it from the key text and
    /// writes it back as an int, so only the numbers matter.
    /// </summary>
    internal enum KeyAlgorithm
    {
    }
}
