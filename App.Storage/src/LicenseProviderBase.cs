/*
 * Adapts a provider written against the library's own types to
 * System.ComponentModel.LicenseProvider. The override wraps the framework context, passes it to
 * ContextRegistrar.uav with the current context, calls LicenseProviderInvoker.uax with this
 * provider and returns the result as a License. Failures become null or an exception from
 * LicenseExceptionBuilder.ubb, depending on allowExceptions.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace App.Storage
{
    internal abstract class LicenseProviderBase : LicenseProvider, LicenseProviderBase2
    {

        /// <summary>
        /// Implements the function on LicenseProvider.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (context == null)
            {
                // No context means no licence, before anything is wrapped.
                return null;
            }

            try
            {
                License3 license;

                ServiceContext serviceContext = ContextWrapper.uat(context);
                ContextRegistrar.uav(serviceContext, ContextSource.tyz(ServiceCache.Instance));

                license = LicenseProviderInvoker.uax(this, serviceContext, type, instance);

                // construct a new license based on the returned object
                if (license != null)
                {
                    // A result that already derives from License is returned as is; anything else
                    // is wrapped.
                    return (object)license as License ?? LicenseWrapper.uaz(license);
                }
            }
            catch (Exception exception)
            {
                // Without allowExceptions any failure is swallowed and null is returned.
                if (allowExceptions)
                {
                    throw LicenseExceptionBuilder.ubb(type, instance, ExceptionMessageBuilder.owi(exception), exception);
                }
            }
            return null;
        }

        public abstract License3 GetLicense(LicenseContext2 context, Type type, object instance);
    }
}
