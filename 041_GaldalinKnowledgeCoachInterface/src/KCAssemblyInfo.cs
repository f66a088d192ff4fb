namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents the KCAssemblyInfo class
    /// </summary>
    public class KCAssemblyInfo
    {
        public bool Singleton;
        public string Key = string.Empty;
        public string Description = string.Empty;
        public string AssemblyName = string.Empty;
        public string ClassName = string.Empty;

        public KCAssemblyInfo(string key, string description, string assemblyName, string className, bool issingleton)
        {
            Key = key;
            Description = description;
            AssemblyName = assemblyName;
            ClassName = className;
            Singleton = issingleton;
        }

    }
}
