using System;
namespace Galdalin.Engagement.Data
{
    /// <summary>
    /// Provides WM database resources.
    /// </summary>
    public interface IWMDataContext : IDisposable
    {
        /// <summary>
        /// WM_DOC_PATH setting from the WM_SY_SYSTEM_SETTING_LU table
        /// </summary>
        string WorkpaperPath { get; }
    }
}
