namespace App.Storage
{
    /// <summary>
    /// What a key pair is generated from: a random source and the key strength in bits.
    /// </summary>
    internal class SinkReference
    {
        private readonly ByteSink random;
        private readonly int strength;

        public SinkReference(ByteSink random, int strength)
        {
            this.random = random;
            this.strength = strength;
        }

        public ByteSink Random
        {
            get { return random; }
        }

        public int Strength
        {
            get { return strength; }
        }
    }
}
