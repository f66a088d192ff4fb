using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
	/**
 * @category Galdalin.TrialBalance.Data
 */
	[ExportMetaData]
	public class AccountInsertDataRequest
	{
		/** Public Types and Enums **/

		/** Private/Protected Fields **/

		private AccountDataModel __Model;

		/** Private/Protected ReadOnly Fields **/

		/** Events **/

		/** ReadOnly Properties **/

		/** Public Properties **/
		public AccountDataModel Model {
			// The model is passed through as set; a request built without assigning it carries
			// null to the data layer.
			get { return __Model; }
			set { __Model = value; }
		}

		/** ReadOnly Protected Properties **/

		/** Public Member Methods **/

		/** ReadOnly Protected Methods **/

		/** Private Methods And Eventhandlers ( those are usually private but in a partial class they might not be) **/
	}
}
