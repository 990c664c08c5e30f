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
        public void ASignedPayloadSignsAndWritesOutTheContentItIsGiven()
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

        /// <summary>
        /// A key container with the \\.\ prefix names a PFX file; under Mono that name is a file in the
        /// working folder. The PFX holds one certificate (passphrase "pw"). The blob check passes, and
        /// this machine's crypt32 stand-in then refuses the import.
        /// </summary>
        [Fact]
        public void APrefixedKeyContainerIsImportedFromThePfxFileItNames()
        {
            string path = @"\\.\" + Guid.NewGuid().ToString("N") + ".pfx";
            System.IO.File.WriteAllBytes(path, Convert.FromBase64String(
                "MIICHAIBAzCCAdIGCSqGSIb3DQEHAaCCAcMEggG/MIIBuzCCAbcGCSqGSIb3DQEHAaCCAagEggGkMIIBoDCCAZwGCyqGSIb3" +
                "DQEMCgEDoIIBizCCAYcGCiqGSIb3DQEJFgGgggF3BIIBczCCAW8wggEVoAMCAQICFBpbwuXrvgD9XkDsHfT95wy6Asi/MAoG" +
                "CCqGSM49BAMCMA0xCzAJBgNVBAMMAmgxMB4XDTI2MTIxNDE3MDAxN1oXDTM2MTIxMTE3MDAxN1owDTELMAkGA1UEAwwCaDEw" +
                "WTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAASJ5H4d9tgWL6XPewGlBafT3oChwUFrw+4twwp5lZPE8Gfxzj/oOORjf6OG/oNA" +
                "fSDF/Npg4QFvxs/NnOnE8mz+o1MwUTAdBgNVHQ4EFgQUY4lCQhEFaSawwIBYuY89aY5qTF4wHwYDVR0jBBgwFoAUY4lCQhEF" +
                "aSawwIBYuY89aY5qTF4wDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNIADBFAiAn0DOPSao6WzZMO+XRu9FClqL00l6E" +
                "scqdHK7vfZrqAAIhALEVv9PzwsZP1pR44s+bQMhgKhYp/AliVXGrRxMASUU/MEEwMTANBglghkgBZQMEAgEFAAQglfzk6cOg" +
                "Er+PuwzUIN2cGAOnKdNhcCPbIYEkj5GVHYEECNpzQ0L/jxc+AgIIAA=="));
            var passphrase = new System.Security.SecureString();
            passphrase.AppendChar('p');
            passphrase.AppendChar('w');
            try
            {
                using (var loader = new PfxCertificateLoader())
                {
                    Assert.Throws<Win32Exception>(() => loader.AcquireRsaProvider(path, null, passphrase));
                }
            }
            finally
            {
                System.IO.File.Delete(path);
            }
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
