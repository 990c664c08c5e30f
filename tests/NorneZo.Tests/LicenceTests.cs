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
        private const string Expired = "<Licenses><License Key='k'><ExpirationDate>2000-01-01</ExpirationDate></License></Licenses>";

        [LicenseProvider(typeof(EmbeddedLicenseProvider2))]
        private class Guarded
        {
        }

        [Fact]
        public void NameResolverRefusesAnExpiredLicence()
        {
            var resolver = new NameResolver();

            Assert.ThrowsAny<CodedException>(() => resolver.Resolve(Expired));
            Assert.False(resolver.IsResolvable(Expired));
        }

        [Fact]
        public void NameResolverRefusesAnUnsignedLicenceOnceAKeyIsSet()
        {
            var resolver = new NameResolver { Source = "<RSAKeyValue/>" };

            Assert.ThrowsAny<CodedException>(() => resolver.Resolve("<Licenses><License Key='k'/></Licenses>"));
        }

        [Fact]
        public void ResolverRefusesALicenceNotedForOtherTypes()
        {
            License3 licence = new License4("k");
            licence.Notes.Add("Other.Type");

            OperationResult result = LicenseResolver2.ResolveSafely(licence, ServiceCache.Instance.Context, typeof(Guarded), null);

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
