/*
 * Loads a record from cached data under the given name and validates its first item as a license.
 * Validation checks the signature against Source, then the expiration day, then each limit in
 * order, stopping at the first failure. IsResolvable turns any failure or exception into false,
 * while Resolve throws.
 */
using System;
using App.Storage.LicenseTexts;

namespace App.Storage
{
    internal sealed class NameResolver
    {
        /// <summary>
        /// Exposed as Source; Validate passes it to VerifySignature, and whether it is empty
        /// decides if signed or unsigned records are accepted.
        /// </summary>
        private string connectionString;

        public NameResolver()
        {

        }

        public string Source
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public bool IsResolvable(string connString)
        {
            var bRet = false;

            // Null throws, but an empty string just returns false.
            if (connString == null) { throw new CommonException(Resources.NullOrEmpty, Errors.REQUIRED_ARGUMENT_NULL_OR_EMPTY); }

            if (connString.Length <= 0)
            {
                return false;
            }

            try
            {
                // Any exception from building or reading the record, or from validation, is
                // swallowed and reported as false.
                var record = new BinaryRecord(Cache.Get());

                record.Name = connString;

                // Only the first item is validated.
                if (record.Items.Count > 0)
                {
                    bRet = this.Validate(record, record.Items[0], null, null).IsOk();
                    return bRet;
                }
            }
            catch (Exception) { }

            return false;
        }

        public License4 Resolve(string connString, Type type = null, object args = null)
        {
            if (connString == null) { throw new CommonException(Resources.NullOrEmpty, Errors.REQUIRED_ARGUMENT_NULL_OR_EMPTY); }

            var record = new BinaryRecord(Cache.Get());

            record.Name = connString;

            var items = record.Items;

            // An empty item list throws rather than returning a result.
            if (items.Count == 0) { throw new CommonException(ResultCatalog.Denied, null); }

            // If the first item is not a License4, the cast throws.
            var results = (License4)items[0];

            ResultCatalog.Require(this.Validate(record, results, type, args));

            return results;
        }

        private OperationResult Validate(BinaryRecord record, License3 license, Type type = null, object args = null)
        {
            if (record.IsSigned)
            {
                // A signed record with no Source set fails before any verification.
                if (String.IsNullOrEmpty(connectionString)) { return ResultCatalog.Unsupported; }

                var verifier = new SignatureVerifier();

                try
                {
                    // A false verification and a verifier exception give the same result.
                    if (!verifier.VerifySignature(connectionString, record.Data, record.Signature)) { return ResultCatalog.Timeout; }
                }
                catch (Exception)
                {
                    return ResultCatalog.Timeout;
                }
            }
            else if (!String.IsNullOrEmpty(connectionString))
            {
                // An unsigned record is refused whenever Source is non-empty.
                return ResultCatalog.Timeout;
            }

            var expirationDate = license.ExpirationDate;

            if (expirationDate.HasValue)
            {
                var today = DateTime.Now.Date;

                // Compares whole days: a license expiring on day D, in local time, still passes on
                // D and fails from D+1.
                if (today > expirationDate.Value.ToLocalTime().Date) { return ResultCatalog.Conflict; }
            }

            var limits = license.Limits;

            if (limits.Count > 0)
            {
                var context = ServiceCache.Instance.Context;

                foreach (var limit in limits)
                {
                    // Fills a missing label with the company name, changing the limit object
                    // itself.
                    if (String.IsNullOrEmpty(limit.Label)) { limit.Label = license.CompanyName; }

                    var candidates = limit.Resolve(context, type, args);
                    var result = OperationResult.FromSource(limit, candidates);

                    if (!result.IsOk()) { return result; }
                }
            }

            return ResultCatalog.Ok;
        }
    }
}
