/*
 * Holds the fields every delta kind shares: the object creator used to build related deltas, and
 * an ID and GUID that both start empty.
 */
namespace Galdalin.TorreZa.Compare
{
    public class BaseDelta
    {
        public BaseDelta(IObjectCreator objObjectCreator)
        {
            ObjectCreator = objObjectCreator;
            ID = string.Empty;
            GUID = string.Empty;
        }
        public IObjectCreator ObjectCreator { get; set; }
        public string ID { get; set; }
        public string GUID { get; set; }
    }
}
