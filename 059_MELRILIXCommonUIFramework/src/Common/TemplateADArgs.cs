/*
 * Holds one template Guid, which starts as Guid.Empty until assigned.
 */
using System;

namespace MELRILIX.CommonUIFramework.Common
{
    public class TemplateADArgs
    {
        public Guid TemplateGUID = Guid.Empty;
    }
}
