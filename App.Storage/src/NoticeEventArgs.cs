using System;

namespace App.Storage
{
	internal class NoticeEventArgs : EventArgs
	{
		private string text;

		private bool flagged;

		public bool Flagged
		{
			get
			{
				return this.flagged;
			}
			set
			{
				this.flagged = value;
			}
		}

		public string Text
		{
			get
			{
				return this.text;
			}
		}

		/// <summary>
		/// Text is fixed here and is never null. Only Flagged can change after construction.
		/// </summary>
		public NoticeEventArgs(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(4944), ResourceTables.GetIntAt(477)));
			}
			this.text = text;
		}
	}
}
