/*
 * Property bag for one assembly entry; nothing in this class reads or checks its values.
 */
namespace ApplicationChecker.Models
{
    public class AssemblyModel
    {
        public string NameSpace { get; set; }
        public string OutDirectory { get; set; }
        public string InternalFilePath { get; set; }
        public string ResourceName { get; set; }
    }
}
