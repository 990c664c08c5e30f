namespace App.Storage
{
    /// <summary>
    /// An ASN.1 SET (attributes of a key envelope).
    /// </summary>
    internal sealed class Settings : Reader
    {
        public Settings(Collection items) : base(items)
        {
        }

        protected override int Tag
        {
            get { return 0x31; }
        }
    }
}
