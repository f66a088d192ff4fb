using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
	[Serializable]
	[DebuggerStepThrough]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[CollectionDataContract(Name="LuBatchClientApplicationList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="LuBatchClientApplication")]
    public class LuBatchClientApplicationList : System.ComponentModel.BindingList<LuBatchClientApplication> {
    }
}
