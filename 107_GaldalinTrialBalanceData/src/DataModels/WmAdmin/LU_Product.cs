/*
 * Holds a product's ID, language ID and region as plain read-write properties over private fields.
 * The two IDs default to 0 and Region defaults to null.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_Product
    {
        private short _productId;
        private short _languageId;
        private string _region;
        
        public short ProductID
        {
            get => this._productId;
            set => this._productId = value;
        }
        
        public short LanguageID
        {
            get => this._languageId;
            set => this._languageId = value;
        }
        
        public string Region
        {
            get => this._region;
            set => this._region = value;
        }
    }
}
