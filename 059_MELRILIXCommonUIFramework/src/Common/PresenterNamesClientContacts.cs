using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class PresenterNamesClientContacts
{public const string CLIENT_CONTACT_PRESENTER="uri://CLIENT_CONTACT_PRESENTER";
}}
