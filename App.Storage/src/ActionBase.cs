namespace App.Storage
{
    /// <summary>
    /// Base of the settings actions.
    /// </summary>
    internal abstract class ActionBase
    {
    }
}
