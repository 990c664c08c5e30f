using System;
using System.Collections.Generic;

namespace App.Storage
{
    /// <summary>
    /// A licence: its key, holder, dates, edition, restrictions and the collections of keys, notes,
    /// features, modules and limits. LicenseBase is the plain implementation; License2, License4
    /// and LicenseWrapper2 implement it too.
    /// </summary>
    internal interface License3
    {
        string LicenseKey { get; }

        string UserName { get; set; }

        string CompanyName { get; set; }

        DateTime? ActivationDate { get; set; }

        DateTime? ExpirationDate { get; set; }

        DateTime? LastValidated { get; set; }

        PackageManifest ProductEdition { get; set; }

        PackageInfo Restrictions { get; set; }

        ICollection<string> Keys { get; }

        ICollection<string> Notes { get; }

        ICollection<Document> Features { get; }

        ICollection<Folder> Modules { get; }

        ICollection<Observable> Limits { get; }
    }
}
