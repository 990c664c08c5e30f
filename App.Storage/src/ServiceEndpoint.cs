using System;

namespace App.Storage
{
    /// <summary>
    /// Limit naming what a licence depends on, whether it is enabled and its tags (BuilderExtensions.SetLabel, DisableFlag, AddSeparatedValues).
    /// </summary>
    internal sealed class ServiceEndpoint : Observable
    {
        public override string Name
        {
            get { return nameof(ServiceEndpoint); }
        }

        public string Depends { get; set; }

        public bool Enabled { get; set; } = true;

        public string Tags { get; set; }
    }
}
