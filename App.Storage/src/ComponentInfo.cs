using System;

namespace App.Storage
{
    /// <summary>
    /// Limit naming a component's algorithm and value (BuilderExtensions.ConfigureNamed).
    /// </summary>
    internal sealed class ComponentInfo : Observable
    {
        public override string Name
        {
            get { return nameof(ComponentInfo); }
        }

        public string Algorithm { get; set; }

        public string Value { get; set; }
    }
}
