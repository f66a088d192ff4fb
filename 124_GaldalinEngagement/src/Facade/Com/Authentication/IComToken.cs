namespace Galdalin.Engagement.Facade.Com.Authentication {
    /// <summary>
    /// Serialised as XML plus a type string, which CreateToken takes to rebuild it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("D2767800-8597-4B94-8207-E8FABBB74DE0")]
    public interface IComToken {
        /// <summary>
        /// Create an XML version of the token, for serialisation purposes.
        /// </summary>
        /// <returns>An XML representation of the token.</returns>
        string ToXmlString();

        /// <summary>
        /// Return a string representation of the token type.
        /// </summary>
        string GetTypeString();
    }
}
