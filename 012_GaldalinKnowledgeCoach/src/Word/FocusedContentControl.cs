/*
 * Static properties, so one set of values is shared by every caller in the AppDomain.
 */
using System;

namespace Galdalin.KnowledgeCoach.Word {
    public static class FocusedContentControl {
        public static String ID { get; set; }
        public static String Text { get; set; }
        public static String LastExitedRowBookmarkID { get; set; }

    }
}
