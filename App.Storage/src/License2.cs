/*
 * Holds the data of one licence: a key, product and holder names, dates, a subscription manifest,
 * an owner package and several collections, including named entitlements that two flag properties
 * check. Each constructor sets the key and attaches a LicenseController built around the new
 * instance. The same data is also exposed through License3 by explicit members that forward to the
 * public properties. Revalidate marks the instance dirty and passes it to LicenseManager for an
 * update.
 */
using System;
using System.Collections.Generic;
using NorneZo.Core.Scripting;
using System.Linq;

namespace App.Storage
{
    internal sealed class License2 : License3
    {
        private string _productName;
        private DateTime? _expiryDate;
        private DateTime? _activationDate;
        private DateTime? _lastCheckDate;
        private string _holderName;
        private string _licenseKey;
        private PackageManifest _subscription;
        private PackageInfo _owner;
        private ICollection<string> _features;
        private ICollection<string> _aliases;
        private ICollection<Document> _modules;
        private ICollection<Folder> _restrictions;
        private ComponentCollection _entitlements;
        /// <summary>
        /// Set once by the field initializer from the local clock when the instance is built;
        /// CreationTime exposes it read-only.
        /// </summary>
        private DateTime _creationTime = DateTime.Now;

        #region Properties

        public string LicenseKey { get { return _licenseKey; } }
        public string ProductName { get { return _productName; } set { _productName = value; } }
        public string HolderName { get { return _holderName; } set { _holderName = value; } }
        public DateTime CreationTime { get { return _creationTime; } }
        public DateTime? ExpiryDate { get { return _expiryDate; } set { _expiryDate = value; } }
        public DateTime? ActivationDate { get { return _activationDate; } set { _activationDate = value; } }
        public DateTime? LastCheckDate { get { return _lastCheckDate; } set { _lastCheckDate = value; } }
        public PackageManifest Subscription { get { return _subscription; } set { _subscription = value; } }
        public PackageInfo Owner { get { return _owner; } set { _owner = value; } }
        public ICollection<string> Features { get { return _features; } }
        public ICollection<string> Aliases { get { return _aliases; } }
        public ICollection<Document> Modules { get { return _modules; } }
        public ICollection<Folder> Restrictions { get { return _restrictions; } }
        public ICollection<Observable> Entitlements { get { return _entitlements;  } }

        public bool HasEntitlement
        {
            // SingleOrDefault throws if more than one entitlement has the ScriptPro name, so names
            // must be unique. Equals is called on each Name, so an entitlement with a null Name
            // also throws.
            get { return _entitlements.SingleOrDefault(s => s.Name.Equals(Const.ScriptPro)) != null; }
        }

        public bool HasLegacyEntitlement
        {
            // Same single-match rule as HasEntitlement, applied to the ScriptStd name.
            get { return _entitlements.SingleOrDefault(s => s.Name.Equals(Const.ScriptStd)) != null; }
        }

        /// <summary>
        /// Each constructor assigns a new controller given this instance, and the private setter
        /// keeps it fixed afterwards.
        /// </summary>
        public LicenseController Controller { get; private set; }
        /// <summary>
        /// Raised by Revalidate; LicenseManager lowers it once the licence has been checked again.
        /// </summary>
        public bool IsDirty { get; set; }

        #endregion // Properties

        #region License3 Members

        /// <summary>
        /// These members forward to the public properties under different names, such as UserName
        /// to HolderName and Restrictions to Owner, so a change made through either view is seen by
        /// the other.
        /// </summary>
        string License3.UserName { get { return HolderName; } set { HolderName = value; } }
        string License3.CompanyName { get { return ProductName; } set { ProductName = value; } }
        DateTime? License3.ExpirationDate { get { return ExpiryDate; } set { ExpiryDate = value; } }
        DateTime? License3.LastValidated { get { return LastCheckDate; } set { LastCheckDate = value; } }
        PackageManifest License3.ProductEdition { get { return Subscription; } set { Subscription = value; } }
        PackageInfo License3.Restrictions { get { return Owner; } set { Owner = value; } }
        ICollection<string> License3.Keys { get { return Features; } }
        ICollection<string> License3.Notes { get { return Aliases; } }
        ICollection<Document> License3.Features { get { return Modules; } }
        ICollection<Folder> License3.Modules { get { return Restrictions; } }
        ICollection<Observable> License3.Limits { get { return Entitlements; } }

        #endregion

        public License2()
        {
            // Starts from an empty key rather than null.
            _licenseKey = string.Empty;
            this.Controller = new LicenseController(this);
        }

        /// <summary>
        /// Creates a new instance only with the license key in it.
        /// </summary>
        /// <param name="licenseKey"></param>
        internal License2(string licenseKey)
        {
            // The key is stored as given, with no check for null or empty.
            _licenseKey = licenseKey;
            this.Controller = new LicenseController(this);
        }

        private void Clear()
        {
            // Resets the product name and replaces each collection with a new empty one, dropping
            // earlier contents; the key, dates, subscription and owner stay as they are.
            _productName = string.Empty;
            _features = new List<string>();
            _aliases = new List<string>();
            _modules = new List<Document>();
            _restrictions = new List<Folder>();
            _entitlements = new ComponentCollection();
        }

        public void Revalidate()
        {
            // The flag is raised before the licence is passed on, so the manager already sees it
            // as dirty when it starts.
            IsDirty = true;
            LicenseManager.UpdateLicenseAsync(this);
        }

        private void EmptyLicenseKey(bool dispose)
        {
            _licenseKey = null;
        }
    }
}
