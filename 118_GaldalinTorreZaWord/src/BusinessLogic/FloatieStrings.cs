/*
 * Pairs a display text with its mnemonic variant, both set together by the constructor.
 */
namespace Galdalin.TorreZa.Word.BusinessLogic
{
   public struct FloatieStrings
   {
      public string text;
      public string mnemonicText;

      public FloatieStrings(string strText, string strMnemonicText)
      {
         this.text = strText;
         this.mnemonicText = strMnemonicText;
      }
   }
}
