/*
 * Contracts shared by the controls: two clock services, a grid data item with its paging data
 * source, and result holders for a multi-date picker, a delete dialog, a message box and a
 * progress bar.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Clocks are addressed by the Guid that StartClock returns.
    /// </summary>
    public interface IClockCommonService
    {
        Guid StartClock(byte workProductCode, ClockCommonData data, SilentStart silentStart, Window windowOwner);
        bool PauseClock(Guid clockId);
        bool ResumeClock(Guid clockId);
        bool RestartClock(Guid clockId);
        bool DeleteClock(Guid clockId);
        bool StopClock(Guid clockId, Window windowOwner);
        bool OpenClock(Guid clockId, Window windowOwner);
        byte GetClockStatus(Guid clockId);
        void OpenFloatingTimersList();
        bool IsUserAuthorizedForClocks();
    }

    /// <summary>
    /// Unlike the common service, each call names the clock by its work product code rather than by
    /// a Guid.
    /// </summary>
    public interface IClockSuiteService
    {
        bool StartClock(byte workProductCode, ClockData data, Window windowOwner);
        bool PauseClock(byte workProductCode);
        bool ResumeClock(byte workProductCode);
        bool RestartClock(byte workProductCode);
        bool DeleteClock(byte workProductCode);
        bool StopClock(byte workProductCode, ClockData data, Window windowOwner);
        void OpenFloatingTimersList();
        bool IsUserAuthorizedForClocks();
        bool OpenClock(byte workproductCode, Window windowOwner);
        byte GetClockStatus(byte workproductCode);
    }

    public interface ICommonGridDataItem
    {
        Observable<bool> IsChecked { get; set; }
        Guid ID { get; }
    }

    public interface ICommonGridServiceStrategy<T> where T : IEnumerable<ICommonGridDataItem>
    {
        /// <summary>
        /// Returns the page chosen by the parameter and reports the total count across all pages
        /// through totalRecordCount.
        /// </summary>
        T GetData(CommonGridPaginationParameter parameter, out long totalRecordCount);
    }

    public interface IMultiDatePickerKeywordResults
    {
        string StartValue { get; set; }
        string EndValue { get; set; }
        MultiSelectionType SelectionType { get; set; }
    }

    public interface IPFXDeleteFromTheSuitesResults
    {
        GALDALINDeleteFromTheSuiteResults Results { get; set; }
    }

    public interface IPFXMessageBoxResult
    {
        GALDALINMessageBoxResult resultType { get; set; }
        bool IsShowCheckBoxStatus { get; set; }
        GALDALINMessageBoxSelectedCustomButton customSelectedButton { get; set; }
    }

    public interface IPFXProgressBarManager
    {
        void UpdateProgress(double progress);
    }
}
