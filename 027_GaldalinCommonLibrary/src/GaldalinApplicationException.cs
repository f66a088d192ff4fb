/*
 * Defines an application exception that can carry a GaldalinExceptionCode alongside the message
 * and optional inner exception. The constructors that take a code store it through the
 * ExceptionCode property. The others leave it at the enum's default value.
 */
using System;
using Galdalin.CommonLibrary.Aspects;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
  /// <summary>
  /// GaldalinAspect is excluded here while GaldalinException still applies, so this type keeps the
  /// exception aspect but not the general one.
  /// </summary>
  [GaldalinAspect(AttributeExclude = true)]
  [GaldalinException]
  public class GaldalinApplicationException : ApplicationException
  {
    /// <summary>
    /// Backing field for ExceptionCode; stays at the enum's default unless a code-taking
    /// constructor or the setter assigns it.
    /// </summary>
    private GaldalinExceptionCode _exceptionCode;

    public GaldalinApplicationException()
    {
    }

    public GaldalinApplicationException(string strMessage)
      : base(strMessage)
    {
    }

    public GaldalinApplicationException(GaldalinExceptionCode codeException, string strMessage)
      : base(strMessage)
    {
      this.ExceptionCode = codeException;
    }

    public GaldalinApplicationException(string strMessage, Exception innerException)
      : base(strMessage, innerException)
    {
    }

    public GaldalinApplicationException(
      GaldalinExceptionCode codeException,
      string strMessage,
      Exception innerException)
      : base(strMessage, innerException)
    {
      this.ExceptionCode = codeException;
    }

    /// <summary>
    /// Settable after construction, so code can attach a code to an exception created without one.
    /// </summary>
    public GaldalinExceptionCode ExceptionCode
    {
      get => this._exceptionCode;
      set => this._exceptionCode = value;
    }
  }
}
