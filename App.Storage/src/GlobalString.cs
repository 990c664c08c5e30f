namespace App.Storage
{
    /// <summary>
    /// Texts of TagRepository's checks. {0} is the tag id.
    /// </summary>
    internal static class GlobalString
    {
        public const string NotFoundTagId = "Tag id {0} is not valid.";
        public const string OverlapTagId = "Tag id {0} is used more than once.";
        public const string NotFoundTagName = "Tag {0} has no name.";
        public const string NotFoundTagAddress = "Tag {0} has no address.";
        public const string InvalidTagDataSize = "Tag {0} has an invalid size.";
        public const string NotFoundLink = "No library is set.";
        public const string NotFoundStation = "No device is set.";
        public const string NotFoundChannel = "No parameter is set.";
        public const string NotFoundHost = "No server address is set.";
        public const string NotFoundPort = "No server port is set.";
    }
}
