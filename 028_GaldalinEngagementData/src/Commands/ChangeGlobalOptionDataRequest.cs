/*
 * Carries the values for changing one existing option in the GlobalOption table. The values are
 * the target OptionId, a new OptionValue, Enabled and DbFlag held as integers, an XmlText payload
 * and a LastChangedDate. Every property reads and writes its own field directly, with no
 * validation or conversion, so a consumer sees exactly what the caller assigned. The constructor
 * initialises nothing. Until set, the strings are null, the integers are 0 and LastChangedDate is
 * DateTime.MinValue. A caller therefore has to set OptionId and the values it wants changed,
 * because nothing here tells an unset field apart from a deliberate 0, null or MinValue.
 */
using System;

namespace Galdalin.Engagement.Data.Commands
{
    /// <summary>
    /// Request object to change an existing Option (in the GlobalOption table.)
    /// </summary>
    public class ChangeGlobalOptionDataRequest
    {
        /// <summary>
        /// Stored as plain text; nothing here checks that it parses as XML, and it remains null
        /// unless assigned.
        /// </summary>
        private string _xmlText;
        /// <summary>
        /// Defaults to 0, and nothing here rejects an id that was never set.
        /// </summary>
        private int _optionId;
        /// <summary>
        /// Typed int rather than bool, so values other than 0 and 1 pass through unchanged.
        /// </summary>
        private int _enabled;
        /// <summary>
        /// default(DateTime), that is DateTime.MinValue, until a caller sets it; no time zone kind
        /// is enforced.
        /// </summary>
        private DateTime _lastChangedDate;
        /// <summary>
        /// An int with no range check, starting at 0.
        /// </summary>
        private int _dbFlag;
        /// <summary>
        /// Null and an empty string stay distinct; neither is normalised here.
        /// </summary>
        private string _optionValue;

        /// <summary>
        /// Gets or sets the XML text.
        /// </summary>
        public string XmlText
        {
            get
            {
                try
                {
                    return _xmlText;
                }
                catch
                {
                    throw;
                }
            }

            set
            {
                try
                {
                    _xmlText = value;
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets or sets the option identifier.
        /// </summary>
        public int OptionId
        {
            get
            {
                try
                {
                    return _optionId;
                }
                catch
                {
                    throw;
                }
            }

            set
            {
                try
                {
                    _optionId = value;
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        public int Enabled
        {
            get
            {
                try
                {
                    return _enabled;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _enabled = value;
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets or sets the last changed date.
        /// </summary>
        public DateTime LastChangedDate
        {
            get
            {
                try
                {
                    return _lastChangedDate;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _lastChangedDate = value;
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets or sets the database flag.
        /// </summary>
        public int DbFlag
        {
            get
            {
                try
                {
                    return _dbFlag;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _dbFlag = value;
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets or sets the option value.
        /// </summary>
        public string OptionValue
        {
            get
            {
                try
                {
                    return _optionValue;
                }
                catch
                {
                    throw;
                }
            }

            set
            {
                try
                {
                    _optionValue = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeGlobalOptionDataRequest" /> class.
        /// </summary>
        public ChangeGlobalOptionDataRequest()
        {
            // No field is given a starting value, so every property keeps its type default until
            // assigned.
            try
            {
            }
            catch
            {
                throw;
            }
        }
    }
}
