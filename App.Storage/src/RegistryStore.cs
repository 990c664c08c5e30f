namespace App.Storage {
    #region Using Directives
    using Microsoft.Win32;
    using System;
    using System.Reflection;
    #endregion
    /// <summary>
    /// Stores a key value in the Microsoft Windows Registry under a path built from an assembly.
    /// </summary>
    class RegistryStore {
        RegistryHive registryHive;
        #region Properties
        /// <summary>
        /// Gets or sets the registry hive to be used when opening registry keys.
        /// </summary>
        public RegistryHive Hive { get { return registryHive; } set { registryHive = value; } }
        #endregion
        public RegistryStore() {
            // The default hive comes from the resource table.
            registryHive = (RegistryHive)ResourceTables.GetIntAt(1094);
        }
        #region Methods
        /// <summary>
        /// Saves a value to the registry.
        /// </summary>
        /// <param name="assembly">The assembly whose company and product name the registry path.</param>
        /// <param name="value">The value to save.</param>
        public void WriteValue(Assembly assembly, string value) {
            RegistryKey registryRoot = DecodeRegistryRoot(Hive);
            string name = GetAssemblyKeyName(assembly);
            // CreateSubKey creates any missing part of the path, or opens the existing key for
            // writing.
            RegistryKey key = registryRoot.CreateSubKey(name);
            key.SetValue(LicenseKey, value);
        }
        /// <summary>
        /// Retrieves a value from the registry.
        /// </summary>
        /// <param name="assembly">The assembly whose company and product name the registry path.</param>
        /// <returns>The stored value.</returns>
        public string ReadValue(Assembly assembly) {
            RegistryKey registryRoot = DecodeRegistryRoot(Hive);
            string name = GetAssemblyKeyName(assembly);
            // OpenSubKey opens read-only and returns null if the path is missing. ReadValue then
            // returns null instead of throwing.
            RegistryKey key = registryRoot.OpenSubKey(name);
            if (key == null)
                return null;
            // Gives null if the value is absent or is not a string, such as a DWORD.
            return key.GetValue(LicenseKey) as string;
        }
        /// <summary>
        /// Deletes the registry key that holds the value.
        /// </summary>
        /// <param name="assembly">The assembly whose company and product name the registry path.</param>
        public void DeleteValue(Assembly assembly) {
            RegistryKey registryRoot = DecodeRegistryRoot(Hive);
            string name = GetAssemblyKeyName(assembly);
            // DeleteSubKey throws ArgumentException if the key is absent, and
            // InvalidOperationException if it has child subkeys.
            registryRoot.DeleteSubKey(name);
        }
        #endregion

        /// <summary>
        /// Builds the path as Res.Unknown, then the company and the product, each joined with
        /// Res.Template. An empty company is skipped, but the product is appended even when empty.
        /// This is virtual so subclasses can change the path.
        /// </summary>
        protected virtual string GetAssemblyKeyName(Assembly assembly) {
            string companyName = Res.Unknown;
            // Passing false means the inherit flag is not used for the lookup.
            object[] companyAttributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            int count = companyAttributes.Length;
            if (count != 0) {
                AssemblyCompanyAttribute companyAttribute = (AssemblyCompanyAttribute)companyAttributes[0];
                if (companyAttribute != null && !String.IsNullOrEmpty(companyAttribute.Company)) {
                    companyName = String.Concat(companyName, Res.Template, companyAttribute.Company);
                }
            }
            object[] productAttributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (productAttributes.Length != 0) {
                AssemblyProductAttribute productAttribute = (AssemblyProductAttribute)productAttributes[0];
                if (productAttribute != null) {
                    companyName = String.Concat(companyName, Res.Template, productAttribute.Product);
                }
            }
            // Reached only when the steps above produced no text; the assembly's simple name is
            // used instead.
            if (companyName.Length == 0) {
                AssemblyName name = assembly.GetName();
                companyName = String.Concat(Res.Template, name.Name);
            }
            return companyName;
        }
        /// <summary>
        /// Maps the hive to a static root key. Any value not listed, including out-of-range values,
        /// falls back to CurrentUser.
        /// </summary>
        static RegistryKey DecodeRegistryRoot(RegistryHive hive) {
            switch (hive) {
                case RegistryHive.ClassesRoot:
                    return Registry.ClassesRoot;
                case RegistryHive.CurrentUser:
                    return Registry.CurrentUser;
                case RegistryHive.LocalMachine:
                    return Registry.LocalMachine;
                case RegistryHive.Users:
                    return Registry.Users;
                case RegistryHive.PerformanceData:
                    return Registry.PerformanceData;
                case RegistryHive.CurrentConfig:
                    return Registry.CurrentUser;
                default:
                    return Registry.CurrentUser;
            }
        }
        /// <summary>
        /// The value name is read once when the type initialises and is shared by all instances.
        /// </summary>
        static string LicenseKey = Res.LicenseKey;
    }
}
