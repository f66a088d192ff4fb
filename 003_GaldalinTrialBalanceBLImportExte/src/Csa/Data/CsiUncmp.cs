using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data {
	/// <summary>
	/// This class will unzip CSA files.
	/// </summary>
	internal class CsiUncmp {
		#region Private fields for Floating Point Control Word for VC++ fpmath library 
		private const int _RC_NEAR=0;
		private const int _PC_53=0x10000;
		private const int _EM_INVALID=0x0010;
		private const int _EM_UNDERFLOW=0x0002;
		private const int _EM_ZERODIVIDE=0x0008;
		private const int _EM_OVERFLOW=0x0004;
		private const int _EM_INEXACT=0x0001;
		private const int _EM_DENORMAL=0x80000;      // ntddk DDK IEEE exception mask for denormal exceptions.
		/// <summary>
		/// The combined word unmasks no floating point exceptions, rounds to nearest and uses
		/// 53-bit precision, the usual state managed code expects.
		/// </summary>
		private const int _CW_DEFAULT=(_RC_NEAR + _PC_53 + _EM_INVALID + _EM_UNDERFLOW + _EM_ZERODIVIDE + _EM_OVERFLOW + _EM_INEXACT + _EM_DENORMAL);
		#endregion
		
		[DllImport("CSIUNCMP.DLL")]
		private static extern int WinUnzip(String fileName);
		[DllImport("msvcr70.dll",CallingConvention=CallingConvention.Cdecl)]
		private static extern int _controlfp(int n,int mask);
				
		private static void ResetFPU(){
			try{

				// A mask of 0xfffff applies every bit of the default word, overwriting whatever
				// the native code left behind.
				_controlfp(_CW_DEFAULT,0xfffff);
				
			
			}catch(Exception){

				throw;
			}

		}
		/// <summary>
		/// Unzips the CSA file.
		/// </summary>
		/// <param name="fileName">File Name.</param>
		/// <returns>True if success else false.</returns>
		static internal bool UnZipCSAFile(String fileName){
			
			try{
				
				// Only a zero return from the native call counts as success; any other value
				// yields false.
				bool unzipped = (WinUnzip(fileName) == 0);
				// The native unzip can leave the floating point control word changed, so it is
				// restored after every call, before the result is returned.
				ResetFPU();
				return unzipped;	
			}catch(Exception){
				throw;
			}
		}
	}
}
