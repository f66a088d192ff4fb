/*
 * Table-view write operations. Add and AddWithId share one add request type, while Update and
 * Delete each take their own.
 */
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.DataCommands.TbBin
{
    public interface ITbviewDataCommands
    {
        void Add(TbviewAddDataRequest request);

        void AddWithId(TbviewAddDataRequest request);

        void Update(TbviewUpdateDataRequest request);

        void Delete(TbviewDeleteDataRequest request);
    }
}
