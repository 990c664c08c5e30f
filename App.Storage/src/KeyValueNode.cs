namespace App.Storage
{
    /// <summary>
    /// A named value of a PropertyList. Key is another name of Name.
    /// </summary>
    internal sealed class KeyValueNode : Node
    {
        public KeyValueNode(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Key
        {
            get { return Name; }
            set { Name = value; }
        }

        public object Value { get; set; }

        public override bool IsAtomic
        {
            get { return false; }
        }

        /// <summary>The value read after the key becomes its value.</summary>
        public override void Add(object value)
        {
            Value = value;
        }
    }
}
