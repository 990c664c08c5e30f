using System;

namespace App.Storage
{
    /// <summary>
    /// Limit holding the text pattern a licence's profile must match (BuilderExtensions.SetTextProperty).
    /// </summary>
    internal sealed class ProfileData : Observable
    {
        public override string Name
        {
            get { return nameof(ProfileData); }
        }

        public string Pattern { get; set; }
    }
}
