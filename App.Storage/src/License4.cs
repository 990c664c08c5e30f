using System;
using System.Collections.Generic;
namespace App.Storage
{
    /// <summary>
    /// 授权信息类
    /// </summary>
    class License4 : License3
    {
        /// <summary>
        /// 序列号
        /// </summary>
        public string LicenseKey
        {
            get { return licenseKey; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreationTime
        {
            get { return issueTime; }
        }

        /// <summary>
        /// True when the lookup in attributes finds an entry. The collection is searched on every
        /// read.
        /// </summary>
        public bool HasPrimaryAttribute
        {
            get { return fbv.ygq(attributes, StringResolver.tuz(ConstantsHelper.occ(23523), ResourceTables.GetIntAt(900))) != null; }
        }

        public bool HasSecondaryAttribute
        {
            get { return fbv.ygq(attributes, StringResolver.tuz(ConstantsHelper.occ(23493), ResourceTables.GetIntAt(899))) != null; }
        }

        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? ActivationDate
        {
            get { return startTime; }
            set { startTime = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? ExpirationDate
        {
            get { return stopTime; }
            set { stopTime = value; }
        }

        public DateTime? MaintenanceDate
        {
            get { return maintenanceTime; }
            set { maintenanceTime = value; }
        }

        public string Edition
        {
            get { return edition; }
            set { edition = value; }
        }

        public PackageManifest Registration
        {
            get { return registration; }
            set { registration = value; }
        }

        public PackageInfo Limits
        {
            get { return limits; }
            set { limits = value; }
        }

        /// <summary>
        /// Returns the licence's own list, not a copy, so callers that add or remove items change
        /// this licence directly.
        /// </summary>
        public ICollection<string> Restrictions
        {
            get { return restrictions; }
        }

        public ICollection<string> Features
        {
            get { return features; }
        }

        public ICollection<Document> Components
        {
            get { return components; }
        }

        public ICollection<Folder> Activations
        {
            get { return activations; }
        }

        public ICollection<Observable> Attributes
        {
            get { return attributes; }
        }

        /// <summary>
        /// 授权信息
        /// </summary>
        public License4() : this(string.Empty)
        {
        }

        /// <summary>
        /// 授权信息
        /// </summary>
		/// <param name="licenseKey">授权序列号</param>
        internal License4(string licenseKey) : this(licenseKey, null, null) { }

        /// <summary>
        /// 授权信息
        /// </summary>
		/// <param name="licenseKey">授权序列号</param>
        /// <param name="type">授权登记时的类型</param>
        /// <param name="instance">授权登记时的实例</param>
        internal License4(string licenseKey, System.Type type, object instance)
        {
            // Only null is rejected. The parameterless constructor passes an empty string, which
            // is accepted.
            if (licenseKey == null)
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(7923), ResourceTables.GetIntAt(253)));
            flo.zac(this, licenseKey, type, instance);
        }

        /// <summary>
        /// Clears the key, type and instance before Finalization.tux runs on this object. Dates,
        /// edition, registration, limits and the collections keep their values.
        /// </summary>
        public void Initialize()
        {
            ClearData(true);
            Finalization.tux(this);
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void ClearData(bool full)
        {
            // Only these three fields are reset. The `full` argument changes nothing here.
            licenseKey = null;
            instance = null;
            type = null;
        }

        /// <summary>
        /// 保存授权数据
        /// </summary>
		/// <param name="licenseKey">授权序列号</param>
        /// <param name="type">授权登记时的类型</param>
        /// <param name="instance">授权登记时的实例</param>
        internal void PreserveData(string licenseKey, System.Type type, object instance)
        {
            // Every collection field is reassigned here, while the dates, edition, registration
            // and limits are left as they were.
            this.licenseKey = licenseKey;
            this.instance = instance;
            activations = cvu.tup();
            components = cvw.tut();
            this.type = type;
            features = ListPool.rcm();
            attributes = cvv.tur();
            restrictions = ListPool.rcm();
        }

        #region License3 Members

        string License3.UserName { get { return Edition; } set { Edition = value; } }
        string License3.CompanyName { get { return ProductName; } set { ProductName = value; } }
        DateTime? License3.LastValidated { get { return MaintenanceDate; } set { MaintenanceDate = value; } }
        PackageManifest License3.ProductEdition { get { return Registration; } set { Registration = value; } }
        PackageInfo License3.Restrictions { get { return Limits; } set { Limits = value; } }
        ICollection<string> License3.Keys { get { return Features; } }
        ICollection<string> License3.Notes { get { return Restrictions; } }
        ICollection<Document> License3.Features { get { return Components; } }
        ICollection<Folder> License3.Modules { get { return Activations; } }
        ICollection<Observable> License3.Limits { get { return Attributes; } }

        #endregion

        #region Fields

        private string productName;
        /** 授权序列号 */
        private string licenseKey;
        /** 序列注册的类型 */
        private Type type;
        /** 序列注册的实例 */
        private object instance;
        /** 授权的起始时间 */
        private DateTime? startTime;
        /** 授权的截至时间 */
        private DateTime? stopTime;
        private DateTime? maintenanceTime;
        private string edition;
        private PackageManifest registration;
        private PackageInfo limits;
        private List<string> features;
        private List<string> restrictions;
        private ICollection<Document> components;
        private ICollection<Folder> activations;
        private ComponentCollection attributes;
        /// <summary>
        /// Set once when the object is created. CreationTime has no setter, so this value never
        /// changes afterwards.
        /// </summary>
        private DateTime issueTime = TimestampProvider.txl();

        /// <summary>
        /// Static, so it is shared by every licence and read from resource table entry 1 when the
        /// type is first used.
        /// </summary>
        public static int FormatVersion = ResourceTables.GetIntAt(1);

        #endregion

    }
}
