namespace Galdalin.Engagement.Infrastructure
{
	using System;
	using System.Diagnostics;

	/// <summary>Defines the process signature.</summary>
	public class ProcessSignature
	{
		/// <summary>Gets the <c>process identifier</c>.</summary>
		public int? Pid
		{
			// Null only when the signature was built from a null process.
			get;
			private set;
		}

		/// <summary>Gets the start time.</summary>
		public DateTime? StartTime
		{
			get;
			private set;
		}

		/// <summary>Initializes a new instance of the ProcessSignature class.</summary>
		/// <param name="process">The process.</param>
		public ProcessSignature(Process process)
		{
			// A null process leaves both Pid and StartTime null, so two such signatures compare
			// equal.
			if (process != null)
			{
				Pid = process.Id;
				// Pid plus start time tells apart processes that reuse the same id after an
				// earlier one exits.
				StartTime = process.StartTime;
			}
		}

		/// <summary>Returns a <see cref="System.String"/> that represents this instance.</summary>
		/// <returns>The process identifier and start time as text.</returns>
		public override string ToString()
		{
			// Null parts print as empty text, giving "Pid= StartTime=" for a null process.
			return "Pid=" + Pid.ToString() + " StartTime=" + StartTime.ToString();
		}

		/// <summary>Determines whether the specified object is equal to the current object.</summary>
		/// <param name="other">The object to compare with the current object.</param>
		/// <returns>
		///		<see langword="true" /> if the process identifiers and start times are equal; otherwise, <see langword="false" />.
		/// </returns>
		public bool Equals (ProcessSignature other)
		{
			if (other != null)
			{
				// Nullable comparison: two null Pids count as equal here.
				if (this.Pid == other.Pid)
				{
					// Both start times null counts as a match; only one null counts as a mismatch.
					if (this.StartTime == null && other.StartTime == null)
						return true;
					else if (this.StartTime == null || other.StartTime == null)
						// Pids equal but dates for one undefined.
						return false;
					else
						return ((DateTime)this.StartTime) == ((DateTime)other.StartTime);
				}
			}

			return false;
		}
	}
}
