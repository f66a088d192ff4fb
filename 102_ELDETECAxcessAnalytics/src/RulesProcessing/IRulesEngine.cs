using System;
using System.Collections.Generic;

namespace ELDETEC.Axcess.Analytics.RulesProcessing
{
	/// <summary>
	/// Signature for providing evaluation rules
	/// </summary>
	internal interface IRulesEngine
	{
		/// <summary>
		/// Gets the file version currently being used to initialize the rules engine
		/// </summary>
		/// <value>
		/// The file version.
		/// </value>
		UInt32 FileVersion { get; }

		/// <summary>
		/// Evaluates the event, checking optionally for options
		/// </summary>
		/// <param name="actionOrOwner">The action or owner element.</param>
		/// <param name="options">The (optional) options.</param>
		/// <param name="suppressPublish">if set to <c>true</c> [suppress publish].</param>
		/// <param name="aliasName">The alias action.</param>
		void Evaluate(String actionOrOwner, Dictionary<String, String> options, out Boolean suppressPublish, out String aliasName);
	}
}
