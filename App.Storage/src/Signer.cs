namespace App.Storage
{
    /// <summary>
    /// Who signed a SignedPayload; the payload only keeps it.
    /// </summary>
    internal sealed class Signer
    {
    }
}
