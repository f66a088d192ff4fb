using Galdalin.KnowledgeCoach.DataObjects;
using Xunit;

namespace Galdalin.KnowledgeCoach.DataObjects.Tests
{
    public class RollforwardSummaryTests
    {
        // Job: a roll-forward summary read back from its XML is written out again. Loaded entries
        // have no object, and they are kept and counted under their saved status.
        [Fact]
        public void Serialize_AfterDeserialize_KeepsTheLoadedEntriesAndCounts()
        {
            RollforwardSummary summary = new RollforwardSummary();
            summary.Deserialize("<rfsummary icnt='1' dcnt='0' ucnt='1' hiddencustomization='0'>" +
                "<cinfo tableid='t1' rowid='r1' status='Insert' /><cinfo tableid='t1' rowid='r2' status='Update' />" +
                "<elementvisiblility /></rfsummary>");

            RollforwardSummary reloaded = new RollforwardSummary();
            reloaded.Deserialize(summary.Serialize());

            Assert.Equal(2, reloaded.Count);
            Assert.Equal("r2", reloaded[1].RowID);
            Assert.Equal(1, reloaded.InsertCount);
            Assert.Equal(1, reloaded.UpdateCount);
        }
    }
}
