/*
 * Abstract base that keeps a license's data in plain fields and exposes it through the License3
 * members, leaving LicenseKey to derived classes. The scalar properties read and write their
 * fields directly. The collection properties have no setter, so callers can't replace the stored
 * instances through them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace App.Storage
{
  internal abstract class LicenseBase : License3, IDisposable
  {
    private string _userName;

    private Nullable<DateTime> _activationDate;

    private Nullable<DateTime> _expirationDate;

    private Nullable<DateTime> _lastValidated;

    private string _companyName;

    private PackageManifest _productEdition;

    private PackageInfo _restrictions;

    private System.Collections.Generic.ICollection<string> _keys;

    private System.Collections.Generic.ICollection<string> _notes;

    private System.Collections.Generic.ICollection<Document> _features;

    private System.Collections.Generic.ICollection<Folder> _modules;

    private System.Collections.Generic.ICollection<Observable> _limits;

    /// <summary>
    /// Each derived class decides how the key string is produced.
    /// </summary>
    public abstract string LicenseKey { get; }

    #region License3 Members

    public string UserName { get => _userName; set => _userName = value; }

    public string CompanyName { get => _companyName; set => _companyName = value; }

    public Nullable<DateTime> ActivationDate { get => _activationDate; set => _activationDate = value; }

    public Nullable<DateTime> ExpirationDate { get => _expirationDate; set => _expirationDate = value; }

    public Nullable<DateTime> LastValidated { get => _lastValidated; set => _lastValidated = value; }

    public PackageManifest ProductEdition { get => _productEdition; set => _productEdition = value; }

    public PackageInfo Restrictions { get => _restrictions; set => _restrictions = value; }

    public System.Collections.Generic.ICollection<string> Keys
    {
      get
      {
        return _keys;
      }
    }

    public System.Collections.Generic.ICollection<string> Notes
    {
      get
      {
        return _notes;
      }
    }

    public System.Collections.Generic.ICollection<Document> Features
    {
      get
      {
        return _features;
      }
    }

    public System.Collections.Generic.ICollection<Folder> Modules
    {
      get
      {
        return _modules;
      }
    }

    public System.Collections.Generic.ICollection<Observable> Limits
    {
      get
      {
        return _limits;
      }
    }
    #endregion

    /// <summary>
    /// Standard dispose pattern: the public call runs Dispose(true) and suppresses finalization, so
    /// derived classes put their cleanup in the protected overload.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Empty in the base, so an override that skips calling base loses nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
    }
  }
}
