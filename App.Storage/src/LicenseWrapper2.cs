/*
 * Adapts a License3 so it can be used where a System.ComponentModel.License is expected,
 * forwarding every property to the wrapped instance. Setters write through, so changes are visible
 * to any other holder of that instance, and the collections returned are the wrapped object's own.
 * Disposing the wrapper also disposes the wrapped license when it implements IDisposable, so the
 * wrapper takes ownership of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Storage
{
  internal sealed class LicenseWrapper2 : System.ComponentModel.License, License3
  {
    private License3 _license;

    /// <summary>
    /// A null license is rejected here, so no forwarding member needs its own null check.
    /// </summary>
    public LicenseWrapper2(License3 license)
    {
      if (license == null)
        throw new ArgumentNullException("license");

      _license = license;
    }

    #region License3 Members

    public System.Collections.Generic.ICollection<string> ProductKeys
    {
      get
      {
        return _license.Keys;
      }
    }

    public System.Collections.Generic.ICollection<string> NoteKeys
    {
      get
      {
        return _license.Notes;
      }
    }

    /// <summary>
    /// The explicit interface members route through ProductKeys and NoteKeys, so License3 callers
    /// and direct callers of the wrapper see the same collections.
    /// </summary>
    System.Collections.Generic.ICollection<string> License3.Keys
    {
      get
      {
        return ProductKeys;
      }
    }

    System.Collections.Generic.ICollection<string> License3.Notes
    {
      get
      {
        return NoteKeys;
      }
    }

    public Nullable<DateTime> ActivationDate
    {
      get
      {
        return _license.ActivationDate;
      }
      set
      {
        _license.ActivationDate = value;
      }
    }

    public Nullable<DateTime> ExpirationDate
    {
      get
      {
        return _license.ExpirationDate;
      }
      set
      {
        _license.ExpirationDate = value;
      }
    }

    public System.Collections.Generic.ICollection<Document> Features
    {
      get
      {
        return _license.Features;
      }
    }

    public System.Collections.Generic.ICollection<Folder> Modules
    {
      get
      {
        return _license.Modules;
      }
    }

    public string CompanyName
    {
      get
      {
        return _license.CompanyName;
      }
      set
      {
        _license.CompanyName = value;
      }
    }

    public Nullable<DateTime> LastValidated
    {
      get
      {
        return _license.LastValidated;
      }
      set
      {
        _license.LastValidated = value;
      }
    }

    public PackageManifest ProductEdition
    {
      get
      {
        return _license.ProductEdition;
      }
      set
      {
        _license.ProductEdition = value;
      }
    }

    /// <summary>
    /// Overrides the abstract License.LicenseKey and passes the wrapped license's key through
    /// unchanged.
    /// </summary>
    public override string LicenseKey
    {
      get
      {
        return _license.LicenseKey;
      }
    }

    public PackageInfo Restrictions
    {
      get
      {
        return _license.Restrictions;
      }
      set
      {
        _license.Restrictions = value;
      }
    }

    public System.Collections.Generic.ICollection<Observable> Limits
    {
      get
      {
        return _license.Limits;
      }
    }

    public string UserName
    {
      get
      {
        return _license.UserName;
      }
      set
      {
        _license.UserName = value;
      }
    }
    #endregion

    public override void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// With disposing false nothing happens, so only an explicit Dispose releases the wrapped
    /// license.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this._license is IDisposable)
          (this._license as IDisposable).Dispose();
      }
    }
  }
}
