/*
 * Looks up version details of a named product for COM callers. A short product code picks one
 * version-info object from the local-machine registry accessor. A property on that object is then
 * read by name through reflection and returned as text, with an empty string for any code or name
 * it cannot resolve.
 */
using System;

using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Reflection;

using Galdalin.Engagement.Common.Exceptions;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Exceptions;

namespace Galdalin.Engagement.BL.Facade
{
  [ProgId("Galdalin.Engagement.BL.Facade.ProductVersionInfoAccessor")]
  [GuidAttribute("F14518E3-C0B4-46C8-8CFE-715381B98B2B")]
  [ComDefaultInterface(typeof(IProductVersionInfoAccessor))]
  [ComVisible(true)]
  public class ProductVersionInfoAccessor : IProductVersionInfoAccessor
  {
    [Log]
    public string Get(string product, string property)
    {
      string result = string.Empty;

      CommonLibrary.ProductVersionInfo productVersionInfo = null;
      // The code is upper-cased before matching, so "tb" selects TBVersionInfo. Any other code
      // leaves productVersionInfo null and the method returns an empty string, while a null
      // product throws here.
      switch (product.ToUpper())
      {
        case "WM":
          productVersionInfo = Common.CommonRegistryLocalMachine.WMVersionInfo;
          break;
        case "TB":
          productVersionInfo = Common.CommonRegistryLocalMachine.TBVersionInfo;
          break;
        case "TGUW":
          productVersionInfo = Common.CommonRegistryLocalMachine.TGUWVersionInfo;
          break;
        case "KC":
          productVersionInfo = Common.CommonRegistryLocalMachine.KCVersionInfo;
          break;
      }

      if (productVersionInfo != null)
      {
        // GetProperty matches public properties by exact, case-sensitive name, and an unknown name
        // yields null and an empty result.
        PropertyInfo productVersionInfoProperty = productVersionInfo.GetType().GetProperty(property);

        if (productVersionInfoProperty != null)
        {
          result = productVersionInfoProperty.GetValue(productVersionInfo, null).ToString();
        }
        else
        {
          result = string.Empty;
        }
      }
      else
      {
        result = string.Empty;
      }

      return result;
    }
  }
}
