/*
 * Hands out new column ids one at a time, all above both 9999 and an existing maximum. Each call
 * increments before it returns. With a maximum of 42 the first id is 10000, and with a maximum of
 * 12000 it is 12001.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class NewColumnIdGenerator
    {
        private short _newColumnId;
        
        public NewColumnIdGenerator(short existingMaxColumnId) {
            _newColumnId = 9999;
            if (existingMaxColumnId > _newColumnId) {
                _newColumnId = existingMaxColumnId;
            }
        }
        
        public short GetNewColumnId() {
            _newColumnId++;
            return _newColumnId;
        }
    }
}
