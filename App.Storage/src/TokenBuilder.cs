namespace App.Storage
{
    /// <summary>
    /// An event report made from the profile the handler filled in.
    /// </summary>
    internal sealed class TokenBuilder
    {
        public TokenBuilder(SavedProfile profile)
        {
            Profile = profile;
        }

        public SavedProfile Profile { get; private set; }

        public override string ToString()
        {
            return Profile.Label ?? string.Empty;
        }
    }
}
