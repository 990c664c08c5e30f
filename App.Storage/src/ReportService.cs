namespace App.Storage
{
    /// <summary>
    /// The licensed program as it reports itself: its name and version, where its stores live, and
    /// whether its licence was revoked (every check then refuses).
    /// </summary>
    internal class ReportService
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string StorePath { get; set; }

        public bool Revoked { get; set; }
    }
}
