/*
 * Holds an account number and description paired with a tax line element from the XML import.
 */
using Galdalin.TrialBalance.Import.GaldalinTbXml;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
	public class PseudoAccount
	{
		public string AccountNumber { get; set; }

		public string AccountDescription { get; set; }

		public TaxLineElement TaxLine { get; set; }
	}
}
