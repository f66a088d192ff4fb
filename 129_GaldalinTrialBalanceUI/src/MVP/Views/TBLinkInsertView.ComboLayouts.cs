/*
 * Styles the dropdown lists of the view's combo boxes as each one raises InitializeLayout, and
 * records the scaling factor when the form scales. Most handlers hide every column of the top band
 * and then reveal only Name, so each of those dropdowns shows a single list without headers. The
 * fund index dropdown instead shows up to four columns at equal width. Each handler catches and
 * logs any exception, so a layout failure leaves earlier steps applied and is not raised to the
 * caller.
 */
using System;

using System.Windows.Forms;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.IViews;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Aspects.Untillity;
using Galdalin.TrialBalance.Aspects;
using Galdalin.TrialBalance.BL.Enums.TBLink;
using Galdalin.TrialBalance.Aspects.Tracking;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class TBLinkInsertView : TBLinkInsertView_Base, ITBLinkInsertView
    {
        #region Combobox 

        /// <summary>
        /// Transparent cell borders with light gray row borders give the list a row-divider look;
        /// the type, prior period and fund level combos use the same pair.
        /// </summary>
        private void BalanceTypeCombo_InitializeLayout(object eventSender, InitializeLayoutEventArgs args)
        {
            try
            {
                args.Layout.Override.CellAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
                args.Layout.Override.RowAppearance.BorderColor = Color.LightGray;

                // Only the first band is changed; hiding every column first keeps any column the
                // data source adds out of view unless it is shown again below.
                foreach (var column in args.Layout.Bands[0].Columns)
                {
                    column.Hidden = true;
                }

                args.Layout.Bands[0].ColHeadersVisible = false;

                // If the source has no Name column, no column stays visible, because the loop
                // above has already hidden them all.
                if (args.Layout.Bands[0].Columns.Exists("Name"))
                    args.Layout.Bands[0].Columns["Name"].Hidden = false;
            }
            catch (Exception ee)
            {
                // Logging instead of rethrowing keeps the event from failing the form; steps
                // completed before the error stay in effect.
                LogProperty.LogException(ee);
            }
        }

        /// <summary>
        /// Gives the same result as the balance type layout; here the headers are hidden before the
        /// column loop, which does not change the outcome.
        /// </summary>
        private void TypeCombo_InitializeLayout(object sender, InitializeLayoutEventArgs args)
        {
            try
            {
                args.Layout.Override.CellAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
                args.Layout.Override.RowAppearance.BorderColor = Color.LightGray;
                args.Layout.Bands[0].ColHeadersVisible = false;
                foreach (var column in args.Layout.Bands[0].Columns)
                {
                    column.Hidden = true;
                }
                if (args.Layout.Bands[0].Columns.Exists("Name"))
                    args.Layout.Bands[0].Columns["Name"].Hidden = false;
            }
            catch (Exception ee)
            {
                LogProperty.LogException(ee);
            }


        }

        /// <summary>
        /// Unlike the single-column combos, no column is hidden here, so every column the source
        /// provides is shown, just without headers.
        /// </summary>
        private void PriorPeriodCombo_InitializeLayout(object sender, InitializeLayoutEventArgs args)
        {
            try
            {
                args.Layout.Override.CellAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
                args.Layout.Override.RowAppearance.BorderColor = Color.LightGray;
                args.Layout.Bands[0].ColHeadersVisible = false;
            }
            catch (Exception ee)
            {
                LogProperty.LogException(ee);
            }


        }

        /// <summary>
        /// Solid cell and row borders replace the transparent-cell style of the other combos; the
        /// account groupings combo matches this one.
        /// </summary>
        private void TrialBalanceCombo_InitializeLayout(object sender, InitializeLayoutEventArgs args)
        {
            try
            {
                args.Layout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
                args.Layout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
                args.Layout.Bands[0].ColHeadersVisible = false;
                foreach (var column in args.Layout.Bands[0].Columns)
                {
                    column.Hidden = true;
                }
                if (args.Layout.Bands[0].Columns.Exists("Name"))
                    args.Layout.Bands[0].Columns["Name"].Hidden = false;
            }
            catch (Exception ee)
            {
                LogProperty.LogException(ee);
            }


        }


        private void AccountGroupingsCombo_InitializeLayout(object sender, InitializeLayoutEventArgs args)
        {
            try
            {
                args.Layout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
                args.Layout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
                args.Layout.Bands[0].ColHeadersVisible = false;
                foreach (var column in args.Layout.Bands[0].Columns)
                {
                    column.Hidden = true;
                }
                if (args.Layout.Bands[0].Columns.Exists("Name"))
                    args.Layout.Bands[0].Columns["Name"].Hidden = false;
            }
            catch (Exception ee)
            {
                LogProperty.LogException(ee);
            }


        }

        /// <summary>
        /// Shows only Name; ID ends up hidden either way, since the loop has already hidden it
        /// before the explicit step.
        /// </summary>
        private void FundLevelCombo_InitializeLayout(object sender, InitializeLayoutEventArgs args)
        {
            try
            {
                args.Layout.Override.CellAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
                args.Layout.Override.RowAppearance.BorderColor = Color.LightGray;
                args.Layout.Bands[0].ColHeadersVisible = false;
                foreach (var column in args.Layout.Bands[0].Columns)
                {
                    column.Hidden = true;
                }
                if (args.Layout.Bands[0].Columns.Exists("Name"))
                    args.Layout.Bands[0].Columns["Name"].Hidden = false;
                if (args.Layout.Bands[0].Columns.Exists("ID"))
                    args.Layout.Bands[0].Columns["ID"].Hidden = true;
            }
            catch (Exception ee)
            {
                LogProperty.LogException(ee);
            }

        }



        /// <summary>
        /// No border or header settings are made, so this dropdown keeps its default appearance and
        /// column headers.
        /// </summary>
        private void FundIndexCombo_InitializeLayout(object sender, InitializeLayoutEventArgs args)
        {
            try
            {
                foreach (var column in args.Layout.Bands[0].Columns)
                {
                    column.Hidden = true;
                }
                // Each of the four columns is shown only if the source has it and gets a width of
                // 180, so a source with all four makes a row 720 wide.
                if (args.Layout.Bands[0].Columns.Exists("fIndex"))
                {
                    args.Layout.Bands[0].Columns["fIndex"].Width = 180;

                    args.Layout.Bands[0].Columns["fIndex"].Hidden = false;
                }
                if (args.Layout.Bands[0].Columns.Exists("FundTypeIndex"))
                {
                    args.Layout.Bands[0].Columns["FundTypeIndex"].Width = 180;

                    args.Layout.Bands[0].Columns["FundTypeIndex"].Hidden = false;
                }

                if (args.Layout.Bands[0].Columns.Exists("Description"))
                {
                    args.Layout.Bands[0].Columns["Description"].Hidden = false;
                    args.Layout.Bands[0].Columns["Description"].Width = 180;
                }
                if (args.Layout.Bands[0].Columns.Exists("FundSubTypeIndex"))
                {
                    args.Layout.Bands[0].Columns["FundSubTypeIndex"].Width = 180;

                    args.Layout.Bands[0].Columns["FundSubTypeIndex"].Hidden = false;
                }

            }
            catch (Exception ee)
            {
                LogProperty.LogException(ee);
            }

        }

        #endregion

        /// <summary>
        /// Runs the base scaling first, then stores the given factor in _scaleFactor, replacing any
        /// earlier one; if the base call throws, the stored factor is left unchanged.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            try
            {
                base.ScaleControl(factor, specified);
                _scaleFactor = factor;
            }
            catch (Exception ee)
            {
                LogProperty.LogException(ee);
            }

        }
    }

}
