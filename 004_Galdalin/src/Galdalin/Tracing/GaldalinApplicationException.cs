/*
 * Adds a GaldalinExceptionCode to an ApplicationException. GaldalinTrace.WriteException recognizes
 * the exact type name and writes the code in decimal and eight-digit hex before the message.
 */
using System;

namespace Galdalin.Tracing
{
	/// <summary>
	/// GaldalinApplicationException carries an application specific exception code
	/// </summary>
	public class GaldalinApplicationException : ApplicationException
	{
		/// <summary>
		/// Constructors that take no code leave this at default(GaldalinExceptionCode).
		/// </summary>
		private GaldalinExceptionCode m_ExceptionCode;
		public GaldalinExceptionCode ExceptionCode
		{
			get { return m_ExceptionCode; }
			set { m_ExceptionCode = value; }
		}

		public GaldalinApplicationException()
			: base()
		{
		}

		public GaldalinApplicationException( string strMessage )
			: base( strMessage )
		{
		}

		/// <summary>
		/// The code is set through the property after the base constructor has stored the message.
		/// </summary>
		public GaldalinApplicationException( GaldalinExceptionCode codeException, string strMessage )
			: base( strMessage )
		{
			ExceptionCode = codeException;
		}

		public GaldalinApplicationException( string strMessage, Exception innerException )
			: base( strMessage, innerException )
		{
		}

		public GaldalinApplicationException( GaldalinExceptionCode codeException, string strMessage, Exception innerException )
			: base( strMessage, innerException )
		{
			ExceptionCode = codeException;
		}
	}
}
