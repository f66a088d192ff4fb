using System;
using System.Data;
using System.Reflection;
using System.Xml;
using Xunit;

namespace Galdalin.Engagement.KCServices.Tests
{
    public class EngagementKCServicesTests
    {
        // The calls that drive the desktop application create it through COM by its CLSID; under Mono that
        // creation aborts the process (the runtime asserts on the missing ole32), so no test takes those paths.

        [Fact]
        public void WorkpaperXmlNamesTheStaffItKnowsAndMarksTheCurrentEditor()
        {
            var lfr = Guid.NewGuid();
            var smith = Guid.NewGuid();
            var staff = new DataSet();
            var people = staff.Tables.Add();
            people.Columns.Add("staffguid", typeof(Guid));
            people.Columns.Add("lastname");
            people.Columns.Add("firstname");
            // The staff table is keyed on staffguid. Names in the XML are resolved against it, and
            // guids not in it resolve to nothing.
            people.PrimaryKey = new[] { people.Columns[0] };
            people.Rows.Add(smith, "Smith", "Ann");

            var workpapers = new DataTable();
            foreach (var name in new[] { "name", "indx", "did", "dtcreated", "dtmodified" })
                workpapers.Columns.Add(name);
            foreach (var name in new[] { "lfrguid", "checkoutlocation", "checkoutby", "modifiedby", "assignto" })
                workpapers.Columns.Add(name, typeof(Guid));
            // In Cash, the checkout location is the file room itself and the modifier is unknown.
            // In Debt, the checkout is elsewhere and only the modifier is known staff.
            workpapers.Rows.Add("Cash", "A-1", "ab12cd", "2024-01-02", "2024-02-03", lfr, lfr, smith, Guid.NewGuid(), smith);
            workpapers.Rows.Add("Debt", "B-1", "ef34", "2024-01-02", "2024-02-03", lfr, Guid.NewGuid(), Guid.NewGuid(), smith, Guid.NewGuid());

            var services = new EngagementKCServices();
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var document = new XmlDocument();
            XmlElement root = null;
            // Reflection writes ref and out results back into this array, so args[0] and args[1]
            // hold the document and root for the AddXmlNode calls.
            var args = new object[] { document, root };
            // The private methods are called directly, so no test goes through the COM creation
            // paths.
            typeof(EngagementKCServices).GetMethod("InitializeXML", flags).Invoke(services, args);
            foreach (DataRow row in workpapers.Rows)
            {
                typeof(EngagementKCServices).GetMethod("AddXmlNode", flags).Invoke(services, new object[] { args[0], args[1], row, staff });
            }

            var details = ((XmlDocument)args[0]).SelectNodes("/binderworkpaper/wpdetail");
            Assert.Equal(2, details.Count);
            var cash = (XmlElement)details[0];
            // The did value is upper-cased into wpinstanceid.
            Assert.Equal("AB12CD", cash.GetAttribute("wpinstanceid"));
            // The current editor is true only when the checkout location equals the row's file
            // room guid.
            Assert.Equal("True", cash.GetAttribute("iscurrenteditor"));
            Assert.Equal("Smith, Ann", cash.GetAttribute("chkoutby"));
            // The staffguid attribute carries the assignee's name, not a guid.
            Assert.Equal("Smith, Ann", cash.GetAttribute("staffguid"));
            // A guid that names no known staff leaves the attribute out altogether.
            Assert.False(cash.HasAttribute("modifiedby"));
            var debt = (XmlElement)details[1];
            Assert.Equal("False", debt.GetAttribute("iscurrenteditor"));
            Assert.Equal("Smith, Ann", debt.GetAttribute("modifiedby"));
            Assert.False(debt.HasAttribute("chkoutby"));
        }
    }
}
