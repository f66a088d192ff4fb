using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace Microsoft.SplashScreenSample.Wic.ComTypes{internal static class WICPixelFormatGUIDs
{internal static readonly Guid WICPixelFormat32bppBGRA=new Guid(0x6fddc324,0x4e03,
0x4bfe,0xb1,0x85,0x3d,0x77,0x76,0x8d,0xc9,0x0f);}}
