/*
 * Plain data holder that pairs a control ID and index with two lock flags; it has no behaviour of
 * its own.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace Galdalin.KnowledgeCoach.Word {
    public class ControlLockState {
        public string ControlId { get; set; }
        public int Index { get; set; }
        public bool IsContentLocked { get; set; }
        public bool IsControlLocked { get; set; }
    }
}
