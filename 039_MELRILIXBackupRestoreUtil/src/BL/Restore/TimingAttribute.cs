using System;
using System.Diagnostics;
using PostSharp.Aspects;

namespace MELRILIX.BackupRestoreUtil.BL.Restore
{
	/// <summary>
	/// Traces how long a method took (its class was not in the sources). A PostSharp aspect: it runs only
	/// where the weaver has woven it in.
	/// </summary>
	[Serializable]
	public class TimingAttribute : OnMethodBoundaryAspect
	{
		public override void OnEntry(MethodExecutionArgs args)
		{
			args.MethodExecutionTag = Stopwatch.StartNew();
		}

		public override void OnExit(MethodExecutionArgs args)
		{
			Stopwatch watch = args.MethodExecutionTag as Stopwatch;
			if (watch != null)
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(args.Method.Name + " took " + watch.ElapsedMilliseconds + " ms");
		}
	}
}
