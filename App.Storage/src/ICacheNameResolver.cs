namespace App.Storage
{
    /// <summary>
    /// Marker the library's classes carry; nothing is called through it.
    /// </summary>
    internal interface ICacheNameResolver
    {
    }
}
