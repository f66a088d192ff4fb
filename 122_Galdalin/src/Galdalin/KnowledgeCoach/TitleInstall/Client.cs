namespace Galdalin.KnowledgeCoach.TitleInstall
{
    /// <summary>
    /// Every property starts as "" so consumers can read them without null checks even before they
    /// are set.
    /// </summary>
    public class Client
    {
        /// <summary>Initializes a new instance of the <see cref="Client"/> class.</summary>
        public Client()
        {
            ClientGuid = string.Empty;
            Name = string.Empty;
            ClientID = string.Empty;
        }

        /// <summary>Gets or sets the client unique identifier.</summary>
        /// <value>The client unique identifier.</value>
        public string ClientGuid { get; set; }
        /// <summary>Gets or sets the name.</summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        /// <summary>Gets or sets the client identifier.</summary>
        /// <value>The client identifier.</value>
        public string ClientID { get; set; }
    }
}
