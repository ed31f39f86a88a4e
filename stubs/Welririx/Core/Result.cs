// Stand-in for the Welririx platform: the result of a platform or business call.
using System;

namespace Welririx.Core
{
	public class Result
	{
		public const int SuccessCode = 0;
		public const int NoDataFoundCode = 100;

		public static Result Success { get { return new Result(SuccessCode, ""); } }
		public static Result NoDataFound { get { return new Result(NoDataFoundCode, "No data found."); } }

		public Result(int code, string message)
		{
			Code = code;
			Message = message ?? "";
		}

		public int Code { get; private set; }
		public string Message { get; private set; }

		/// <summary>Success and NoDataFound are successes; any other code is a failure.</summary>
		public bool IsSuccess { get { return Code == SuccessCode || Code == NoDataFoundCode; } }
		public bool IsNoDataFound { get { return Code == NoDataFoundCode; } }
		public Exception Exception { get { return new Exception(Message); } }

		/// <summary>Keeps the worst: a failure beats NoDataFound beats Success.</summary>
		public static Result operator +(Result a, Result b)
		{
			if (a == null) return b ?? Success;
			if (b == null) return a;
			if (!a.IsSuccess) return a;
			if (!b.IsSuccess) return b;
			return a.IsNoDataFound ? a : b;
		}

		public static bool operator ==(Result a, Result b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return ReferenceEquals(a, b);
			return a.Code == b.Code;
		}

		public static bool operator !=(Result a, Result b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is Result && this == (Result)obj; }
		public override int GetHashCode() { return Code; }
		public override string ToString() { return Code + " " + Message; }
	}

	public static class Converter
	{
		public static int CastToInt(object value)
		{
			if (value == null || value is DBNull) return 0;
			int i;
			if (value is IConvertible && !(value is string)) return Convert.ToInt32(value);
			return int.TryParse(value.ToString().Trim(), out i) ? i : 0;
		}
	}
}
