/*
 * Pairs a client Guid with a Cancel flag that any holder can set.
 */
using System;

namespace MELRILIX.CommonUIFramework.Common
{
    public class SaveEventArgs
    {
        public Guid ClientGUID;
        public bool Cancel;
    }
}
