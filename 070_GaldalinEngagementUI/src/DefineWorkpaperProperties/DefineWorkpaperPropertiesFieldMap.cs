/*
 * Translates workpaper property field names between the UI side and the BL side using a fixed list
 * of six name pairs built in the constructor. Lookups can run in either direction and return the
 * partner name, or null when no pair matches. Every pair uses the same string on both sides, so
 * any known name translates to itself.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class DefineWorkpaperPropertiesFieldMap
    {
        private readonly List<FieldMap> _fieldMap;

        public DefineWorkpaperPropertiesFieldMap()
        {
            _fieldMap = new List<FieldMap>
            {
                new FieldMap
                {
                    UI = "Index",
                    BL = "Index"
                },
                new FieldMap
                {
                    UI = "Name",
                    BL = "Name"
                },
                new FieldMap
                {
                    UI = "TabLocation",
                    BL = "TabLocation"
                },
                new FieldMap
                {
                    UI = "RollForward",
                    BL = "RollForward"
                },
                new FieldMap
                {
                    UI = "ReplaceFileWith",
                    BL = "ReplaceFileWith"
                },
                new FieldMap
                {
                    UI = "Overwrite",
                    BL = "Overwrite"
                }
            };
        }

        /// <summary>
        /// Searches the pairs in order by UI name. For example, "Overwrite" gives "Overwrite", and
        /// "Tab" gives null.
        /// </summary>
        public string TranslateUIField(string fieldName)
        {
            FieldMap fieldMap = _fieldMap.FirstOrDefault(m => m.UI == fieldName);
            return fieldMap?.BL;
        }

        /// <summary>
        /// Mirrors TranslateUIField by matching on the BL name and returning the UI name.
        /// FirstOrDefault means only the earliest matching pair counts.
        /// </summary>
        public string TranslateBLField(string fieldName)
        {
            FieldMap fieldMap = _fieldMap.FirstOrDefault(m => m.BL == fieldName);
            return fieldMap?.UI;
        }

        private class FieldMap
        {
            public string UI { get; set; }

            public string BL { get; set; }
        }
    }
}
