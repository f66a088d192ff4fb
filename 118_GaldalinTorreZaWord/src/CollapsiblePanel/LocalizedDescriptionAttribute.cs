/*
 * Supplies a property or event description from embedded resources. The text given to the
 * constructor serves as the resource key, which is looked up in the table named by Table within
 * the executing assembly, and the raw text is returned when the lookup throws.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace CollapsiblePanel
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event, Inherited = true)]
    public sealed class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private string resourceTable;

        public LocalizedDescriptionAttribute(string description) : base(description)
        {
            this.resourceTable = string.Empty;
        }

        public LocalizedDescriptionAttribute(string description, string table) 
            : this(description)
        {
            this.resourceTable = table;
        }

        public string Table
        {
            get { return this.resourceTable; }
            set { this.resourceTable = value; }
        }

        public override string Description
        {
            get
            {
                // A new ResourceManager is built on every read, so a change to Table takes effect
                // at the next read.
                ResourceManager resManager = 
                    new ResourceManager(this.resourceTable, Assembly.GetExecutingAssembly());

                try
                {
                    // GetString returns null, not the key, when the table exists but has no entry
                    // for this key.
                    return resManager.GetString(this.DescriptionValue);
                }
                catch (InvalidOperationException)
                {
                    return this.DescriptionValue;
                }
                catch (MissingManifestResourceException)
                {
                    return this.DescriptionValue;
                }
            }
        }
    }
}
