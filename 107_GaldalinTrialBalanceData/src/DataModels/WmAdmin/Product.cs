/*
 * Carries three values for one record as a mutable object whose properties pass values straight to
 * and from their backing fields.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class Product
    {
        private Int16 productId;
        /// <summary>
        /// Because it is a reference, SQLCollation stays null until it is set. Localized starts
        /// false and ProductID starts at zero.
        /// </summary>
        private string sqlCollation;
        private Boolean localized;

        public Int16 ProductID
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }

        public string SQLCollation
        {
            get
            {
                return sqlCollation;
            }
            set
            {
                sqlCollation = value;
            }
        }

        public Boolean Localized
        {
            get
            {
                return localized;
            }
            set
            {
                localized = value;
            }
        }
    }
}
