using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.publisher.example/galdalin.net/psi/publishing/", IsNullable=false)]
    public enum CountryCode {
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        US,
        
        /// <remarks/>
        AUS,
        
        /// <remarks/>
        CDN,
    }
}
