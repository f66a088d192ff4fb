using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Entities;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI;
using Galdalin.TrialBalance.UI.MVP;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.PostSharp.Aspects;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
	/// <summary>
	/// TBLink Insert
	/// </summary>
	public class TBLinkInsertPresenter : GenericBasePresenter<TBLinkInsertModel, ITBLinkInsertView>
	{
		#region Method
		/// <summary>
		/// Paste Button - Paste tblinkformula into parent form textbox
		/// </summary>
		public void HandleInsert()
		{
			try
			{
				string combineResult;
				bool wordIsExcelOpenXml;
				bool excelIsExcelOpenXml;
				
				combineResult = this.CombineTbLinks();
				// A newline is appended only to a non-empty result, so an empty combination stays
				// empty.
				if (!String.IsNullOrEmpty(combineResult))
					combineResult += Environment.NewLine;
				
				wordIsExcelOpenXml = false;
				excelIsExcelOpenXml = false;
				if (this.CommandContext.HostedByExcel)
				{
					// When Excel hosts a workpaper that is not Open XML, the 850-character limit
					// applies. An Open XML workpaper uses the 7570 limit instead. When the pane is
					// not hosted by Excel, both flags stay false and no limit is checked.
					wordIsExcelOpenXml = !(this.CommandContext.WorkpaperFullPath.IsExcelOpenXml ());
					excelIsExcelOpenXml = this.CommandContext.WorkpaperFullPath.IsExcelOpenXml ();
				}
				
				if (wordIsExcelOpenXml)
				{
					// The limit is checked on the text without the trailing newline that was
					// appended above, so a combined formula of exactly 850 characters passes. The
					// message is only shown; the formula is still written to the view afterwards.
					if ((combineResult != null) && ((combineResult.Length - Environment.NewLine.Length) > 850))
					{
						if (this.CommandContext.HostedByExcel)
						{
							ErrorHandler.DisplayMessageBox(MessageId.LinkMaximum364, MsgBoxStyle.Critical);
						}
					}
				}
				else if (excelIsExcelOpenXml)
				{
					// Same rule as the branch above, but with a limit of 7570 characters. Here too
					// the formula is still written to the view after the message.
					if ((combineResult != null) && ((combineResult.Length - Environment.NewLine.Length) > 7570))
					{
						if (this.CommandContext.HostedByExcel)
						{
							ErrorHandler.DisplayMessageBox(MessageId.LinkMaximum8192, MsgBoxStyle.Critical);
						}
					}
				}
				
				this.View.TbLinkFormula = combineResult;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		
		/// <summary>
		/// Builds a link from the current selections and appends it after any links already parsed
		/// from the model's formula. All links are then joined with '+' in that order. If no
		/// formula exists yet, only the new link is returned.
		/// </summary>
		private string CombineTbLinks()
		{
			try
			{
				var tbLink = this.GenerateTbLink();
				var existFormula = this.Model.TbLinkFormula;
				var collections = new List<ITBLink>();
				
				using (var context = BL.Context.Instance)
				{
					if (!String.IsNullOrEmpty(existFormula))
					{
						collections.AddRange(TBLinkFactory.CreateTBLinks(existFormula, context.GetBinder(this.Model.BinderGuid)));
					}
					
					// intentionally use back all TbLink into collections
					collections.AddRange(TBLinkFactory.CreateTBLinks(tbLink, context.GetBinder(this.Model.BinderGuid)));
				}
				
				// The existing text is discarded and rebuilt from the parsed links, so each link's
				// Formula text replaces what the user typed.
				existFormula = string.Empty;
				
				// concat all the TbLink into string
				foreach (var o in collections)
				{
					// The first link is written without a leading '+'. Every later link is
					// prefixed with one.
					existFormula = existFormula != string.Empty ? existFormula + "+" + o.Formula : o.Formula;
				}
				
				return existFormula;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		
		/// <summary>
		///   Save event initiated by pressing the Save Button in the TBLinkInsert User Control
		///   or '+' character and pressing 'Enter key'
		/// </summary>
		public void HandleSave(object parent)
		{
			try
			{
				// The formula is trimmed in the view before saving, so the saved text and the
				// textbox match.
				this.View.TbLinkFormula = this.View.TbLinkFormula.Trim();
				TBLinkSaveRequest request = new TBLinkSaveRequest(null) {
					TbWorkpaperGuid = this.Model.TbWorkpaperGuid, Formula = this.View.TbLinkFormula, OpenView = false, BinderGuid = this.Model.BinderGuid, TrialBalanceName = this.View.TrialBalanceName, TrialBalanceIntId = this.Model.TrialBalanceIntId
				};
				
				var savedFormulas = new TBLinkSavedFormulasOrchestrator(this.CommandContext);
				savedFormulas.Run((parent as Form), request);
				
				// refresh Open button
				this.RefreshOpenButton();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		
		/// <summary>
		///   Open event initiated by pressing the Open Button TBLinkInsert User Control
		/// </summary>
		public void HandleOpen(object parent)
		{
			try
			{
				TBLinkSaveRequest request = new TBLinkSaveRequest(null) {
					TbWorkpaperGuid = this.Model.TbWorkpaperGuid, Formula = string.Empty, OpenView = true, BinderGuid = this.Model.BinderGuid, TrialBalanceName = this.View.TrialBalanceName, TrialBalanceIntId = this.Model.TrialBalanceIntId
				};
				
				var savedFormulas = new TBLinkSavedFormulasOrchestrator(this.CommandContext);
				savedFormulas.Run((parent as Form), request);
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		
		/// <summary>
		///   Clear event initiated by pressing the Clear Button TBLinkInsert User Control
		/// </summary>
		public void HandleClear()
		{
			try
			{
				this.Model.TbLinkResultValueText = this.View.TbLinkResultValueText = string.Empty;
				this.Model.TbLinkResultvalue = 0;
				this.View.TbLinkFormula = string.Empty;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		
		/// <summary>
		///   Close event initiated by pressing the Close Button in the TBLinkInsert User Control
		/// </summary>
		public void HandleClose(bool saveTbLinks)
		{
			try
			{
				var tbLocation = TBLocation.ExternalDocument;
				if (this.CommandContext.HostedByWord)
					tbLocation = TBLocation.WordDocument;
				
				// The state is cleared for the location matching the host: a Word document when
				// Word hosts the pane, otherwise an external document. This happens before any
				// settings are saved.
				TBStateMgr.GlobalInstance.ClearTBState(tbLocation);
				
				if (saveTbLinks)
				{
					this.Model.SaveTbLinkSettings();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		
		/// <summary>
		///   Paste event initiated by pressing the Paste Button in the TBLinkInsert User Control
		/// </summary>
		public void HandlePaste()
		{
			try
			{
				this.RefreshModel();
				
				// Paste is refused without a workpaper. The model has already been refreshed from
				// the view by then.
				if (this.CommandContext.WorkpaperGuid == Guid.Empty)
				{
					throw new ErrorMessageException(MessageId.NeedWorkpaperGuid, MsgBoxStyle.Critical);
				}
				
				// With no insert delegate supplied, Paste only refreshes the model.
				if (null != _delegateTBLinkInsertAction)
				{
					_delegateTBLinkInsertAction.Invoke(new TBLinkInsertRequest(this.Model, this.View.Window));
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region DelegateTbLinkInsertAction
		/// <summary>
		///   Deleagte used to Insert TBLink into the parent form when paste is clicked
		/// </summary>
		public delegate void DelegateTbLinkInsertAction(TBLinkInsertRequest request);
		#endregion
		#region AutofacControllerFactory
		private readonly DelegateTbLinkInsertAction _delegateTBLinkInsertAction;
		
		/// <summary>
		///   Autofac controller factory constructor
		///   Create a new instance of this class to inserted into an Excel/Word custom task pane
		/// </summary>
		public TBLinkInsertPresenter(ICommandContext commandContext, TBLinkInsertModel model, ITBLinkInsertView view, DelegateTbLinkInsertAction delegateTbLinkInsertAction)
			: base(commandContext, model, view)
		{
			try
			{
				this._delegateTBLinkInsertAction = delegateTbLinkInsertAction;
				
				this.View.PriorPeriodDataSource = model.GetPriorPeriods();
				this.View.LinkTypeDataSource = model.GetTypes();
				this.View.FundLevelDataSource = model.GetFundLevels();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region Handle
		#region RoundingOption
		#region HandleChange_RoundingOption
		/// <summary>
		///   Handle RoundingOption Changed event by:
		///   1. Setting the value of this Model's RoundingOption from the corresponding View property
		///   2. Process the TbLink formula and its actual result
		///   3. Refreshing the Result label in the View
		/// </summary>
		public void HandleChange_RoundingOption()
		{
			try
			{
				this.Model.Rounding = this.View.RoundingOption;
				
				// Rounding precision can be edited only while rounding is on.
				this.View.RoundingPrecisionEnable = this.View.RoundingOption;
				
				this.ProcessActualResult();
				this.RefreshView_ResultLabel();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion RoundingOption
		#region SignOption
		#region HandleChange_ActualSignOption
		/// <summary>
		///   Handle SignOption Changed event by:
		///   1. Setting the value of this Model's SignOption
		///   2. Process the TbLink formula and its actual result
		///   3. Refreshing the Result label in the View
		/// </summary>
		public void HandleChange_ActualSignOption()
		{
			try
			{
				this.Model.SignOption = SignOptions.Actual;
				this.ProcessActualResult();
				this.RefreshView_ResultLabel();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_ReverseSignOption
		/// <summary>
		///   Handle SignOption Changed event by:
		///   1. Setting the value of this Model's SignOption
		///   2. Process the TbLink formula and its actual result
		///   3. Refreshing the Result label in the View
		/// </summary>
		public void HandleChange_ReverseSignOption()
		{
			try
			{
				this.Model.SignOption = SignOptions.Reverse;
				this.ProcessActualResult();
				this.RefreshView_ResultLabel();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_AbsoluteSignOption
		/// <summary>
		///   Handle SignOption Changed event by:
		///   1. Setting the value of this Model's SignOption
		///   2. Process the TbLink formula and its actual result
		///   3. Refreshing the Result label in the View
		/// </summary>
		public void HandleChange_AbsoluteSignOption()
		{
			try
			{
				this.Model.SignOption = SignOptions.Absolute;
				this.ProcessActualResult();
				this.RefreshView_ResultLabel();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion SignOption
		#region NegativeStyle
		#region HandleChange_ParanthesisNegativStyle
		/// <summary>
		///   Handle NegativeNumber Paranthesis style Changed event by:
		///   1. Setting the value of the this Model's NegativeStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_ParanthesisNegativStyle()
		{
			try
			{
				this.Model.NegativeStyle = NegativeStyle.Paranthesis;
				
				// Negative styles only change how negative values look. The label is therefore
				// recomputed when the value is negative, or when it is positive with Reverse sign,
				// since Reverse presumably makes it display as negative. A zero value is not
				// refreshed here.
				if (this.Model.TbLinkResultvalue < 0 || (this.Model.TbLinkResultvalue > 0 && this.Model.SignOption == SignOptions.Reverse))
				{
					this.ProcessActualResult();
					this.RefreshView_ResultLabel();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_SignBeforeNegativeStyle
		/// <summary>
		///   Handle NegativeNumber Sign Before style Changed event by:
		///   1. Setting the value of the this Model's NegativeStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_SignBeforeNegativeStyle()
		{
			try
			{
				this.Model.NegativeStyle = NegativeStyle.SignBefore;
				
				if (this.Model.TbLinkResultvalue < 0 || (this.Model.TbLinkResultvalue > 0 && this.Model.SignOption == SignOptions.Reverse))
				{
					this.ProcessActualResult();
					this.RefreshView_ResultLabel();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_SignAfterNegativeStyle
		/// <summary>
		///   Handle NegativeNumber Sign After style Changed event by:
		///   1. Setting the value of the this Model's NegativeStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_SignAfterNegativeStyle()
		{
			try
			{
				this.Model.NegativeStyle = NegativeStyle.SignAfter;
				if (this.Model.TbLinkResultvalue < 0 || (this.Model.TbLinkResultvalue > 0 && this.Model.SignOption == SignOptions.Reverse))
				{
					this.ProcessActualResult();
					this.RefreshView_ResultLabel();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion NegativeStyle
		#region NumericStyle
		#region HandleChange_ThousandsNumericStyle
		/// <summary>
		///   Handle NumericStyle Thousands style Changed event by:
		///   1. Setting the value of the this Model's NumericStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_ThousandsNumericStyle()
		{
			try
			{
				this.Model.NumericStyle = NumericStyle.Thousands;
				
				this.ProcessActualResult();
				this.RefreshView_ResultLabel();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_CurrencyNumericStyle
		/// <summary>
		///   Handle NumericStyle Currency style Changed event by:
		///   1. Setting the value of the this Model's NumericStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_CurrencyNumericStyle()
		{
			try
			{
				this.Model.NumericStyle = NumericStyle.Currency;
				
				this.ProcessActualResult();
				this.RefreshView_ResultLabel();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_PercentNumericStyle
		/// <summary>
		///   Handle NumericStyle Percent style Changed event by:
		///   1. Setting the value of the this Model's NumericStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_PercentNumericStyle()
		{
			try
			{
				this.Model.NumericStyle = NumericStyle.Percent;
				
				this.ProcessActualResult();
				this.RefreshView_ResultLabel();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion NumericStyle
		#region ZeroStyle
		#region HandleChange_HyphenZeroStyle
		/// <summary>
		///   Handle ZeroStyle Hyphen style Changed event by:
		///   1. Setting the value of the this Model's ZeroStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_HyphenZeroStyle()
		{
			try
			{
				this.Model.ZeroStyle = ZeroStyle.Hyphen;
				
				// Zero styles only affect a zero result, so other values keep their current label.
				if (this.Model.TbLinkResultvalue == 0)
				{
					this.RefreshView_ResultLabel();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_CommaZeroStyle
		/// <summary>
		///   Handle ZeroStyle Comma Zero style Changed event by:
		///   1. Setting the value of the this Model's ZeroStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_CommaZeroStyle()
		{
			try
			{
				this.Model.ZeroStyle = ZeroStyle.CommaZero;
				
				if (this.Model.TbLinkResultvalue == 0)
				{
					this.RefreshView_ResultLabel();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_BlankZeroStyle
		/// <summary>
		///   Handle UsedHyphenZeroStyle Blank style Changed event by:
		///   1. Setting the value of the this Model's ZeroStyle
		///   2. Refresh the View's Result label using the this Model's Result property
		/// </summary>
		public void HandleChange_BlankZeroStyle()
		{
			try
			{
				this.Model.ZeroStyle = ZeroStyle.Blank;
				
				if (this.Model.TbLinkResultvalue == 0)
				{
					this.RefreshView_ResultLabel();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion ZeroStyle
		#region General
		#region HandleChange_TrialBalance
		/// <summary>
		///   Handle TrialBalance DropDownList Changed event by:
		///   1. Setting the value of this Model's TrialBalance
		///   2. Refreshing the View's AccountGroupings, TypeDetail, BalanceType, FundLevelTypes and FundIndexSubscript DataSources
		///   3. Refreshing the View
		/// </summary>
		public void HandleChange_TrialBalance()
		{
			try
			{
				this.Model.TbWorkpaperGuid = this.View.TrialBalanceGuid;
				this.Model.ResetDataAccessObjectAndTbIntId();
				
				this.RefreshView_AccountGroupings();
				this.RefreshView_TypeDetails();
				this.RefreshView_BalanceType();
				this.RefreshView_FundIndex();
				this.RefreshOpenButton();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_AccountGroupings
		/// <summary>
		///   Handle AccountGrouping DropDownList Changed event by:
		///   1. Setting the value of this Model's AccountGroupings
		///   2. Refreshing the AccountGroups DataSource
		/// </summary>
		public void HandleChange_AccountGroupings()
		{
			try
			{
				this.Model.AccountGroupings = this.View.AccountGroupings;
				this.RefreshView_AccountGroups();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_Type
		/// <summary>
		///   Handle Type DropDownList Changed event by:
		///   1. Setting the Model's LinkTypeIndexOfSelectedRow  to the LinkTypeIndexOfSelectedRow property of the View
		///   2. Refreshing the View
		/// </summary>
		public void HandleChange_Type()
		{
			try
			{
				this.Model.LinkType = (LinkType)this.View.LinkType;
				this.Model.LinkTypeIndexOfSelectedRow = this.View.LinkTypeIndexOfSelectedRow;
				this.RefreshView_TypeDetails();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_PriorPeriod
		/// <summary>
		///   Handle PriorPeriod DropDownList Changed event by:
		///   1. Setting the this Model's PriorPeriod to the PriorPeriod property of the View
		///   2. Refreshing the View's BalanceType DataSource
		/// </summary>
		public void HandleChange_PriorPeriod()
		{
			try
			{
				this.Model.PriorPeriod = this.View.PriorPeriod;
				this.RefreshView_BalanceType();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_FundLevel
		/// <summary>
		///   Handle FundLevel DropDownList Changed event by:
		///   1. Setting this Model's FundLevel to the FundLevel property of the View
		///   2. Refreshing the View's FundIndex DataSource
		/// </summary>
		public void HandleChange_FundLevel()
		{
			try
			{
				this.Model.FundLevel = (int)this.View.FundLevel;
				this.RefreshView_FundIndex();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_FundIndex
		/// <summary>
		///   Handle FundIndex DropDownList Changed event by:
		///   1. Setting this Model's FundIndex to the FundIndex property of the View
		/// </summary>
		public void HandleChange_FundIndex()
		{
			try
			{
				this.Model.FundIndex = this.View.FundIndex;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_TBLinkFormula
		/// <summary>
		///   Handle TbLink textbox Changed event by:
		///   1. Setting the value of this Model's TbLinkFormula and ResultValueText to the corresponding Propertys of the View.
		///   2. Clear the TbLink and its value on the View when textbox empty
		///   3. Refreshing the View RefreshClearButtonEnabledProperty, using the corresponding properties of the Model when textbox contains
		///   some value
		///   4. Processing the TbLinkFormula using the TBLinkFactory static method and
		///   5. Refershing the View Res
		/// </summary>
		public void HandleChange_TBLinkFormula()
		{
			try
			{
				this.Model.TbLinkFormula = this.View.TbLinkFormula;
				var strTbLink = this.View.TbLinkFormula;
				strTbLink = strTbLink.Trim();
				
				if (strTbLink == string.Empty)
				{
					this.View.ClearButtonEnabled = false;
					this.View.PasteButtonEnabled = false;
					this.View.SaveButtonEnabled = false;
				}
				else
				{
					this.View.ClearButtonEnabled = true;
					this.View.PasteButtonEnabled = true;
					this.View.SaveButtonEnabled = true;
					
					// The formula is only evaluated when it ends in ")" or "+", so partly typed
					// text is not parsed on every keystroke. The model formula is updated on every
					// change, whether or not it is evaluated.
					if (Strings.Right(strTbLink, 1) == ")" || Strings.Right(strTbLink, 1) == "+")
					{
						using (var context = BL.Context.Instance)
						{
							var links = TBLinkFactory.CreateTBLinks(this.Model.TbLinkFormula, context.GetBinder(this.Model.BinderGuid));
							var result = TbLinkEvaluator.Evaluate(links).ToString();
							
							// The numeric value is updated only when the evaluated text parses in
							// the current culture. Otherwise the previous numeric value is kept
							// while the text is still replaced.
							if (double.TryParse(result, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out var actualValue))
							{
								this.Model.TbLinkResultvalue = actualValue;
							}
							this.Model.TbLinkResultValueText = result;
							this.RefreshView_ResultLabel();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_RoundingPrecision
		/// <summary>
		///   Handle RoundingPrecision DropDownList Changed event by:
		///   1. Setting the value of this Model's RoundingPrecision to the RoundingPrecision property of the corresponding View
		///   2. Process the TbLink formula and its value
		///   3. Refresh the Result label
		/// </summary>
		public void HandleChange_RoundingPrecision()
		{
			try
			{
				this.Model.RoundingPrecision = this.View.RoundingPrecision.ToInt32();
				
				// Without a formula there is nothing to evaluate, so only the precision is stored.
				if (!string.IsNullOrEmpty(this.View.TbLinkFormula))
				{
					this.ProcessActualResult();
					this.RefreshView_ResultLabel();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region HandleChange_AccountIndexNumber
		/// <summary>
		///   Handle AccountIndex number DropDownList Changed event by:
		///   1. Setting the ModelSource's AccountIndex to the AccountIndex number value of the View
		///   2. Refreshing the View's TbLink Formula and Result value
		/// </summary>
		public void HandleChange_AccountIndexNumber()
		{
			try
			{
				this.Model.AccountIndex = this.View.AccountIndex;
				this.RefreshView_ResultLabel();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion General
		#endregion Handle
		#region TBLink Processing
		#region ProcessActualResult
		/// <summary>
		///   Process the actual result:
		///   1. Retrieve the actual result using TBLink static factory
		///   2. Convert the result text to its numeric value
		/// </summary>
		private void ProcessActualResult()
		{
			try
			{
				using (var context = BL.Context.Instance)
				{
					var links = TBLinkFactory.CreateTBLinks(this.View.TbLinkFormula, context.GetBinder(this.Model.BinderGuid));
					this.Model.TbLinkResultValueText = TbLinkEvaluator.Evaluate(links).ToString();
				}
				
				// An empty evaluation result leaves the previous numeric value in place.
				if (this.Model.TbLinkResultValueText != string.Empty)
				{
					this.Model.TbLinkResultvalue = this.Model.TbLinkResultValueText.ToDouble();
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion TBLink Processing
		#region Refresh
		#region General
		#region RefreshView
		/// <summary>
		///   Refreshes the View completely using the Model
		/// </summary>
		public void RefreshView()
		{
			try
			{
				this.RefreshView_TrialBalance();
				this.RefreshView_PriorPeriod();
				this.RefreshView_LinkType();
				this.RefreshView_FundLevel();
				
				this.View.AccountIndex = this.Model.AccountIndex;
				this.View.BalanceType = this.Model.BalanceType;
				
				this.View.RoundingOption = this.Model.Rounding;
				this.View.RoundingPrecision = this.Model.RoundingPrecision;
				this.View.SignOption = this.Model.SignOption;
				this.View.NegativeStyle = this.Model.NegativeStyle;
				this.View.NumericStyle = this.Model.NumericStyle;
				this.View.ZeroStyle = this.Model.ZeroStyle;
				
				this.RefreshViewWithInputFormula();
				this.RefreshInsertButton();
				
				this.View.InitializeControlsEnableState(this.CommandContext.HostedByWord);
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshModel
		/// <summary>
		///   Refreshes the Model completely using the View
		/// </summary>
		public void RefreshModel()
		{
			try
			{
				this.Model.AccountGroupings = this.View.AccountGroupings;
				this.Model.AccountIndex = this.View.AccountIndex;
				this.Model.BalanceType = this.View.BalanceType;
				this.Model.FundIndex = this.View.FundIndex;
				this.Model.FundLevel = (int)this.View.FundLevel;
				this.Model.LinkType = (LinkType)this.View.LinkType;
				this.Model.LinkTypeIndexOfSelectedRow = this.View.LinkTypeIndexOfSelectedRow;
				this.Model.PriorPeriod = this.View.PriorPeriod;
				this.Model.Rounding = this.View.RoundingOption;
				this.Model.RoundingPrecision = Convert.ToInt32(this.View.RoundingPrecision);
				this.Model.TbLinkFormula = this.View.TbLinkFormula;
				this.Model.TbLinkResultValueText = this.View.TbLinkResultValueText;
				
				var actualResult = this.View.TbLinkResultValueText;
				var negativeMultipier = 1;
				
				// Either a parenthesis or a minus sign marks the displayed value as negative. Both
				// are stripped and the number is multiplied by -1; for example, "(1,200)" gives
				// 1,200 × -1. The '$' and '%' symbols are trimmed only after this step.
				if (this.View.TbLinkResultValueText.Contains('(') || this.View.TbLinkResultValueText.Contains('-'))
				{
					actualResult = this.View.TbLinkResultValueText.Trim('(', ')', '-');
					negativeMultipier = -1;
				}
				
				this.Model.TbLinkResultvalue = (actualResult == string.Empty ? 0 : Convert.ToDouble(actualResult.Trim('$', '%'))) *
				negativeMultipier;
				
				this.Model.SignOption = this.View.SignOption;
				this.Model.NegativeStyle = this.View.NegativeStyle;
				this.Model.NumericStyle = this.View.NumericStyle;
				this.Model.ZeroStyle = this.View.ZeroStyle;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshViewWithInputFormula
		/// <summary>
		///   By-pass the complete mvp refresh cycle of Model -> View and just update the TbLinkFormula text textbox on the View.
		///   New lines are inserted for formulas being built with a remainder.
		/// </summary>
		public void RefreshViewWithInputFormula()
		{
			try
			{
				if (!string.IsNullOrEmpty(this.Model.TbLinkFormula))
				{
					this.View.TbLinkFormula = this.AppendTbLinkFormulaAfterPlusSign(this.Model.TbLinkFormula);
				}
				
				// Format is set even when no formula was loaded.
				this.Model.Format = true;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_TrialBalance
		/// <summary>
		///   Refreshes the View's TrialBalance properties using the Model
		/// </summary>
		public void RefreshView_TrialBalance()
		{
			try
			{
				this.View.TrialBalanceDataSource = this.Model.GetTrialBalances();
				this.View.TrialBalanceGuid = this.Model.TbWorkpaperGuid;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_PriorPeriod
		/// <summary>
		///   Refreshes the View's PriorPeriod using the Model
		/// </summary>
		public void RefreshView_PriorPeriod()
		{
			try
			{
				this.View.PriorPeriod = this.Model.PriorPeriod;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_LinkType
		/// <summary>
		///   Refreshes the View's Type specific properties
		/// </summary>
		public void RefreshView_LinkType()
		{
			try
			{
				this.View.LinkType = (int)this.Model.LinkType;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_TypeDetails
		
		/// <summary>
		///   Refreshes the View's FundLevel, FundIndexSubscript and AccountGroup type specific properties using the Model
		/// </summary>
		public void RefreshView_TypeDetails()
		{
			try
			{
				// With no link type chosen (Undefined) none of the type details below are needed, so the
				// method returns before touching any controls, including the Insert button refresh at the end.
				// Each case below is the view's type code (019's StaticDataHelper.TypeData) whose list it loads.
				if (this.Model.LinkType == LinkType.Undefined)
				{
					return;
				}
				
				bool isFundTrialBalance;
				using (var context = BL.Context.Instance)
				{
					var binder = context.GetBinder(this.Model.BinderGuid);
					var workpaper = binder.GetWorkpaper(this.Model.TbWorkpaperGuid);
					// A missing or trashed workpaper also leaves the view unchanged.
					if (workpaper == null || workpaper.IsTrash)
						return;
					
					isFundTrialBalance = workpaper.IsFundTrialBalance();
				}

				this.View.FundLevelEnabled = isFundTrialBalance;
				this.View.FundIndexEnabled = isFundTrialBalance;
				
				switch (this.Model.LinkType)
				{
					case LinkType.AccountClass:
						this.View.AccountGroupingsEnabled = true;
						this.RefreshView_AccountClass();
						break;
					case LinkType.RatioClass:
						this.View.AccountGroupingsEnabled = true;
						this.RefreshView_RatioClass();
						break;
					case LinkType.AccountDetail:
						if (this.Model.TbWorkpaperGuid.IsValid)
						{
							this.View.AccountGroupingsEnabled = false;
							
							// Fund controls are disabled for account detail links even on a fund
							// trial balance.
							if (isFundTrialBalance)
							{
								this.View.FundLevelEnabled = false;
								this.View.FundIndexEnabled = false;
							}
							
							this.RefreshView_AccountDetail();
							this.View.FundIndex = string.Empty;
						}
						break;
					case LinkType.AccountType:
						this.View.AccountGroupingsEnabled = true;
						this.RefreshView_AccountType();
						break;
					case LinkType.AccountGroup:
						if (this.Model.TbWorkpaperGuid.IsValid)
						{
							this.View.AccountGroupingsEnabled = true;
							this.RefreshView_AccountGroups();
						}
						break;
				}
				
				this.RefreshInsertButton();
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_FundLevel
		/// <summary>
		///   Refreshes the View's FundLevel using the Model
		/// </summary>
		public void RefreshView_FundLevel()
		{
			try
			{
				this.View.FundLevel = (FundLevelType)this.Model.FundLevel;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_FundIndex
		/// <summary>
		///   Refreshes the View's FundIndex DataSource and selected index using the Model
		/// </summary>
		public void RefreshView_FundIndex()
		{
			try
			{
				var ds = this.Model.GetFundIndexs();
				// The fund index list is enabled only when the table has rows. This overrides the
				// enable state set in RefreshView_TypeDetails.
				this.View.FundIndexEnabled = (ds.Tables[0].Rows.Count > 0);
				this.View.FundIndexDataSource = ds;
				this.View.FundIndex = this.Model.FundIndex;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_AccountGroupings
		/// <summary>
		///   Refreshes the View's DropDownList AccountGroupings DataSource and selected index using the Model
		/// </summary>
		public void RefreshView_AccountGroupings()
		{
			try
			{
				this.View.AccountGroupingsDataSource = this.Model.GetAccountGroupings();
				this.View.AccountGroupings = this.Model.AccountGroupings;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_AccountGroups
		/// <summary>
		///   Refreshes the View's DropDownList AccountGroups DataSource and selected index using the Model
		/// </summary>
		public void RefreshView_AccountGroups()
		{
			try
			{
				this.View.GroupsDataSource = this.Model.GetAccountGroups();
				this.View.AccountIndex = this.Model.AccountIndex;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_AccountType
		/// <summary>
		///   Refreshes the View's DropDownList AccountTypesdataset DataSource and selected index using the Model
		/// </summary>
		public void RefreshView_AccountType()
		{
			try
			{
				this.View.AccountTypeDataSource = this.Model.GetAccountType();
				this.View.AccountIndex = this.Model.AccountIndex;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_AccountClass
		/// <summary>
		///   Refreshes the View's DropDownList AccountClass DataSource and selected index using the Model
		/// </summary>
		public void RefreshView_AccountClass()
		{
			try
			{
				this.View.AccountClassDataSource = this.Model.GetAccountClass();
				this.View.AccountIndex = this.Model.AccountIndex;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_RatioClass
		/// <summary>
		///   Refreshes the View's DropDownList RatioClass DataSource and selected index using the Model
		/// </summary>
		public void RefreshView_RatioClass()
		{
			try
			{
				this.View.RatioClassDataSource = this.Model.GetAccountRatioClass();
				this.View.AccountIndex = this.Model.AccountIndex;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_AccountDetail
		/// <summary>
		///   Refreshes the View's DropDownList AccountDetail DataSource and selected index using the Model
		/// </summary>
		public void RefreshView_AccountDetail()
		{
			try
			{
				this.View.AccountDetailDataSource = this.Model.GetAccountDetails();
				this.View.AccountIndex = this.Model.AccountIndex;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_BalanceType
		/// <summary>
		///   Refreshes the View's DropDownList BalanceType DataSource and selected index using the Model
		/// </summary>
		public void RefreshView_BalanceType()
		{
			try
			{
				var ds = this.Model.GetBalanceTypes();
				this.View.BalanceTypeDataSource = ds;
				// Balance type 7 is selected when the data source offers it; otherwise the
				// selection falls back to 0.
				this.View.BalanceType = ds.Tables[0].Rows.OfType<DataRow>().Select(dr => Convert.ToInt32(dr["UID"])).Any(btId => btId == 7) ?
				7 : 0;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region RefreshView_ResultLabel
		/// <summary>
		///   Refreshes the View's Result label using the Model
		/// </summary>
		public void RefreshView_ResultLabel()
		{
			try
			{
				this.Model.FormatValue();
				this.View.TbLinkResultValueText = this.Model.TbLinkResultValueText;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion General
		#region GenerateTbLink
		/// <summary>
		///   Generat TbLink from this Controller's Result value and the View's property values
		/// </summary>
		private string GenerateTbLink()
		{
			try
			{
				using (var context = BL.Context.Instance)
				{
					this.GetLinkTypeAndTarget(out var linkType, out var target);
					var link = TBLinkFactory.CreateTBLink(linkType, context.GetBinder(this.Model.BinderGuid));
					link.TrialBalanceName = this.View.TrialBalanceName;
					link.GroupingListIntID = this.View.AccountGroupings.ToInt32();
					// First() throws when no column matches the selected prior period. A column
					// matches by its balance type id, or, for consolidated trial balances, by its
					// own id or its referenced id.
					link.BalanceTypePeriodMappingIntID = (int)context
						.GetBinder(this.Model.BinderGuid)
						.GetTrialBalance(this.Model.TbWorkpaperGuid)
						.Columns.First(c => c.PriorPeriod != null && c.PriorPeriod.PriorPeriodNo == this.View.PriorPeriod &&
						(c.BalanceType.BalanceTypeIntId == this.View.BalanceType || c.TrialBalance.IsConsolidated &&
						(c.Id == this.View.BalanceType || c.ReferencedId == this.View.BalanceType))).Id;
					link.FundLink = this.GetFundLink();
					link.Target = target;
					// Reading Value evaluates the link, and this overwrites the model's result
					// with the value of only the new link.
					this.Model.TbLinkResultvalue = Convert.ToDouble(link.Value);
					return link.Formula;
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		
		#endregion
		#region GetLinkTypeAndTarget
		/// <summary>
		///   Get TBLink type and target from the View's property values
		/// </summary>
		/// <param name="linkType"></param>
		/// <param name="target"></param>
		private void GetLinkTypeAndTarget(out TBLinkType linkType, out string target)
		{
			try
			{
				switch (this.View.LinkType)
				{
					// Each view link type code here maps to a TBLinkType. Any unlisted code gives
					// Invalid with an empty target. -12 (account detail) links the one account: Account.
					case -7:
						linkType = TBLinkType.AccountType;
						target = this.View.AccountDescription;
						break;
					case -10:
						linkType = TBLinkType.AccountClass;
						target = this.View.AccountDescription;
						break;
					case -11:
						linkType = TBLinkType.RatioClass;
						target = this.View.AccountDescription;
						break;
					case -12:
						linkType = TBLinkType.Account;
						target = this.View.AccountDescription;
						break;
					case -8:
						this.GetGroupLinkTypeAndTarget(out linkType, out target);
						break;
					default:
						linkType = TBLinkType.Invalid;
						target = string.Empty;
						break;
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region GetGroupLinkTypeAndTarget
		/// <summary>
		///   Get group TBLink type and target
		/// </summary>
		/// <param name="linkType"></param>
		/// <param name="target"></param>
		private void GetGroupLinkTypeAndTarget(out TBLinkType linkType, out string target)
		{
			try
			{
				var grpDataSet = this.Model.SelectAllGroupingByUid();
				// This assumes the grouping query returns at least one row; an empty table throws
				// here.
				var row = grpDataSet.Tables[0].Rows[0];
				var rootLevel = Convert.ToInt32(row["GrpLevel"]);
				
				// A level-1 grouping links to a group by its root id. Deeper levels link to a
				// subgroup, with both root ids joined by '|', for example "4|12".
				if (rootLevel == 1)
				{
					linkType = TBLinkType.Group;
					target = row["RootID1"].ToString();
				}
				else
				{
					linkType = TBLinkType.Subgroup;
					target = $"{row["RootID1"]}|{row["RootID2"]}";
				}
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region GetFundLink
		/// <summary>
		///   Get fund link dependant on the selected fund level and fund index
		/// </summary>
		/// <returns>An object implementing IFundLink</returns>
		private IFundLink GetFundLink()
		{
			try
			{
				switch (this.View.FundLevel)
				{
					case FundLevelType.FundType:
						return FundLinkFactory.CreateFundLink(FundLinkType.FT, this.View.FundIndex);
					case FundLevelType.FundSubType:
						return FundLinkFactory.CreateFundLink(FundLinkType.FS, this.View.FundIndex);
					case FundLevelType.Fund:
						return FundLinkFactory.CreateFundLink(FundLinkType.FD, this.View.FundIndex);
				}
				
				// Fund levels other than the three listed produce no fund link.
				return null;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#endregion Refresh
		#region Open Button
		public void RefreshOpenButton()
		{
			try
			{
				var ds = this.Model.GetTrialBalanceLinkFormula();
				this.View.OpenButtonEnabled = (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0);
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region Insert Button
		/// <summary>
		///   Update the state of the Insert button:
		///   - enabled when an Account Number is selected 
		/// </summary>
		public void RefreshInsertButton()
		{
			try
			{
				this.View.InsertButtonEnabled = ! string.IsNullOrEmpty(this.View.AccountIndex) ;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
		#region AppendTbLinkFormulaAfterPlusSign
		/// <summary>
		///   Returns the TbLinkFormula text with a newline inserted after each '+', '*' and '/' character
		/// </summary>
		/// <param name="tbLinkText"></param>
		/// <returns>TbLink formula</returns>
		private string AppendTbLinkFormulaAfterPlusSign(string tbLinkText)
		{
			try
			{
				// Strings.Mid is 1-based, so i runs from 1 to Length inclusive rather than from 0.
				for (var i = 1; i <= tbLinkText.Length; i++)
				{
					switch (Strings.Mid(tbLinkText, i, 1))
					{
						case "+":
						case "*":
						case "/":
							// Inserting a newline lengthens the string, and the loop bound is
							// re-read each pass, so the scan continues over the shifted text. The
							// newline's characters are never '+', '*' or '/', so they are skipped
							// without being split again. Example: "A+B" becomes "A+" + NewLine +
							// "B".
							tbLinkText = Strings.Mid(tbLinkText, 1, i) + Environment.NewLine + Strings.Mid(tbLinkText, i + 1, tbLinkText.Length);
							break;
					}
				}
				return tbLinkText;
			}
			catch (Exception ex)
			{
				ex.Log();
				throw;
			}
		}
		#endregion
	}
}
