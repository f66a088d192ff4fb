// The tracer 085's tickmark toolbar and Word print commands open in their catch blocks ("using (var tracer = new
// MethodAspect(name, ex)) tracer.RethrowException();"); declared nowhere in the tree. It traces the failure with the
// name of the method it arose in and rethrows it with its original stack.
using System;
using System.Runtime.ExceptionServices;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Commands.Office
{
    internal sealed class MethodAspect : IDisposable
    {
        private readonly Exception _exception;

        public MethodAspect(string methodName, Exception exception)
        {
            _exception = exception;
            GaldalinTrace.WriteLine(methodName + " failed");
            GaldalinTrace.WriteException(exception);
        }

        public void RethrowException()
        {
            ExceptionDispatchInfo.Capture(_exception).Throw();
        }

        public void Dispose()
        {
        }
    }
}
