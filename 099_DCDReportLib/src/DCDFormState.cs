/*
 * Keeps one display-state record per member of the eControls enum and applies it to WinForms
 * controls on a report form. The constructor sizes and fills the table. Init then writes
 * visibility, enabled, selection, caption and checked values for twelve named members, choosing
 * them from RunningModule and Mode, and reading caption text from the resource manager. SetControl
 * matches a control to a record by name and applies that record, along with a value passed by the
 * caller. Callers must set RunningModule and Mode before Init, and call Init before SetControl.
 * Init logs and rethrows its exceptions, while SetControl logs them and returns normally.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using DevExpress.XtraGrid.Views.Layout;

using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Columns;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using CommonLib;


namespace DCDReportLib
{
    /// <summary>
    /// 화면상태 클래스
    /// </summary>
    [GuidAttribute("A8489212-7443-43e6-8BEE-BA87BC603FCA")]
      public class DCDFormState
      {
          #region var declaration

          /// <summary>
          /// Picks the outer branch in Init. Only eAdmin and eWM have cases, so any other value
          /// leaves the table as it was.
          /// </summary>
          private GaldalinModule m_Module;
          /// <summary>
          /// Picks the inner branch in Init. Only eDynamic and eStatic have cases; any other value
          /// leaves the table unchanged for the chosen module.
          /// </summary>
          private ReportMode m_Mode;
          /// <summary>
          /// Source of caption text in Init, which calls GetString on it for the two radio buttons
          /// and CheckBox2 in every branch, so it must be non-null before Init runs.
          /// </summary>
          private GaldalinResManager m_resMgr;
          /// <summary>
          /// Enum.GetValues result, fetched once. It sizes the table and is the member list that
          /// both Init and SetControl walk, in ascending order of underlying value.
          /// </summary>
          private Array m_arrControlsValue;
          /// <summary>
          /// Read only by SetControl, and only for the two date pickers. A value of 4 forces them
          /// disabled whatever the table says. Init never reads it.
          /// </summary>
          private int m_iDateRange;
          /// <summary>
          /// Table of control states, indexed by casting an eControls member to int. Being public,
          /// other code can read or change entries between Init and SetControl, and SetControl
          /// applies whatever the entry holds at that moment.
          /// </summary>
          public CtrlStateAttribute[] m_arrCtrlsState;

          #endregion

          #region

          /// <summary>
          /// Sizes the table to the number of enum members and gives each slot its own
          /// CtrlStateAttribute, so later code indexing by (int)member never finds a null entry.
          /// That indexing needs the members to be numbered 0 to count-1 with no gaps. For example,
          /// with 12 members valued 0 to 11 every index fits, but a member valued 12 would throw
          /// IndexOutOfRangeException in Init and in SetControl.
          /// </summary>
          public DCDFormState(ref GaldalinResManager resMgr)
          {
              // The FunctionTimer instance is created before the body and disposed when the using
              // block ends, including when an exception leaves it.
              using (new FunctionTimer())
              {
                  m_resMgr = resMgr;
                  // The returned array sets both the table size and the loop order used in Init
                  // and SetControl.
                  m_arrControlsValue = Enum.GetValues(typeof(eControls));

                  // GetLength(0) on this one-dimensional array is simply its element count.
                  m_arrCtrlsState = new CtrlStateAttribute[(int)m_arrControlsValue.GetLength(0)];

                  for (int i = 0; i < m_arrCtrlsState.GetLength(0); i++)
                  {
                      // Starting values come from CtrlStateAttribute's own constructor. Init later
                      // overwrites only the fields it assigns, so anything it leaves alone keeps
                      // this default.
                      m_arrCtrlsState[i] = new CtrlStateAttribute();
                  }
              }
          }

          #endregion

          
          /// <summary>
          /// Read by Init through the getter, so it must be set before Init is called.
          /// </summary>
          public GaldalinModule RunningModule
          {
              set { m_Module = value; }
              get { return m_Module; }
          }

          /// <summary>
          /// Init reads this with RunningModule to choose one of four branches. Set it first;
          /// changing it later has no effect until Init runs again.
          /// </summary>
          public ReportMode Mode
          {
              set { m_Mode = value; }
              get { return m_Mode; }
          }

          /// <summary>
          /// Write-only. Replacing the manager affects only later Init calls; captions already
          /// copied into the table stay as they were.
          /// </summary>
          public GaldalinResManager ResMgr
          {
              set { m_resMgr = value; }
          }

          /// <summary>
          /// Write-only, and read on every SetControl call for a date picker. Set it before
          /// applying the pickers, or the previous value decides whether they are disabled.
          /// </summary>
          public int DateRange
          {
              set { m_iDateRange = value; }
          }


          /// <summary>
          /// Applies the table entry for one control. objValue is read as a bool for the two check
          /// boxes and as an int index for the date-range combo. For the two pickers it must be a
          /// DateTime, and for any other matched control it is ignored.
          /// </summary>
          public void SetControl(object obj, object objValue)
          {
              try
              {
                  // With the as cast, a non-Control argument becomes null. Reading its Name then
                  // throws NullReferenceException, which the catch below logs, and nothing is
                  // applied.
                  Control objName = obj as Control;

                  foreach (eControls item in m_arrControlsValue)
                  {
                      // The member name is lowercased and its first character dropped. For
                      // example, eDateTimePickerStart becomes "edatetimepickerstart" and then
                      // "datetimepickerstart", which matches a control whose Name is
                      // "dateTimePickerStart" in any letter case.
                      string strControlsValue = item.ToString().ToLower();
                      string strCurrentValue = strControlsValue.Substring(1);
                      // The control name is lowercased again on each pass of the loop. The
                      // comparison is between the two lowercased strings, and CompareTo returns 0
                      // only when they are equal.
                      string strObjName = objName.Name.ToLower();

                      // If no member matches, the loop ends without a break and the control is
                      // left as it was.
                      if (strObjName.CompareTo(strCurrentValue) == 0)
                      {
                          // Visible and Enabled are written first, so the picker branches below
                          // can still turn Enabled off afterwards.
                          objName.Visible = m_arrCtrlsState[(int)item].Visible;
                          objName.Enabled = m_arrCtrlsState[(int)item].Enabled;

                          // Only a true flag calls Select. A false flag does not move focus away.
                          // In every Init branch exactly one of the twelve listed members is
                          // marked selected: the run radio in dynamic mode and the view radio in
                          // static mode.
                          if (m_arrCtrlsState[(int)item].Selected == true)
                          {
                              objName.Select();
                          }

                          // CaptionID holds the text that Init got from GetString, and it is
                          // written directly to Text. An empty value leaves the control's existing
                          // Text alone. Init sets it only for the two radios and CheckBox2.
                          if (m_arrCtrlsState[(int)item].CaptionID.Length > 0)
                          {
                              objName.Text = m_arrCtrlsState[(int)item].CaptionID;
                          }

                          // With objValue null, the box takes the table's Checked value. Otherwise
                          // the value is unboxed as a bool. Any other type throws
                          // InvalidCastException, which is logged, and the Visible, Enabled and
                          // Text changes above remain in place.
                          if (item == eControls.eCheckBox1 || item == eControls.eCheckBox2)
                          {
                              // If a control matched as a check box is not really a CheckBox, chk
                              // is null and setting Checked throws into the catch block.
                              CheckBox chk = objName as CheckBox;

                              if (objValue == null)
                              {
                                  chk.Checked = m_arrCtrlsState[(int)item].Checked;
                              }
                              else
                              {
                                  chk.Checked = (Boolean)objValue;
                              }                              
                          }

                          // The table has no index field for the combo. A null objValue selects
                          // the first item, and otherwise the value is unboxed as an int.
                          if (item == eControls.eComboDateRange)
                          {
                              ComboBox combo = objName as ComboBox;

                              if (objValue == null)
                              {
                                  // Index 0 needs at least one item in the combo. With no items,
                                  // setting it throws ArgumentOutOfRangeException, which the catch
                                  // block logs.
                                  combo.SelectedIndex = 0;
                              }
                              else
                              {
                                  // An index outside the item range throws
                                  // ArgumentOutOfRangeException, which is caught and logged. The
                                  // visibility and caption already applied remain.
                                  combo.SelectedIndex = (int)objValue;
                              }
                          }

                          // The start picker has no null fallback. A null objValue fails to unbox
                          // to DateTime and throws, so the picker keeps its previous Value and the
                          // error is only logged.
                          if (item == eControls.eDateTimePickerStart)
                          {
                              DateTimePicker dtp = objName as DateTimePicker;
                              // .Date drops the time of day, so 14:30 on some day becomes midnight
                              // of that same day. A date outside the picker's MinDate to MaxDate
                              // range throws and is logged.
                              dtp.Value = ((DateTime)objValue).Date;

                              // This is the last write to Enabled, so a DateRange of 4 disables
                              // the picker even when the table marks it enabled. Any other value
                              // leaves the table's setting in force.
                              if (m_iDateRange == 4)
                              {
                                  dtp.Enabled = false;
                              }
                          }

                          // Same rule as the start picker: objValue must be a DateTime, its time
                          // of day is dropped, and a DateRange of 4 disables the picker.
                          if (item == eControls.eDateTimePickerEnd)
                          {
                              DateTimePicker dtp = objName as DateTimePicker;
                              dtp.Value = ((DateTime)objValue).Date;

                              if (m_iDateRange == 4)
                              {
                                  dtp.Enabled = false;
                              }
                         
                          }

                          

                          // Each control maps to at most one member, so the search stops at the
                          // first name match.
                          break;
                      }
                  }
              }
              catch (Exception e)
              {
                  // The exception is logged with 5 as the first argument and then swallowed. The
                  // caller gets no signal, and any properties set before the failure stay on the
                  // control.
                  GaldalinTrace.WriteException(5, e);
              }
          }

          
          /// <summary>
          /// Fills the table for the current RunningModule and Mode. Each of the four branches
          /// assigns Visible, Enabled and Selected to the same twelve members, captions to the two
          /// radios and CheckBox2, and Checked to both check boxes. A second call therefore fully
          /// overwrites those fields, while members not named in a case keep their values.
          /// </summary>
          public void Init()
          {
              using (new FunctionTimer())
              {
                  // If GetString or any assignment throws, the entries already written keep their
                  // new values and the rest keep their old ones. The catch below then rethrows.
                  try
                  {
                      // Only eAdmin and eWM have cases. For any other module the switch does
                      // nothing and the table keeps its earlier contents.
                      switch (RunningModule)
                      {
                          case GaldalinModule.eAdmin:
                              // Within eAdmin, only eDynamic and eStatic have cases. Another Mode
                              // value leaves the table untouched.
                              switch (Mode)
                              {
                                  // Admin dynamic: the run radio is selected, and every filter
                                  // input and every button is visible and enabled. The
                                  // generated-date label is hidden.
                                  case ReportMode.eDynamic:

                                      foreach (eControls item in m_arrControlsValue)
                                      {
                                          switch (item)
                                          {
                                              case eControls.eRadioRunFRReport:
                                                  {
                                                      // The admin branches use the central-report and
                                                      // scheduled-report caption keys for the two radios,
                                                      // while the eWM branches use the local-report and
                                                      // central-report keys.
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("RADIO_RUN_CENTRAL_REPORT");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = true;
                                                  }
                                                  break;
                                              case eControls.eRadioViewReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("RADIO_VIEW_SCHEDULED_REPORT");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;

                                                  }
                                                  break;
                                              // The generated-date label is hidden and disabled in
                                              // both dynamic branches and shown in both static
                                              // branches.
                                              case eControls.eLabelGeneratedDate:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = false;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // Checked here is only the default. SetControl uses
                                              // it only when it is called with a null objValue.
                                              case eControls.eCheckBox1:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                      m_arrCtrlsState[(int)item].Checked = true;
                                                  }
                                                  break;
                                              // CheckBox2 gets the same caption key and starts
                                              // unchecked in all four branches. Only its Enabled
                                              // flag varies, following dynamic or static mode.
                                              case eControls.eCheckBox2:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("CHECK_INCLUDE_FINALIZED");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                      m_arrCtrlsState[(int)item].Checked = false;
                                                  }
                                                  break;
                                              // Only visibility and availability are stored for
                                              // the combo. Its selected index comes from
                                              // SetControl, which uses 0 when objValue is null.
                                              case eControls.eComboDateRange:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // Enabled here can still be overridden: SetControl
                                              // disables both pickers whenever DateRange is 4.
                                              case eControls.eDateTimePickerStart:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eDateTimePickerEnd:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // In the admin module the four buttons stay visible
                                              // in dynamic mode, and here all four are enabled.
                                              case eControls.eButtonSetasDefault:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eButtonViewSchedTask:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eButtonSchedTaskLog:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eButtonReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                          }

                                      }
                                      break;
                                  // Admin static: the view radio is selected and the
                                  // generated-date label is shown. The filter inputs, the
                                  // set-as-default button and the report button stay visible but
                                  // disabled, while the two scheduled-task buttons remain enabled.
                                  case ReportMode.eStatic:
                                      foreach (eControls item in m_arrControlsValue)
                                      {
                                          switch (item)
                                          {
                                              case eControls.eRadioRunFRReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("RADIO_RUN_CENTRAL_REPORT");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eRadioViewReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("RADIO_VIEW_SCHEDULED_REPORT");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = true;
                                                  }
                                                  break;
                                              case eControls.eLabelGeneratedDate:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // In admin static, CheckBox1 starts unchecked, while
                                              // in WM static it starts checked. In both it is
                                              // disabled.
                                              case eControls.eCheckBox1:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                      m_arrCtrlsState[(int)item].Checked = false;
                                                  }
                                                  break;
                                              case eControls.eCheckBox2:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("CHECK_INCLUDE_FINALIZED");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                      m_arrCtrlsState[(int)item].Checked = false;
                                                  }
                                                  break;
                                              case eControls.eComboDateRange:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eDateTimePickerStart:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eDateTimePickerEnd:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // The set-as-default button stays visible but
                                              // disabled in admin static. In both WM branches it
                                              // is hidden.
                                              case eControls.eButtonSetasDefault:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // The scheduled-task buttons stay enabled in both
                                              // admin branches, unlike the filter controls.
                                              case eControls.eButtonViewSchedTask:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eButtonSchedTaskLog:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // The report button is enabled in both dynamic
                                              // branches and disabled in both static ones.
                                              case eControls.eButtonReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                          }

                                      }
                                      break;
                              }
                              break;
                          // The eWM branches use different radio caption keys and hide the
                          // set-as-default, view-scheduled-task and task-log buttons in both
                          // modes. The filter and report rules match the admin branches.
                          case GaldalinModule.eWM:
                              switch (Mode)
                              {
                                  // WM dynamic: the run radio is selected, and the filters and
                                  // report button are enabled. The three admin-only buttons are
                                  // hidden.
                                  case ReportMode.eDynamic:
                                      foreach (eControls item in m_arrControlsValue)
                                      {
                                          switch (item)
                                          {
                                              case eControls.eRadioRunFRReport:
                                                  {
                                                      // Same resource manager as the admin branches, but
                                                      // with the local-report key for the run radio.
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("RADIO_RUN_LOCAL_REPORT");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = true;
                                                  }
                                                  break;
                                              case eControls.eRadioViewReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("RADIO_VIEW_CENTRAL_REPORT");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eLabelGeneratedDate:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = false;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // As in admin dynamic, CheckBox1 starts checked and
                                              // enabled.
                                              case eControls.eCheckBox1:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                      m_arrCtrlsState[(int)item].Checked = true;
                                                  }
                                                  break;
                                              case eControls.eCheckBox2:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("CHECK_INCLUDE_FINALIZED");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                      m_arrCtrlsState[(int)item].Checked = false;
                                                  }
                                                  break;
                                              case eControls.eComboDateRange:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eDateTimePickerStart:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eDateTimePickerEnd:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // Visible and Enabled are both false, so SetControl
                                              // hides the control and leaves it unavailable
                                              // whatever DateRange is.
                                              case eControls.eButtonSetasDefault:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = false;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eButtonViewSchedTask:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = false;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eButtonSchedTaskLog:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = false;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // The report button is enabled in WM dynamic, the
                                              // same as in admin dynamic.
                                              case eControls.eButtonReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                          }
                                      }
                                      break;
                                  // WM static: the view radio is selected and the generated-date
                                  // label is shown. The filter inputs and the report button are
                                  // visible but disabled, and the three admin-only buttons are
                                  // hidden.
                                  case ReportMode.eStatic:
                                      foreach (eControls item in m_arrControlsValue)
                                      {
                                          switch (item)
                                          {
                                              case eControls.eRadioRunFRReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("RADIO_RUN_LOCAL_REPORT");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eRadioViewReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("RADIO_VIEW_CENTRAL_REPORT");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = true;
                                                  }
                                                  break;
                                              case eControls.eLabelGeneratedDate:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = true;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // CheckBox1 starts checked here but cannot be
                                              // changed, since it is disabled in static mode.
                                              case eControls.eCheckBox1:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                      m_arrCtrlsState[(int)item].Checked = true;
                                                  }
                                                  break;
                                              case eControls.eCheckBox2:
                                                  {
                                                      m_arrCtrlsState[(int)item].CaptionID = m_resMgr.GetString("CHECK_INCLUDE_FINALIZED");
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                      m_arrCtrlsState[(int)item].Checked = false;
                                                  }
                                                  break;
                                              // The combo and both pickers are visible but
                                              // disabled in static mode, for either module.
                                              case eControls.eComboDateRange:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eDateTimePickerStart:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eDateTimePickerEnd:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // The same three buttons are hidden here as in WM
                                              // dynamic.
                                              case eControls.eButtonSetasDefault:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = false;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eButtonViewSchedTask:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = false;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              case eControls.eButtonSchedTaskLog:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = false;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                              // Visible but disabled, matching admin static.
                                              case eControls.eButtonReport:
                                                  {
                                                      m_arrCtrlsState[(int)item].Visible = true;
                                                      m_arrCtrlsState[(int)item].Enabled = false;
                                                      m_arrCtrlsState[(int)item].Selected = false;
                                                  }
                                                  break;
                                          }

                                      }
                                      break;
                              }
                              break;
                      }

  
                  }
                  catch (Exception ex)
                  {
                      // The exception is logged and then rethrown with throw, so the original
                      // stack trace reaches the caller, and the table may be left partly updated.
                      GaldalinTrace.WriteException(ex);
                      throw;
                  }
              }
              
          }
      }
}
