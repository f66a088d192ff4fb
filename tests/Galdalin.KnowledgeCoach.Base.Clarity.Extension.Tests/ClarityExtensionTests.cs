using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.Base.Clarity.Extension;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension.Tests
{
    /// <summary>A binder that only answers GetRollforwardMapData with the given map.</summary>
    internal class MapBinder : RealProxy
    {
        private readonly XDocument map;
        private MapBinder(XDocument map) : base(typeof(IBinderCommands)) { this.map = map; }
        /// <summary>
        /// Any binder call other than GetRollforwardMapData returns NotSupportedException carrying
        /// the method name, so an unexpected call fails the test.
        /// </summary>
        public static IBinderCommands Create(XDocument map) { return (IBinderCommands)new MapBinder(map).GetTransparentProxy(); }
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            if (call.MethodName == "GetRollforwardMapData")
                return new ReturnMessage(map, null, 0, call.LogicalCallContext, call);
            return new ReturnMessage(new NotSupportedException(call.MethodName), call);
        }
    }

    /// <summary>Plays an interface: each call returns the value stored under its member name (null for any other).</summary>
    internal class Stand : RealProxy
    {
        private readonly Dictionary<string, object> answers;
        private Stand(Type type, Dictionary<string, object> answers) : base(type) { this.answers = answers; }
        public static T Create<T>(Dictionary<string, object> answers) { return (T)new Stand(typeof(T), answers).GetTransparentProxy(); }
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object answer;
            // TryGetValue leaves answer null for a member with no entry.
            answers.TryGetValue(call.MethodName, out answer);
            return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// This exposes the protected GetRowForTableFromParameters for the row-path test.
    /// </summary>
    internal class RowFinder : BaseExtension
    {
        public IObject Find(IObjectCollection table, params string[] path) { return GetRowForTableFromParameters(table, path); }
    }

    public class ClarityExtensionTests
    {
        /// <summary>
        /// The spaced, lower-case ' description ' source checks that map keys are trimmed and
        /// upper-cased. ROW1 appears twice: once as the general target, once for container KBA303.
        /// </summary>
        private static readonly XDocument Map = XDocument.Parse(
@"<claritymap>
  <transfer name='Risks' includecustom='true' transferall='true'>
    <source databindingkey='KBA502' collection='RiskList' />
    <target databindingkey='KBA303' collection='RiskTable' />
    <propertymap>
      <map source=' description ' target='riskName' />
      <map source='level' target='RiskLevel' />
    </propertymap>
  </transfer>
  <transfer name='Specialists'>
    <source databindingkey='KBA101' collection='Spec' />
    <target databindingkey='KBA102' collection='SpecTarget' />
    <propertymap behavior='common' />
  </transfer>
  <behaviors>
    <behavior id='common'><map source='name' target='specname' /></behavior>
  </behaviors>
  <objectmap>
    <item source='ROW1' target='T_GENERAL' />
    <item source='ROW1' target='T_KBA303' container='KBA303' />
  </objectmap>
</claritymap>");

        [Fact]
        public void TransferMapIsReadFromTheTitlesRollforwardMap()
        {
            // "risks" finds the transfer named 'Risks', so transfer names match without regard to
            // case. IncludeAllRows is false when the attribute is absent.
            ClarityTransferMap map = new ClarityMapHelper().GetClarityTransferMap("risks", MapBinder.Create(Map), "T1");

            Assert.Equal("KBA502", map.SourceContainer);
            Assert.Equal("RiskTable", map.TargetCollection);
            Assert.True(map.IncludeCustom);
            Assert.True(map.TransferAll);
            Assert.False(map.IncludeAllRows);
            Assert.Equal("RISKNAME", map.PropertyMapList["DESCRIPTION"]);
            Assert.Equal(2, map.PropertyMapList.Count);
        }

        [Fact]
        public void BehaviorAttributeUsesTheSharedPropertyMap()
        {
            // A propertymap with a behavior attribute takes its maps from the matching behavior
            // element.
            ClarityTransferMap map = new ClarityMapHelper().GetClarityTransferMap("Specialists", MapBinder.Create(Map), "T1");

            Assert.Equal("SPECNAME", Assert.Single(map.PropertyMapList).Value);
        }

        [Fact]
        public void UnknownTransferGivesNoMap()
        {
            Assert.Null(new ClarityMapHelper().GetClarityTransferMap("Nothing", MapBinder.Create(Map), "T1"));
        }

        /// <summary>
        /// The source and container match without regard to case. A null container takes the
        /// general item, an unmatched container gives "" rather than the general item, and an
        /// unknown source gives "".
        /// </summary>
        [Theory]
        [InlineData("row1", "kba303", "T_KBA303")]
        [InlineData("ROW1", null, "T_GENERAL")]
        [InlineData("ROW1", "KBA999", "")]
        [InlineData("ROW2", null, "")]
        public void TargetObjectKeyFollowsTheObjectMap(string source, string container, string expected)
        {
            ClarityMapHelper helper = new ClarityMapHelper();
            // GetTargetObjectKey reads the object map loaded by GetClarityTransferMap, so the map
            // must be loaded first on the same helper.
            helper.GetClarityTransferMap("Risks", MapBinder.Create(Map), "T1");

            Assert.Equal(expected, helper.GetTargetObjectKey(source, container));
        }

        [Fact]
        public void RepeatedSourceKeyGivesNoMap()
        {
            // 'level' and 'LEVEL' collide once upper-cased, and the whole transfer map is refused
            // rather than one entry kept.
            XDocument map = XDocument.Parse(
@"<claritymap>
  <transfer name='Risks'>
    <source databindingkey='KBA502' collection='RiskList' />
    <target databindingkey='KBA303' collection='RiskTable' />
    <propertymap><map source='level' target='RiskLevel' /><map source='LEVEL' target='Other' /></propertymap>
  </transfer>
</claritymap>");

            Assert.Null(new ClarityMapHelper().GetClarityTransferMap("Risks", MapBinder.Create(map), "T1"));
        }

        [Fact]
        public void RowPathWithAMissingLevelGivesNoRow()
        {
            // There is one top row, and its child list is empty.
            ObjectList topRows = new ObjectList(null, null);
            topRows.Add(Stand.Create<IObject>(new Dictionary<string, object> { { "get_ChildObjectList", new ObjectList(null, null) } }));
            IObjectCollection table = Stand.Create<IObjectCollection>(new Dictionary<string, object> { { "get_ObjectList", topRows } });

            // Row 0 has no child 3, so the walk ends there instead of taking row 0 of the table again.
            Assert.Null(new RowFinder().Find(table, "T", "0", "3", "0"));
        }

        [Fact]
        public void EachRuleCommandIsRegisteredOnce()
        {
            // Registering a command name twice would throw when the extension is created.
            BaseExtension extension = new BaseExtension();

            // Constructing BaseExtension fills ExtensionRuleList; its keys are upper case.
            Assert.True(extension.ExtensionRuleList.ContainsKey("SCOPINGTABLEDIAGNOSTICS"));
            Assert.True(extension.ExtensionRuleList.ContainsKey("DELETESPECIALIST"));
        }
    }
}
