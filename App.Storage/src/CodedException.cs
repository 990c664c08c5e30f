/*
 * An exception that carries an ErrorCode and, optionally, a target type and object. All three
 * survive serialization: GetObjectData writes them and the protected constructor reads them back.
 * Code-based constructors take their message from ErrorMessages.DescribeCode. The type and object
 * constructors set the code from a ResourceTables value.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace App.Storage
{
	internal class CodedException : Exception
	{
		public ErrorCode Code
		{
			get
			{
				return this.m_flag;
			}
		}

		public Type TargetType
		{
			get
			{
				return this.m_entityType;
			}
		}

		public CodedException()
		{
		}

		public CodedException(string message) : base(message)
		{
		}

		public CodedException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// The base message comes from the code, so callers passing only a code still get
		/// descriptive text.
		/// </summary>
		public CodedException(ErrorCode flag) : base(ErrorMessages.DescribeCode(flag))
		{
			this.m_flag = flag;
		}

		public CodedException(ErrorCode flag, Exception innerException) : base(ErrorMessages.DescribeCode(flag), innerException)
		{
			this.m_flag = flag;
		}

		/// <summary>
		/// No code is passed in; it is read from ResourceTables entry 42, the same value the next
		/// constructor uses.
		/// </summary>
		public CodedException(Type t, object o, string msg) : base(msg)
		{
			this.m_entityType = t;
			this.m_flag = (ErrorCode)ResourceTables.GetIntAt(42);
			this.m_target = o;
		}

		public CodedException(Type t, object o, string msg, Exception ex) : base(msg, ex)
		{
			this.m_entityType = t;
			this.m_target = o;
			this.m_flag = (ErrorCode)ResourceTables.GetIntAt(42);
		}

		/// <summary>
		/// Each key must resolve to the same string GetObjectData wrote, or the lookup throws a
		/// SerializationException.
		/// </summary>
		protected CodedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			this.m_flag = (ErrorCode)info.GetInt32(StringResolver.tuz(ConstantsHelper.occ(8139), ResourceTables.GetIntAt(263)));
			this.m_entityType = (Type)info.GetValue(StringResolver.tuz(ConstantsHelper.occ(8148), ResourceTables.GetIntAt(264)), typeof(Type));
			this.m_target = info.GetValue(StringResolver.tuz(ConstantsHelper.occ(8171), ResourceTables.GetIntAt(265)), typeof(object));
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(StringResolver.tuz(ConstantsHelper.occ(8139), ResourceTables.GetIntAt(263)), (int)this.m_flag, typeof(int));
			info.AddValue(StringResolver.tuz(ConstantsHelper.occ(8171), ResourceTables.GetIntAt(265)), this.m_target);
			info.AddValue(StringResolver.tuz(ConstantsHelper.occ(8148), ResourceTables.GetIntAt(264)), this.m_entityType);
		}

		/// <summary>
		/// Readonly, so only constructors set it; the plain and message-only constructors leave it
		/// at default(ErrorCode).
		/// </summary>
		private readonly ErrorCode m_flag;

		private Type m_entityType;

		private object m_target;
	}
}
