/*
 * Event arguments carrying an outcome status, a message and an optional result object. Every
 * constructor chains to the status-and-result one. The bool overloads map true to Success and
 * false to Failure, and the parameterless one uses None.
 */
using System;

namespace Assets.Scripts.Common
{
	public class ResultEventArgs: EventArgs
	{
		public ResultEventArgs(): this(ResultStatus.None)
		{
		}

		public ResultEventArgs(bool success)
			: this(success ? ResultStatus.Success : ResultStatus.Failure, null)
		{
		}

		public ResultEventArgs(ResultStatus status)
			: this(status, null)
		{
		}

		public ResultEventArgs(bool success, object result)
			: this(success ? ResultStatus.Success : ResultStatus.Failure, result)
		{
		}

		public ResultEventArgs(ResultStatus status, object result)
		{
			Status = status;
			// Message starts empty rather than null, so callers can read it without a check.
			Message = String.Empty;
			Obj = result;
		}

		public ResultStatus Status { get; set; }

		public String Message { get; set; }

		public object Obj { get; set; }
	}
}
