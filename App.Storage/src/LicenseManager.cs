using System.Threading.Tasks;
using App.Storage;

namespace NorneZo.Core.Scripting
{
    /// <summary>
    /// Checks a licence again in the background (License2.Revalidate).
    /// </summary>
    internal static class LicenseManager
    {
        /// <summary>
        /// Runs the library's checks on the licence in the current context and lowers IsDirty once
        /// they have run; the result tells whether the licence still holds.
        /// </summary>
        public static Task<OperationResult> UpdateLicenseAsync(License2 license)
        {
            return Task.Run(() =>
            {
                OperationResult result = LicenseResolver2.ResolveSafely(license, ServiceCache.Instance.Context, null, null);
                license.IsDirty = false;
                return result;
            });
        }
    }
}
