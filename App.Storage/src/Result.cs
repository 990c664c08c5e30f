namespace App.Storage
{
    /// <summary>
    /// A named block of bytes, written by KeyTextWriter between BEGIN and END lines.
    /// </summary>
    internal sealed class Result
    {
        public Result(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public string Name { get; private set; }

        public byte[] Content { get; private set; }
    }
}
