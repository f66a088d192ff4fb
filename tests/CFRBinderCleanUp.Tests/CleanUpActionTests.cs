using System;
using System.Collections.Generic;
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.DataAccess;
using Xunit;

namespace CFRBinderCleanUp.Tests
{
    public class CleanUpActionTests
    {
        // Records the deletes; nothing else is reached on this path.
        private class RecordingDataAccess : IDataAccessLayer
        {
            public readonly List<string> Deleted = new List<string>();
            public void DeleteNonHostedBinderRecords(string server, string bid) => Deleted.Add(server + "/" + bid);

            public List<BinderCfr> GetAllBinderCfrs(string server) => throw new NotSupportedException();
            public void InitializeServer(Server server) => throw new NotSupportedException();
            public void TryToConnect(Server server, bool startTransaction) => throw new NotSupportedException();
            public void TryToConnect(Server server) => throw new NotSupportedException();
            public void DeleteBinderWithBin(Server server, string bid, string lfrGuid) => throw new NotSupportedException();
            public List<Server> GetAllServers(bool onlineServersOnly = false) => throw new NotSupportedException();
            public List<Cfr> GetAllCfRs() => throw new NotSupportedException();
            public void GetClients(ref List<ProblemBinder> binders) => throw new NotSupportedException();
            public void RollbackTran(Server server) => throw new NotSupportedException();
            public void CommitTran(Server server) => throw new NotSupportedException();
            public void DeleteBinderRecordOnly(string server, string bid, string lfrGuid) => throw new NotSupportedException();
            public void ResetCfrId(Server server, string bid) => throw new NotSupportedException();
            public void ResetDestCfr(Server server, string bid) => throw new NotSupportedException();
            public List<ProblemBinderRecord> GetProblemBinderRecords(string server, string bid, string lfrGuid) => throw new NotSupportedException();
            public List<Doc> GetDocRecords(string server, string bid, string lfrGuid) => throw new NotSupportedException();
        }

        [Fact]
        public void Duplicated_records_are_deleted_on_the_online_servers_after_an_offline_one()
        {
            var data = new RecordingDataAccess();
            var binder = new ProblemBinder { Bid = "B1" };
            binder.ServersHostingMultipleRecords.Add(new Server("S1", "OFFICE1", false, false, true, false));
            binder.ServersHostingMultipleRecords.Add(new Server("S2", "OFFICE2", false, false, false, false));

            new CleanUpAction(data).DeleteDuplicatedBinderRecordsOnSameServer(binder);

            Assert.Equal(new[] { "OFFICE2/B1" }, data.Deleted);
        }
    }
}
