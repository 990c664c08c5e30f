namespace App.Storage
{
    /// <summary>
    /// Produces a named block of bytes (a PEM object) for KeyTextWriter.
    /// </summary>
    internal interface PayloadBase
    {
        Result CreateBlock();
    }
}
