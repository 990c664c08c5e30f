/*
 * Exception that carries a sequence of ErrorInfo items, with its error code read from a resource
 * table; a null sequence is rejected with ArgumentNullException.
 */
using System;
using System.Collections.Generic;

namespace App.Storage
{
  internal class ItemSequence : CodedException
  {
    private IEnumerable<ErrorInfo> _items;

    public IEnumerable<ErrorInfo> Items
    {
      get
      {
        return _items;
      }
    }

    public ItemSequence(IEnumerable<ErrorInfo> items) : base((ErrorCode)ResourceTables.GetIntAt(182))
    {
      if (items == null)
        throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(7980), ResourceTables.GetIntAt(260)));

      _items = items;
    }
  }
}
