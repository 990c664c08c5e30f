using System;

namespace App.Storage
{
    /// <summary>
    /// Limit a licence carries for a named schedule: its title, description and date (BuilderExtensions.ConfigureSchedule).
    /// </summary>
    internal sealed class ElementInfo : Observable
    {
        public override string Name
        {
            get { return nameof(ElementInfo); }
        }

        public string Title { get; set; }

        public string Description { get; set; }

        public DateTime? Date { get; set; }
    }
}
