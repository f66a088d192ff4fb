using System.Linq;
using System.Xml;
using Galdalin.KnowledgeCoach.DataObjects;
using Xunit;

namespace Galdalin.KnowledgeCoach.DataObjects.Tests
{
    public class WorkpaperElementListTests
    {
        // Job: a workpaper's element list is read back from its saved XML. An element of a type
        // this list does not build, or a comment, is passed over and the elements after it are read.
        [Fact]
        public void Deserialize_SkipsAnElementItCannotBuild_AndReadsTheRest()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<tableList>" + Element("e1", "TextSection") + "<!-- saved by a later version -->" + Element("e2", "Picture") + "</tableList>");

            WorkpaperElementList list = new WorkpaperElementList();
            list.Deserialize(doc.DocumentElement);

            WorkpaperPicture picture = Assert.IsType<WorkpaperPicture>(Assert.Single(list.Cast<object>()));
            Assert.Equal("e2", picture.ElementTemplate.ElementId.ToString());
        }

        private static string Element(string id, string type)
        {
            return "<welem eid='" + id + "' etype='" + type + "' hdeelem='false' vselem='true' vsstate='Visible' tipsource='' twh='' />";
        }
    }
}
