using System;
using System.ComponentModel;
using App.Storage;
using Xunit;

namespace NorneZo.Tests
{
    /// <summary>
    /// The licence library refuses what it must, through its own entry points.
    /// </summary>
    public class LicenceTests
    {
        /// <summary>
        /// A licence as SignedPayload writes it, the text NameResolver reads.
        /// </summary>
        private static string Payload(DateTime? expirationDate)
        {
            License3 licence = new License4("k");
            licence.ExpirationDate = expirationDate;
            var payload = new SignedPayload();
            payload.AddCertificate(licence);
            return payload.ToString();
        }

        [LicenseProvider(typeof(EmbeddedLicenseProvider2))]
        private class Guarded
        {
        }

        [Fact]
        public void NameResolverRefusesAnExpiredLicence()
        {
            var resolver = new NameResolver();
            string expired = Payload(new DateTime(2000, 1, 1));

            Assert.ThrowsAny<CodedException>(() => resolver.Resolve(expired));
            Assert.False(resolver.IsResolvable(expired));
            Assert.True(resolver.IsResolvable(Payload(null)));
        }

        [Fact]
        public void NameResolverRefusesAnUnsignedLicenceOnceAKeyIsSet()
        {
            var resolver = new NameResolver { Source = "<RSAKeyValue/>" };

            Assert.ThrowsAny<CodedException>(() => resolver.Resolve(Payload(null)));
        }

        [Fact]
        public void ASignedPayloadStillVerifiesOnceWrittenOut()
        {
            var key = new RsaKey(System.Security.Cryptography.RSA.Create());
            var payload = new SignedPayload(key);
            payload.AddCertificate(new License4("k"));
            payload.Sign();
            string text = payload.ToString();
            var copy = new SignedPayload(key);
            copy.LoadFrom(new System.IO.StringReader(text));

            Assert.True(payload.Verify());
            Assert.True(copy.Verify());
        }

        [Fact]
        public void ASignedPayloadSignsTheContentItIsGiven()
        {
            var key = new RsaKey(System.Security.Cryptography.RSA.Create());
            var payload = new SignedPayload(key);
            payload.AddCertificate(new License4("k"));
            payload.Sign();
            var content = new byte[payload.content.Length];
            content[0] = 2;
            payload.SetContent(content);

            Assert.False(payload.Verify());
            payload.Sign();
            var copy = new SignedPayload(key);
            copy.LoadFrom(new System.IO.StringReader(payload.ToString()));
            Assert.True(copy.Verify());
        }

        [Fact]
        public void ALoadedPayloadIsWrittenOutWithItsContent()
        {
            var key = new RsaKey(System.Security.Cryptography.RSA.Create());
            var payload = new SignedPayload(key);
            payload.AddCertificate(new License4("k"));
            var content = new byte[payload.content.Length];
            content[0] = 2;
            payload.SetContent(content);
            payload.Sign();
            string text = payload.ToString();
            var copy = new SignedPayload(key);
            copy.LoadFrom(new System.IO.StringReader(text));

            Assert.Equal(text, copy.ToString());
            Assert.True(copy.Verify());
        }

        [Fact]
        public void RsaKeyGeneratesNoPairBelow2048Bits()
        {
            var key = new RsaKey(System.Security.Cryptography.RSA.Create());

            Assert.Throws<ArgumentOutOfRangeException>(() => { key.KeySize = 1024; key.GenerateKeyPair(); });
        }

        [Fact]
        public void TextEncryptedWithoutPasswordDecryptsToItself()
        {
            var store = new ProtectedStore(string.Empty);

            Assert.Equal("text", store.GetDecryptor().Decrypt(store.GetEncryptor().Encrypt("text")));
        }

        [Fact]
        public void ResolverRefusesALicenceNotedForOtherTypes()
        {
            License3 licence = new License4("k");
            licence.Notes.Add("Other.Type");
            licence.ExpirationDate = new DateTime(2000, 1, 1);
            var store = new XmlStore();
            store.SetItem(licence);
            var copy = new XmlStore();
            copy.Parse(store.ToXmlString());
            License3 read = Assert.Single(copy.GetItems());
            Assert.Equal(licence.Notes, read.Notes);
            Assert.Equal(licence.ExpirationDate, read.ExpirationDate);

            OperationResult result = LicenseResolver2.ResolveSafely(read, ServiceCache.Instance.Context, typeof(Guarded), null);

            Assert.False(result.IsOk());
        }

        [Fact]
        public void LicenseCacheRefusesATypeWithoutLicence()
        {
            Assert.Throws<LicenseException>(() => LicenseCache.EnsureLicensed(typeof(Guarded)));
            Assert.False(LicenseCache.IsLicensedType(typeof(Guarded)));
        }
    }
}
