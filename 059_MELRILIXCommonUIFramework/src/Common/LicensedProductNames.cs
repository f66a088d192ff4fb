using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class LicensedProductNames {public
const string TAX="TAX";public const string FAM="FAM";public const string ADVANCEDCLIENT="ADVANCEDCLIENT";
}}
