// Stands in for Melrilix.Galdalin.ResourceLibrary.CommonMessages, a strongly typed resource class of the product's resource
// library (not in the tree; its resources are missing, so each lookup fails as for an absent resource set):
// the members the common WPF controls (068) call.
using System.Globalization;
using System.Resources;

namespace Melrilix.Galdalin.ResourceLibrary
{
    public partial class CommonMessages
    {
        private static ResourceManager resourceMan;

        internal CommonMessages()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // This base name is looked up in the stub's own assembly, which embeds no such
                    // resources, so every GetString throws MissingManifestResourceException, where
                    // the product's library returns the localized text.
                    resourceMan = new ResourceManager("Melrilix.Galdalin.ResourceLibrary.CommonMessages", typeof(CommonMessages).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string ColumnSelection
        {
            get { return ResourceManager.GetString("ColumnSelection", Culture); }
        }

        public static string GaldalinCommon076
        {
            get { return ResourceManager.GetString("GaldalinCommon076", Culture); }
        }

        public static string GaldalinCommon080_Action
        {
            get { return ResourceManager.GetString("GaldalinCommon080_Action", Culture); }
        }

        public static string GaldalinCommon080_Main
        {
            get { return ResourceManager.GetString("GaldalinCommon080_Main", Culture); }
        }

        public static string GaldalinCommon100
        {
            get { return ResourceManager.GetString("GaldalinCommon100", Culture); }
        }

        public static string GaldalinCommonControl101
        {
            get { return ResourceManager.GetString("GaldalinCommonControl101", Culture); }
        }

        public static string GaldalinCommonControl102
        {
            get { return ResourceManager.GetString("GaldalinCommonControl102", Culture); }
        }

        public static string GaldalinCustom169
        {
            get { return ResourceManager.GetString("GaldalinCustom169", Culture); }
        }

        public static string GaldalinCustom171
        {
            get { return ResourceManager.GetString("GaldalinCustom171", Culture); }
        }

        public static string GaldalinCustom173
        {
            get { return ResourceManager.GetString("GaldalinCustom173", Culture); }
        }

        public static string GaldalinCustom173_1
        {
            get { return ResourceManager.GetString("GaldalinCustom173_1", Culture); }
        }

        public static string GaldalinCustom175
        {
            get { return ResourceManager.GetString("GaldalinCustom175", Culture); }
        }

        public static string GaldalinCustom176
        {
            get { return ResourceManager.GetString("GaldalinCustom176", Culture); }
        }

        public static string GaldalinCustom177
        {
            get { return ResourceManager.GetString("GaldalinCustom177", Culture); }
        }

        public static string GaldalinCustom178
        {
            get { return ResourceManager.GetString("GaldalinCustom178", Culture); }
        }

        public static string GaldalinCustom179
        {
            get { return ResourceManager.GetString("GaldalinCustom179", Culture); }
        }

        public static string GaldalinCustom182
        {
            get { return ResourceManager.GetString("GaldalinCustom182", Culture); }
        }

        public static string GaldalinCustom198
        {
            get { return ResourceManager.GetString("GaldalinCustom198", Culture); }
        }

        public static string GaldalinCustom199
        {
            get { return ResourceManager.GetString("GaldalinCustom199", Culture); }
        }

        public static string GaldalinCustom200
        {
            get { return ResourceManager.GetString("GaldalinCustom200", Culture); }
        }

        public static string GaldalinCustom229
        {
            get { return ResourceManager.GetString("GaldalinCustom229", Culture); }
        }

        public static string GaldalinCustom230
        {
            get { return ResourceManager.GetString("GaldalinCustom230", Culture); }
        }

        public static string GaldalinCustom231
        {
            get { return ResourceManager.GetString("GaldalinCustom231", Culture); }
        }

        public static string GaldalinCustom232
        {
            get { return ResourceManager.GetString("GaldalinCustom232", Culture); }
        }

        public static string GaldalinCustom233
        {
            get { return ResourceManager.GetString("GaldalinCustom233", Culture); }
        }

        public static string GaldalinCustom234
        {
            get { return ResourceManager.GetString("GaldalinCustom234", Culture); }
        }

        public static string GaldalinCustom235
        {
            get { return ResourceManager.GetString("GaldalinCustom235", Culture); }
        }

        public static string GaldalinCustom236
        {
            get { return ResourceManager.GetString("GaldalinCustom236", Culture); }
        }

        public static string GaldalinCustom237
        {
            get { return ResourceManager.GetString("GaldalinCustom237", Culture); }
        }

        public static string GaldalinCustom238
        {
            get { return ResourceManager.GetString("GaldalinCustom238", Culture); }
        }

        public static string GaldalinCustom240
        {
            get { return ResourceManager.GetString("GaldalinCustom240", Culture); }
        }

        public static string GaldalinCustom241
        {
            get { return ResourceManager.GetString("GaldalinCustom241", Culture); }
        }

        public static string GaldalinCustom242
        {
            get { return ResourceManager.GetString("GaldalinCustom242", Culture); }
        }

        public static string GaldalinCustom243
        {
            get { return ResourceManager.GetString("GaldalinCustom243", Culture); }
        }

        public static string GaldalinCustom244
        {
            get { return ResourceManager.GetString("GaldalinCustom244", Culture); }
        }

        public static string GaldalinCustom245
        {
            get { return ResourceManager.GetString("GaldalinCustom245", Culture); }
        }

        public static string GaldalinCustom246
        {
            get { return ResourceManager.GetString("GaldalinCustom246", Culture); }
        }

        public static string GaldalinCustom247
        {
            get { return ResourceManager.GetString("GaldalinCustom247", Culture); }
        }

        public static string GaldalinCustom248
        {
            get { return ResourceManager.GetString("GaldalinCustom248", Culture); }
        }

        public static string GaldalinCustom249
        {
            get { return ResourceManager.GetString("GaldalinCustom249", Culture); }
        }

        public static string GaldalinCustom250
        {
            get { return ResourceManager.GetString("GaldalinCustom250", Culture); }
        }

        public static string GaldalinCustom251
        {
            get { return ResourceManager.GetString("GaldalinCustom251", Culture); }
        }

        public static string GaldalinCustom252
        {
            get { return ResourceManager.GetString("GaldalinCustom252", Culture); }
        }

        public static string GaldalinCustom253
        {
            get { return ResourceManager.GetString("GaldalinCustom253", Culture); }
        }

        public static string GaldalinCustom254
        {
            get { return ResourceManager.GetString("GaldalinCustom254", Culture); }
        }

        public static string GaldalinCustom255
        {
            get { return ResourceManager.GetString("GaldalinCustom255", Culture); }
        }

        public static string GaldalinCustom256
        {
            get { return ResourceManager.GetString("GaldalinCustom256", Culture); }
        }

        public static string GaldalinCustom257
        {
            get { return ResourceManager.GetString("GaldalinCustom257", Culture); }
        }

        public static string GaldalinCustom258
        {
            get { return ResourceManager.GetString("GaldalinCustom258", Culture); }
        }

        public static string GaldalinCustom259
        {
            get { return ResourceManager.GetString("GaldalinCustom259", Culture); }
        }

        public static string GaldalinCustom260
        {
            get { return ResourceManager.GetString("GaldalinCustom260", Culture); }
        }

        public static string GaldalinCustom263
        {
            get { return ResourceManager.GetString("GaldalinCustom263", Culture); }
        }

        public static string GaldalinCustom265
        {
            get { return ResourceManager.GetString("GaldalinCustom265", Culture); }
        }

        public static string GaldalinCustom266
        {
            get { return ResourceManager.GetString("GaldalinCustom266", Culture); }
        }

        public static string GaldalinCustom267
        {
            get { return ResourceManager.GetString("GaldalinCustom267", Culture); }
        }

        public static string GaldalinCustom269
        {
            get { return ResourceManager.GetString("GaldalinCustom269", Culture); }
        }

        public static string GaldalinCustom270
        {
            get { return ResourceManager.GetString("GaldalinCustom270", Culture); }
        }

        public static string GaldalinCustom271
        {
            get { return ResourceManager.GetString("GaldalinCustom271", Culture); }
        }

        public static string GaldalinCustom272
        {
            get { return ResourceManager.GetString("GaldalinCustom272", Culture); }
        }

        public static string GaldalinCustom273
        {
            get { return ResourceManager.GetString("GaldalinCustom273", Culture); }
        }

        public static string GaldalinCustom274
        {
            get { return ResourceManager.GetString("GaldalinCustom274", Culture); }
        }

        public static string GaldalinCustom275
        {
            get { return ResourceManager.GetString("GaldalinCustom275", Culture); }
        }

        public static string GaldalinCustom276
        {
            get { return ResourceManager.GetString("GaldalinCustom276", Culture); }
        }

        public static string GaldalinCustom277
        {
            get { return ResourceManager.GetString("GaldalinCustom277", Culture); }
        }

        public static string GaldalinCustom283
        {
            get { return ResourceManager.GetString("GaldalinCustom283", Culture); }
        }

        public static string GaldalinCustom284
        {
            get { return ResourceManager.GetString("GaldalinCustom284", Culture); }
        }

        public static string GaldalinCustom287
        {
            get { return ResourceManager.GetString("GaldalinCustom287", Culture); }
        }

        public static string GaldalinCustom315
        {
            get { return ResourceManager.GetString("GaldalinCustom315", Culture); }
        }

        public static string GaldalinCustom318
        {
            get { return ResourceManager.GetString("GaldalinCustom318", Culture); }
        }

        public static string GaldalinCustom320
        {
            get { return ResourceManager.GetString("GaldalinCustom320", Culture); }
        }

        public static string GaldalinCustom321
        {
            get { return ResourceManager.GetString("GaldalinCustom321", Culture); }
        }

        public static string GaldalinCustom325
        {
            get { return ResourceManager.GetString("GaldalinCustom325", Culture); }
        }

        public static string GaldalinCustom330
        {
            get { return ResourceManager.GetString("GaldalinCustom330", Culture); }
        }

        public static string GaldalinCustom331
        {
            get { return ResourceManager.GetString("GaldalinCustom331", Culture); }
        }

        public static string GaldalinCustom332
        {
            get { return ResourceManager.GetString("GaldalinCustom332", Culture); }
        }

        public static string GaldalinCustom334
        {
            get { return ResourceManager.GetString("GaldalinCustom334", Culture); }
        }

        public static string ItalicStyle
        {
            get { return ResourceManager.GetString("ItalicStyle", Culture); }
        }

        public static string MsgTryAgain
        {
            get { return ResourceManager.GetString("MsgTryAgain", Culture); }
        }

        public static string NewItem
        {
            get { return ResourceManager.GetString("NewItem", Culture); }
        }

        public static string NormalStyle
        {
            get { return ResourceManager.GetString("NormalStyle", Culture); }
        }

        public static string Null_Value_For_Date_Picker_format
        {
            get { return ResourceManager.GetString("Null_Value_For_Date_Picker_format", Culture); }
        }

        public static string SelectAnItem
        {
            get { return ResourceManager.GetString("SelectAnItem", Culture); }
        }
    }
}
