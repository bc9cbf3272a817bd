/*
 * An exception type whose constructors pass the caller's ErrorCode to the base class, falling back
 * to ecRepository_PasswordPolicy when none is given.
 */
using TeltaNia.Common.ErrorCodes;

using System;

namespace TeltaNia.Common.Exceptions
{
	public class FPPasswordPolicyException : DalneNorUserException
	{
		/// <summary>
		/// Used by every constructor without an ErrorCode parameter.
		/// </summary>
		private static readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_PasswordPolicy;
		public FPPasswordPolicyException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode)
		{

		}

		public FPPasswordPolicyException() : base(DefaultErrorCode)
		{
		}

		public FPPasswordPolicyException(string _Message) : base(_Message, DefaultErrorCode)
		{
		}

		public FPPasswordPolicyException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode)
		{
		}

		public FPPasswordPolicyException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode)
		{
		}

		public FPPasswordPolicyException(ErrorCode _ErrorCode) : base(_ErrorCode)
		{
		}

		/// <summary>
		/// Throws with _ErrorMessage and the default code when _ExpectedTrue is false; otherwise
		/// returns without effect.
		/// </summary>
		public static void Assert(bool _ExpectedTrue, string _ErrorMessage)
		{
			if (!_ExpectedTrue) { throw new FPPasswordPolicyException(_ErrorMessage); }
		}
	}
}
