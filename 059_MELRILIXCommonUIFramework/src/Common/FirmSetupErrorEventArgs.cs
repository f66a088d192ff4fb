using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class FirmSetupErrorEventArgs {public
bool IsErrorInPluginTab;}}
