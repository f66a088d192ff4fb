/*
 * Pairs a 16-bit vendor type number with a name; the properties pass values through unchanged, and
 * Name stays null until set.
 */
using PostSharp.Patterns.Diagnostics;
using System.Data.Linq.Mapping;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    [Log(AttributeExclude = true)]
    public class VendorTypeDataModel
    {
        private short _VendorTypeIntId;
        private string _Name;

        public short VendorTypeIntId { get => _VendorTypeIntId; set => _VendorTypeIntId = value; }
        public string Name { get => _Name; set => _Name = value; }
    }
}
