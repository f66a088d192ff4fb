using System;

using Galdalin.TorreZa.Common;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.CommonLibrary;

using System.Runtime.InteropServices;
using System.Reflection;

using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.Ex.WorkPaperCache
{
    /// <summary>
    /// Defines the IKTWorkPaperInformation COM interface.
    /// </summary>
    [Guid("7D03E25C-AD52-43A1-93B3-4D59554894BB")]
    public interface IKTWorkPaperInformation
    {
        /// <summary>
        /// To add workpaper information in Hastable.
        /// and if same workpaper exists; old information will be overwritten by new information
        /// </summary>
        /// <param name="workPaperPath">full Workpaper path </param>
        /// <param name="templateGUID">GUID of the Inserted template</param>
        /// <remarks>
        /// Prerequisits: Before calling this methods; you must have set the hashTable by calling
        /// <see cref="SetConfiguration(string,string)">SetConfiguration</see>
        /// </remarks>
        void AddWorkPaperInfo(string workPaperPath, string templateGUID);

        /// <summary>
        /// To add workpaper information in Hastable.
        /// WP Template GUID will be found from WP.
        /// and if same workpaper exists; old information will be overwritten by new information
        /// </summary>
        /// <param name="workPaperPath">full Workpaper path </param>
        /// <remarks>
        /// Prerequisits: Before calling this methods; you must have set the hashTable by calling
        /// <see cref="SetConfiguration(string,string)">SetConfiguration</see>
        /// </remarks>
        void AddWorkPaperInfo(string workPaperPath);

        /// <summary>
        /// To Delete Workpaper information from hashTable if exists
        /// </summary>
        /// <param name="workPaperPath">full Workpaper path </param>
        /// <remarks>
        /// Prerequisits: Before calling this methods; you must have set the hashTable by calling
        /// <see cref="SetConfiguration(string,string)">SetConfiguration</see>
        /// </remarks>
        void DeleteWorkPaperInfo(string workPaperPath);

        /// <summary>
        /// To get DB Connection parametrs from .pqi file
        /// and
        /// To create HashTable containing information about workPapers.
        /// If hashTable exsits, call to this methods will not have any effect on hashTable.
        /// </summary>
        /// <param name="strUserProfile">Complete path of .pqi file which contains user profile of loged in user.</param>
        /// <param name="binderGUID">Binder GUID</param>
        /// <remarks>
        /// Considering actual architecture; .pqi file is created at Profiles folder(<i>ex. \\SERVERNAME\ShareName\StagingRoot\Profiles</i>) 
        /// of Binder; while creating binder. 
        /// </remarks>
        void SetConfiguration(string strUserProfile,string binderGUID);
    }
}
