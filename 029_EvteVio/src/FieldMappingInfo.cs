/*
 * A plain holder for three public strings, all null until callers assign them; nothing here fills
 * or checks them.
 */
using System;
using System.Runtime.InteropServices;

namespace EvteVio
{
    /// <summary>
    /// The fixed Guid keeps this class's COM identity stable.
    /// </summary>
    [Guid("9D8F5085-4906-4dff-B098-488E867D4B01")]
    public class FieldMappingInfo
    {


        public string m_strAdminTable = null;
        public string m_strAdminField = null;
        public string m_strADField = null;

        public FieldMappingInfo()
        {
 
        }
    }
}
