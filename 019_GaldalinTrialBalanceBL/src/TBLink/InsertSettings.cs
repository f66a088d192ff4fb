/*
 * Holds the settings used when inserting a trial balance link and moves them to and from an XML
 * string stored per binder through TBSettings. Load reads the stored XML, or the built-in template
 * when that XML is missing, unreadable or too short, then fills every public field by path. Save
 * starts from a fresh copy of the template, writes every field into it and stores the result. The
 * template and the path constants serve both directions, so an element added to one side must be
 * added to the other.
 */
using System;
using System.Xml;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml;

namespace Galdalin.TrialBalance.BL.TBLink
{
	public class InsertSettings
	{
		internal static readonly string _newSettingsXML;

		public string TrialBalanceName;
		public int AccountGrouping;
		public int GroupType;
		public int BalanceType;
		public string AccountNumber;
		public int FundLevel;
		public string FundIndex;
		public int Period;
		public int Rounding;
		public int DecimalPlaces;
		public int SignOption;
		public int NegativeStyle;
		public int NumericStyle;
		public int ZeroStyle;

		/// <summary>
		/// Each path starts with "//", so it matches an element of that name at any depth of the
		/// settings document.
		/// </summary>
		internal const string _nodeNameTrialBalance = "//TB";
		internal const string _nodeNameAccountGrouping = "//AccountGrouping";
		internal const string _nodeNameGroupType = "//Type";
		internal const string _nodeNameBalanceType = "//BalanceType";
		internal const string _nodeNameAccountNumber = "//AccountNum";
		internal const string _nodeNameFundLevel = "//FundLevel";
		internal const string _nodeNameFundIndex = "//FundIndex";
		internal const string _nodeNamePeriod = "//Period";
		internal const string _nodeNameRounding = "//Round";
		internal const string _nodeNameDecimalPlaces = "//DecimalPlaces";
		internal const string _nodeNameSignOptions = "//SignOptions";
		internal const string _nodeNameNegativeStyle = "//NegativeStyle";
		internal const string _nodeNameNumericStyle = "//NumericStyle";
		internal const string _nodeNameZeroStyle = "//ZeroStyle";

		/// <summary>
		/// A new instance leaves BalanceType, DecimalPlaces, Period and the grouping and fund
		/// fields at 0, whereas the template sets BalanceType to 7. Load assigns every field,
		/// replacing these values.
		/// </summary>
		public InsertSettings()
		{
			TrialBalanceName = string.Empty;
			AccountNumber = string.Empty;
			FundIndex = string.Empty;
			Rounding = 1;
			SignOption = 1;
			NegativeStyle = 1;
			NumericStyle = 1;
			ZeroStyle = 1;
		}

		static InsertSettings()
		{
			// The defaults passed in Load match these values except FundLevel, which is empty here
			// and read with a default of 0 there.
			_newSettingsXML = "<TBLINK_INSERT_SETTING>" +
				"<TB></TB>" +
				"<AccountGrouping>0</AccountGrouping>" +
				"<Type>0</Type>" +
				"<Period>0</Period> " +
				"<BalanceType>7</BalanceType>" +
				"<AccountNum></AccountNum>" +
				"<Round>1</Round>" +
				"<DecimalPlaces>0</DecimalPlaces>" +
				"<SignOptions>1</SignOptions>" +
				"<NegativeStyle>1</NegativeStyle>" +
				"<NumericStyle>1</NumericStyle>" +
				"<ZeroStyle>1</ZeroStyle>" +
				"<FundLevel></FundLevel>" +
				"<FundIndex></FundIndex>" +
				"</TBLINK_INSERT_SETTING>";
		}

		public void Load(string binderGuid)
		{
			try
			{
				XmlDocument settingsXmlDoc = new XmlDocument();
				// Any exception from fetching or parsing the stored XML falls back to the template
				// without notice. Stored XML shorter than 30 characters after trimming also falls
				// back to the template.
				try
				{
					settingsXmlDoc.LoadXml(TBSettings.GetTBLinkInsertSetting(binderGuid));
					if (settingsXmlDoc.InnerXml.Trim().Length < 30)
					{
						settingsXmlDoc.LoadXml(_newSettingsXML);
					}
				}
				catch
				{
					settingsXmlDoc.LoadXml(_newSettingsXML);
				}

				TrialBalanceName = settingsXmlDoc.GetNodeInnerTextAsStringSafely(_nodeNameTrialBalance, "");

				Rounding = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameRounding, 1);
				DecimalPlaces = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameDecimalPlaces, 0);
				SignOption = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameSignOptions, 1);
				NegativeStyle = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameNegativeStyle, 1);
				NumericStyle = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameNumericStyle, 1);
				ZeroStyle = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameZeroStyle, 1);

				AccountGrouping = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameAccountGrouping, 0);
				GroupType = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameGroupType, 0);
				Period = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNamePeriod, 0);
				BalanceType = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameBalanceType, 7);
				AccountNumber = settingsXmlDoc.GetNodeInnerTextAsStringSafely(_nodeNameAccountNumber, "");
				FundLevel = settingsXmlDoc.GetNodeInnerTextAsIntSafely(_nodeNameFundLevel, 0);
				FundIndex = settingsXmlDoc.GetNodeInnerTextAsStringSafely(_nodeNameFundIndex, "");
			}
			catch
			{
				throw;
			}
		}

		public void Save(string binderGuid)
		{
			try
			{
				try
				{
					// Rebuilding from the template each time means the stored XML is fully
					// replaced and keeps the template's element order.
					XmlDocument settingsXmlDoc = new XmlDocument();
					settingsXmlDoc.LoadXml(_newSettingsXML);

					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameTrialBalance, TrialBalanceName);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameRounding, Rounding);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameDecimalPlaces, DecimalPlaces);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameSignOptions, SignOption);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameNegativeStyle, NegativeStyle);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameNumericStyle, NumericStyle);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameZeroStyle, ZeroStyle);

					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameAccountGrouping, AccountGrouping);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameGroupType, GroupType);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNamePeriod, Period);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameBalanceType, BalanceType);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameAccountNumber, AccountNumber);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameFundLevel, FundLevel);
					settingsXmlDoc.SetNodeInnerTextSafely(_nodeNameFundIndex, FundIndex);

					TBSettings.SetTBLinkInsertSetting(binderGuid, settingsXmlDoc.InnerXml);
				}
				catch (Exception ex)
				{
					// Failures are traced and shown to the user but not rethrown, so the caller
					// cannot tell that nothing was stored.
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
			}
			catch
			{
				throw;
			}
		}
	}
}
