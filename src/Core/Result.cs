/*
 * Results join with +, which keeps the worse severity, so a chain of steps reports its worst
 * outcome.
 */
using System;

namespace Welririx.Core
{
	public enum ResultSeverity
	{
		Success,
		Warning,
		Error,
		Fatal
	}

	/// <summary>
	/// Outcome of an operation: a code, a severity and a message.
	/// </summary>
	public class Result
	{
		private int m_Code;
		private ResultSeverity m_Severity;
		private string m_Message;
		/// <summary>
		/// Set only by NoDataFound, on a success.
		/// </summary>
		private bool m_NoDataFound;

		public Result(int code, ResultSeverity severity, string message)
		{
			m_Code = code;
			m_Severity = severity;
			m_Message = message;
		}

		public Result(int code, ResultSeverity severity, Exception exception) : this(code, severity, exception.Message)
		{
		}

		public static Result Success
		{
			// A new object per call, so NoDataFound can set its flag without changing other
			// results.
			get { return new Result(0, ResultSeverity.Success, ""); }
		}

		public static Result NoDataFound
		{
			get
			{
				Result result = Success;
				result.m_NoDataFound = true;
				return result;
			}
		}

		public int Code { get { return m_Code; } }
		public ResultSeverity Severity { get { return m_Severity; } }
		public string Message { get { return m_Message; } }
		/// <summary>
		/// Warnings still count as success.
		/// </summary>
		public bool IsSuccess { get { return m_Severity < ResultSeverity.Error; } }
		public bool IsNoDataFound { get { return m_NoDataFound; } }

		// the worse of the two wins; a plain success gives way to the other
		public static Result operator +(Result first, Result second)
		{
			if (first == null || second == null)
				return first ?? second;
			// Success + Warning gives the Warning; Warning + Success keeps the Warning;
			// NoDataFound + Success keeps NoDataFound; of two errors the first stays.
			if (second.m_Severity > first.m_Severity || (first.m_Severity == ResultSeverity.Success && !first.m_NoDataFound))
				return second;
			return first;
		}
	}
}
