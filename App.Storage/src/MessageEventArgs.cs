using System;

namespace App.Storage
{
	internal class MessageEventArgs : EventArgs
	{
		private string message;

		private Observable payload;

		public string Message
		{
			get
			{
				return this.message;
			}
		}

		public Observable Payload
		{
			get
			{
				return this.payload;
			}
			set
			{
				this.payload = value;
			}
		}

		/// <summary>
		/// The message cannot be null, so Message is never null after construction. An empty string
		/// is still accepted.
		/// </summary>
		public MessageEventArgs(string message)
		{
			if (message == null)
			{
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(4112), ResourceTables.GetIntAt(426)));
			}
			this.message = message;
		}
	}
}
