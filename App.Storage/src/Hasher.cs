using System;
using System.Numerics;
using App.Storage;

/// <summary>
/// Signs a digest with an elliptic curve private key and checks a signature with the public key
/// (ECDSA over the key's curve).
/// </summary>
internal sealed class Hasher
{
    private ReferenceBase key;
    private ByteSink random;

    public void Init(bool forSigning, object parameters)
    {
        Cipher withRandom = parameters as Cipher;
        if (withRandom != null)
        {
            random = withRandom.Random;
            parameters = withRandom.Parameters;
        }
        else
        {
            random = forSigning ? new ByteSink() : null;
        }
        key = (ReferenceBase)parameters;
        if (forSigning != (key is ModelReference))
            throw new ArgumentException(forSigning ? "Signing needs a private key." : "Verifying needs a public key.");
    }

    /// <summary>Returns the two signature values r and s.</summary>
    public EntityName[] GenerateSignature(byte[] digest)
    {
        Credential domain = key.Key;
        BigInteger n = domain.Domain.Value;
        BigInteger e = ToInteger(digest, n);
        BigInteger d = ((ModelReference)key).Store.Value;
        BigInteger r, s;
        do
        {
            BigInteger k = NextScalar(random, n);
            r = domain.Subject.Multiply(k).X.Value % n;
            s = r.IsZero ? BigInteger.Zero : BigInteger.ModPow(k, n - 2, n) * (e + d * r) % n;
        }
        while (r.IsZero || s.IsZero);
        return new EntityName[] { new EntityName(r), new EntityName(s) };
    }

    public bool VerifySignature(byte[] digest, EntityName r, EntityName s)
    {
        Credential domain = key.Key;
        BigInteger n = domain.Domain.Value;
        if (r.Value.Sign <= 0 || r.Value >= n || s.Value.Sign <= 0 || s.Value >= n)
            return false;
        BigInteger w = BigInteger.ModPow(s.Value, n - 2, n);
        BigInteger u1 = ToInteger(digest, n) * w % n;
        BigInteger u2 = r.Value * w % n;
        CertificateInfo point = domain.Subject.Multiply(u1).Add(((ProviderReference)key).Provider.Multiply(u2));
        return !point.IsInfinity && point.X.Value % n == r.Value;
    }

    /// <summary>A scalar in [1, n-1] drawn from the random source.</summary>
    internal static BigInteger NextScalar(ByteSink random, BigInteger n)
    {
        byte[] bytes = new byte[(new EntityName(n).BitLength + 7) / 8 + 8];
        random.NextBytes(bytes);
        return new EntityName(bytes).Value % (n - 1) + 1;
    }

    /// <summary>The leftmost bits of the digest as an integer, as many as the order has.</summary>
    private static BigInteger ToInteger(byte[] digest, BigInteger n)
    {
        BigInteger e = new EntityName(digest).Value;
        int excess = digest.Length * 8 - new EntityName(n).BitLength;
        return excess > 0 ? e >> excess : e;
    }
}
