using System;
using System.IO;
using System.Linq;
using Galdalin.TB.Conversion.Wizard;
using Xunit;

namespace Galdalin.TB.Conversion.Wizard.Tests
{
    public class TBConversionTests
    {
        [Fact]
        public void An_old_trial_balance_gets_its_new_document_type_and_a_log_row_in_the_conversion_log()
        {
            var path = Path.Combine(Path.GetTempPath(), "Trial Balance Conversion Log_" + Guid.NewGuid().ToString("N") + ".log");
            try
            {
                var manager = new TBConvertMgr();
                var tb = new TBInfoObject { TBDocType = WorkPaperTypeEnum.CONSOLIDATED_TB_OLDMDBFORMAT };
                Assert.True(manager.IsOldTB(tb.TBDocType));
                Assert.Equal(WorkPaperTypeEnum.CONSOLIDATED_TB, manager.ConvertTBsDocTypeID(tb.TBDocType));

                Log.LogStream = new FileLogMsgStream(path);
                Assert.True(Log.LogInit());
                Assert.True(Log.LogTB("Failure", "Binder locked\r\nby JSMITH", "C1", "Client One", "cg", "B1", "Binder", "bg", "12/31/2019", "TB1", "Consolidated", "tg", 0, 1));

                var lines = File.ReadAllLines(path);
                Assert.Equal(2, lines.Length);
                Assert.All(lines, l => Assert.Equal(19, l.Split('|').Length));
                var row = lines[1].Split('|');
                Assert.Equal(new[] { "", "", "", "", "Failure", "Binder locked by JSMITH", "C1" }, row.Take(7));
                Assert.Equal(new[] { "0", "1" }, row.Skip(17));
            }
            finally
            {
                Log.LogStream = null;
                File.Delete(path);
            }
        }

        [Fact]
        public void Only_the_four_old_mdb_trial_balance_types_are_converted()
        {
            var manager = new TBConvertMgr();
            var converted = new[] { WorkPaperTypeEnum.SINGLE_COMPANY_TB, WorkPaperTypeEnum.CONSOLIDATED_TB, WorkPaperTypeEnum.FUNDED_TB, WorkPaperTypeEnum.WRITEUP_TB };
            foreach (WorkPaperTypeEnum type in Enum.GetValues(typeof(WorkPaperTypeEnum)))
            {
                var old = (int)type >= 5 && (int)type <= 8;
                Assert.Equal(old, manager.IsOldTB(type));
                Assert.Equal(old ? converted[(int)type - 5] : type, manager.ConvertTBsDocTypeID(type));
            }
        }

        [Fact]
        public void The_log_drops_entries_without_a_stream_and_a_stream_opens_once()
        {
            Log.LogStream = null;
            Assert.False(Log.WriteEntry("dropped"));

            var path = Path.Combine(Path.GetTempPath(), "tbcw-" + Guid.NewGuid().ToString("N") + ".log");
            try
            {
                var stream = new FileLogStream(path);
                Assert.False(stream.WriteLine("not open"));
                Assert.False(stream.Close());
                Assert.True(stream.Open());
                Assert.False(stream.Open());
                Assert.True(stream.WriteLine("first"));
                Assert.True(stream.Close());
                Assert.True(stream.Open());
                Assert.True(stream.WriteLine("second"));
                Assert.True(stream.Close());
                Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
