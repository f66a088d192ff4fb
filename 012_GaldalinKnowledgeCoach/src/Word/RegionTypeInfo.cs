/*
 * Pairs an identifier with an ActionType and has no behaviour of its own; both properties are
 * freely settable.
 */
using System;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word
{
    /// =====================================================
    /// Galdalin.KnowledgeCoach.Word.RegionTypeInfo.cs
    /// =====================================================
    public class RegionTypeInfo
    {
        public string ID { get; set; }

        public ActionType Type { get; set; }
    }
}
