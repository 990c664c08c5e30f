namespace App.Storage
{
    /// <summary>
    /// The curve parameters a key text belongs to, with the seed and the first signature value
    /// that signatures under this key are made with.
    /// </summary>
    internal interface IDecodedBlock
    {
        BlockKind Kind { get; }

        Credential Domain { get; }

        /// <summary>The public point encoding signatures of this key are seeded with.</summary>
        byte[] Seed { get; }

        /// <summary>Base64 text of the signature value r that the seed gives.</summary>
        string Value { get; }
    }
}
