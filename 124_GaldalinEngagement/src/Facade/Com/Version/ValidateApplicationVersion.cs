/*
 * Exposes to COM a true or false check of the application version against a named remote machine
 * and returns the command's answer directly; unlike the other facades, this call is not wrapped in
 * ApplicationEntryPoint.Invoke.
 */
using System;

using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

using System.Runtime.InteropServices;
using System.ServiceModel;

using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Exceptions;
using Galdalin.Engagement.Commands;

namespace Galdalin.Engagement.Facade.Com.Version
{
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IValidateApplicationVersion))]
  [GuidAttribute("E3855FE1-47C6-468E-85F1-7546E1FD86DF")]
  [Log]
  public class ValidateApplicationVersion : IValidateApplicationVersion
  {
    [Log]
    public bool Validate(string remoteMachineName)
    {
      return ValidateApplicationVersionCommand.Invoke(remoteMachineName);
    }
  }
}
