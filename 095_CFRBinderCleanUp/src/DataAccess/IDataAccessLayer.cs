/*
 * Declares the data-access contract for listing servers, CFRs, binders and documents and for
 * deleting or resetting binder records. Some members identify the server by a name string, others
 * by a Server object, which the connection and transaction members also take.
 */
using CFRBinderCleanUp.BL.Entity;
using System.Collections.Generic;

namespace CFRBinderCleanUp.DataAccess
{
    public interface IDataAccessLayer
    {
        List<BinderCfr> GetAllBinderCfrs(string server);
        void InitializeServer(Server server);
        void TryToConnect(Server server, bool startTransaction);
        void TryToConnect(Server server);
        void DeleteBinderWithBin(Server server, string bid, string lfrGuid);
        /// <summary>
        /// The optional flag defaults to false, so calling with no argument selects every server.
        /// </summary>
        List<Server> GetAllServers(bool onlineServersOnly = false);
        List<Cfr> GetAllCfRs();
        /// <summary>
        /// Because the list is passed by ref, an implementation may replace the caller's list, not
        /// only change its items.
        /// </summary>
        void GetClients(ref List<ProblemBinder> binders);
        void RollbackTran(Server server);
        void CommitTran(Server server);
        void DeleteBinderRecordOnly(string server, string bid, string lfrGuid);
        void DeleteNonHostedBinderRecords(string server, string bid);
        void ResetCfrId(Server server, string bid);
        void ResetDestCfr(Server server, string bid);
        List<ProblemBinderRecord> GetProblemBinderRecords(string server, string bid, string lfrGuid);
        List<Doc> GetDocRecords(string server, string bid, string lfrGuid);
    }
}
