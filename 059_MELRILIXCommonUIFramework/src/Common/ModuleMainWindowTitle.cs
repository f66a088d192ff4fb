using System;using System.Collections.Generic;using System.Linq;using System.Text;
using Melrilix.Galdalin.ResourceLibrary;
namespace MELRILIX.CommonUIFramework.Common {public static class ModuleMainWindowTitle
{public static readonly String DASHBOARD=BrandingMessages.DashboardProSystemfx;
}}
