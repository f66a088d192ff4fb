/*
 * Declares an empty internal class in the WIC COM types namespace.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
using System.Runtime.InteropServices;using System.Security;namespace Microsoft.SplashScreenSample.Wic.ComTypes{
internal class WICBitmapDecoder{}}
