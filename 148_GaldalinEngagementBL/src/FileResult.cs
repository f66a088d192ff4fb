namespace Galdalin.Engagement.BL
{
    /// <summary>
    /// Represents a result of an component action.
    /// </summary>
    /// <typeparam name="T">Represents the expected result type.</typeparam>
    public class FileResult<T>
    {
        /// <summary>
        /// The three fields are set only through the property setters or CreateFailed, and nothing
        /// ties Error to ErrorMessage being set.
        /// </summary>
        private T result;
        private bool error;
        private string errorMessage;

        /// <summary>
        /// Initializes a new instance of the FileResult class.
        /// </summary>
        public FileResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FileResult class with supplied value.
        /// </summary>
        /// <param name="value">The value to be set to the Value property.</param>
        public FileResult(T value)
        {
            // This constructor leaves Error false, so a result built from a value counts as a
            // success.
            this.Value = value;
        }

        /// <summary>
        /// Returns the action's result.
        /// </summary>
        public T Value
        {
            get
            {
                return this.result;
            }

            set
            {
                this.result = value;
            }
        }

        /// <summary>
        /// Specifies if the action is faulted.
        /// </summary>
        public bool Error
        {
            get
            {
                return this.error;
            }

            set
            {
                this.error = value;
            }
        }

        /// <summary>
        /// Represents an error description if action is faulted.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                this.errorMessage = value;
            }
        }

        /// <summary>
        /// Creates a new instance of the FileResult faulted result context.
        /// </summary>
        /// <param name="errorMessage">Represents a description of the faulted action.</param>
        /// <returns>Returns a new instance of FileResult pointing to faulted result.</returns>
        public static FileResult<T> CreateFailed(string errorMessage)
        {
            // Only Error and ErrorMessage are set here, so Value keeps the default of T; callers
            // should check Error before reading Value.
            return new FileResult<T> { Error = true, ErrorMessage = errorMessage };
        }
    }
}
