 
namespace MELRILIX.CommonUIFramework.Controls { 
    /// <summary> 
    /// Formats a string for printing and displaying in a print preview. 
    /// </summary> 
    internal class FormattedString 
    { 
        /// <summary> 
        /// Gets or sets the string value. The string value can or cannot contain formatting for 
        /// formatting for bold, italics and underline. 
        /// </summary> 
        /// <example>You name is @@Bold@@b@@Bold@@</example> 
        /// <value>The string value.</value> 
        public string StringValue { get; set; } 
 
        /// <summary> 
        /// Gets or sets a value indicating whether the string should be formatted in bold. 
        /// </summary> 
        /// <value><c>true</c> if bold; otherwise, <c>false</c>.</value> 
        public bool Bold { get; set; } 
 
        /// <summary> 
        /// Gets or sets a value indicating whether the string should be formatted in italics. 
        /// </summary> 
        /// <value><c>true</c> if italics; otherwise, <c>false</c>.</value> 
        public bool Italic { get; set; } 
 
        /// <summary> 
        /// Gets or sets a value indicating whether the string should be formatted with a underline. 
        /// </summary> 
        /// <value><c>true</c> if underline; otherwise, <c>false</c>.</value> 
        public bool UnderLine { get; set; } 
    } 
} 
