using System;

namespace Galdalin.TrialBalance.BL.Models
{
    /// <summary>
    /// Class that represents a filter for a <see cref="FilterableBindingList{T}"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BindingListFilter<T>
    {
        /// <summary>
        /// Gets or sets the name of the field to filter by.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        public string FieldName { get; set; }


        /// <summary>
        /// Gets or sets the filter function used to filter the list.
        /// </summary>
        /// <value>
        /// The filter.
        /// </value>
        public Func<T, string, bool> Filter { get; set; }
    }
}
