using System;
namespace App.Storage
{
	sealed class DefaultLicenseResolver : LicenseResolver2
	{
		public override License3 ResolveLicense(string servant, LicenseContext2 target, System.Type clientType, object clientInstance)
		{
            ServiceContainer ctx = flq.zag();
            flr.zai(ctx, target);
            LicenseLoader proxy = (LicenseLoader)ServiceLocator.txp(ServiceCache.Instance, TypeHandleHelper.oij(typeof(LicenseLoader).TypeHandle));
            // With a registered LicenseLoader, every resolution goes through it. Otherwise this
            // resolver's context is used directly.
            if (proxy != null)
                return ResolveThroughLoader(ctx, proxy, servant, clientType, clientInstance);
            flu.zao(ctx, flt.zam(this));
            return flv.zaq(ctx, servant, clientType, clientInstance);
		}

        /// <summary>
        /// 获取授权信息
        /// </summary>
        private License3 ResolveThroughLoader(ServiceContainer context, LicenseLoader proxy, string token, Type clientType, object clientInstance)
        {
            string remoteAddress = flw.zas(proxy, token);
            flu.zao(context, flx.zau(flt.zam(this), remoteAddress));
            try
            {
                License4 license = flv.zaq(context, token, clientType, clientInstance);
                // The loader is told about a success only when a licence came back. A null result
                // is returned without a report.
                if (license != null)
                    fly.zaw(proxy, remoteAddress, license);
                return license;
            }
            catch (System.Exception e)
            {
                flz.zay(proxy, remoteAddress, e);
                // The failure is reported to the loader first. The bare `throw` then keeps the
                // original exception and stack trace for the caller.
                throw;
            }
        }

    }
}
