namespace App.Storage
{
    /// <summary>
    /// Marks the parameters a cipher is set up with (a key, or a key with a random source).
    /// </summary>
    internal interface ICipherParameters
    {
    }
}
