/*
 * Loads and saves LPD data by a string key, beside an internal enum choosing local or server
 * storage.
 */
namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public interface ILookupPersistenceService
    {
        string Key
        {
            get;
            set;
        }

        LPD Load(string Key);

        void Save(string Key, LPD lookupPersistedData);

    }

    internal enum SaveLocation
    {
        Local,
        Server
    }
}
