namespace Galdalin.TrialBalance.BL.ImportExternal.Common.Data
{
	internal enum CharacterSet
	{
		/// <summary>
		/// None is -1 so that it sits outside the zero-based range of real character sets.
		/// </summary>
		None = -1,

		AlphaNumeric = 0,
		Alpha = 1,
		Numeric = 2,
		PhoneNumber = 3,      // Format is (###) ###-###[X###|x###| ext: ###]*Alpha/Alphanumeric is valid for $
		Currency = 4,       // Numeric including sign
		SSN = 5,            // SSN or FEIN
		FEIN = 6,           // FEIN only
		Date = 7,           // Date only
		ZipCode = 8,
		FullPhoneNumber = 9,      // Format is (###) ###-###[X###|x###| ext: ###]*Alpha/Alphanumeric is NOT valid for $
		// Australian ABN
		ABN = 10,
		/// <summary>
		/// The existing comments keep explicit values, so new members should get unused numbers
		/// rather than renumbering.
		/// </summary>
		AcnTfn = 11,
		AusPhoneNumber = 12,
		Percent = 13,
	}
}
