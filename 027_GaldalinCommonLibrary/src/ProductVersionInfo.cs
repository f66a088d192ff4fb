using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Turns a ProductVersionInfo into a JSON object with the fields major, minor, release, build
    /// and releaseName, and back again. Field names come from the ProductVersionInfoEntry members,
    /// so renaming one changes the JSON and breaks reading files written earlier.
    /// </summary>
    public class ProductVersionInfoSerializer
    {
        /// <summary>
        /// Reads the numbers back through the ProductVersionInfo properties. For 2.3.4 with build
        /// 57 and name "Apollo" this gives
        /// {"build":57,"major":2,"minor":3,"release":4,"releaseName":"Apollo"}. A null info throws
        /// NullReferenceException.
        /// </summary>
        public string SerializeToJson(ProductVersionInfo info)
        {
            // Transfers into a json "information entry" that we want to store in Json
            var infoEntry = new ProductVersionInfoEntry()
            {
                major = info.MajorNumber,
                minor = info.MinorNumber,
                release = info.ReleaseNumber,
                build = info.BuildNumber,
                releaseName = info.ReleaseName
            };

            // Serialize the information
            using (var memStrem = new MemoryStream())
            {
                // The serializer is built from the runtime type of the entry, so only the fields
                // marked DataMember are written.
                DataContractJsonSerializer deserializer = new DataContractJsonSerializer(infoEntry.GetType());
                deserializer.WriteObject(memStrem, infoEntry);

                // The serializer writes UTF-8, so the JSON is decoded as UTF-8, the encoding
                // DeserializeFromJson uses to read it back.
                return Encoding.UTF8.GetString(memStrem.ToArray());
            }
        }

        public ProductVersionInfo DeserializeFromJson(string json)
        {
            // Reading json
            var deserializer = new DataContractJsonSerializer(typeof(ProductVersionInfoEntry));
            // The serializer reads UTF-8, the encoding SerializeToJson decodes with. A null json
            // throws here, so the static ProductVersionInfo.DeserializeFromJson checks for null first.
            using (var memStrem = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                // Missing numeric fields read as 0 and a missing releaseName reads as null.
                // Malformed JSON throws a SerializationException.
                var infoEntry = (ProductVersionInfoEntry)deserializer.ReadObject(memStrem);

                // Goes through the constructor so loaded values pass the same validation, and a
                // negative number in the file throws ArgumentOutOfRangeException.
                return new ProductVersionInfo(
                    infoEntry.major, infoEntry.minor, infoEntry.release, infoEntry.build, infoEntry.releaseName);
            }
        }
    }

    /// <summary>
    /// Data shape stored in the JSON. The lowercase public field names are the JSON keys.
    /// </summary>
    [DataContract]
    public class ProductVersionInfoEntry
    {
        [DataMember] public int major;
        [DataMember] public int minor;
        [DataMember] public int release;
        [DataMember] public int build;
        [DataMember] public string releaseName;
    }

    /// <summary>
    /// Product version information. Responsible for reading, writing and deserializing json that holds information about the product version.
    /// </summary>
    public class ProductVersionInfo
    {
        // This reflects the current guidelines, which is a .NET assembly version on 4 parts with the first three parts being the important.
        // That is only three, because the 4 part is not important as it is just the build number that is populated be the build system.
        private const int DefaultNumber = 1;

        /// <summary>
        /// Version number that represents the major and minor version number. This don't change (not suppose to change) between builds.
        /// Can thereby be used as a way to identify a release version.
        /// </summary>
        private readonly Version m_majorMinorVersion;

        /// <summary>
        /// Version number that represents the product version number. This don't change (not suppose to change) between builds.
        /// Can thereby be used as a way to identify a release version.
        /// </summary>
        private readonly Version m_productVersion;

        /// <summary>
        /// Version number that is not an assembly version, but this class defines this as an extra version number for each build. This means that a 4 part assembly version 
        /// should always be enough for the AssemblyInfo.cs to extract information needed. 4 part version will usually be extracted from the assembly.
        /// </summary>
        private readonly Version m_productVersion4Part;

        /// <summary>
        /// Version number that is only unique within the release version. In other words the BuildVersion and the MajorMinorVersion, makes up a complete combination unique version.
        /// </summary>
        private readonly Version m_buildVersion;

        /// <summary>
        /// Version number that is only unique within the release version. In other words the BuildVersion and the MajorMinorVersion, makes up a complete combination unique version.
        /// </summary>
        private readonly Version m_buildVersion4Part;

        /// <summary>
        /// Name of the release.
        /// </summary>
        private readonly string m_releaseName;

        /// <summary>
        /// Constructor to define a version information. All arguments must be >= 0.
        /// </summary>
        /// <param name="majorNumber">Product major number.</param>
        /// <param name="minorNumber">Product minor number.</param>
        /// <param name="releaseNumber">Product release number.</param>
        /// <param name="buildNumber">Build number (unique build number).</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public ProductVersionInfo(int majorNumber, int minorNumber, int releaseNumber, int buildNumber, string releaseName)
        {
            // Runs before any Version.Parse, so a negative part gives ArgumentOutOfRangeException
            // naming the argument rather than a parse error.
            ValidateConstructorParametersAgainstCurrentGuidelines(majorNumber, minorNumber, releaseNumber, buildNumber);

            // A release version always have a major, minor and release number
            m_productVersion = Version.Parse(string.Format("{0}.{1}.{2}", majorNumber, minorNumber, releaseNumber));
            // The fourth part is always DefaultNumber (1), not the build number. For 2.3.4 with
            // build 57 this gives 2.3.4.1.
            m_productVersion4Part = Version.Parse(string.Format("{0}.{1}.{2}.{3}", majorNumber, minorNumber, releaseNumber, DefaultNumber));

            // Minor version
            m_majorMinorVersion = Version.Parse(string.Format("{0}.{1}", majorNumber, minorNumber));

            // Set the unique build version
            m_buildVersion = Version.Parse(string.Format("{0}.{1}.{2}", majorNumber, minorNumber, buildNumber));
            // The build number takes the third place in place of the release number. For 2.3.4
            // with build 57, m_buildVersion is 2.3.57 and m_buildVersion4Part is 2.3.57.1. The
            // release number is recovered only from m_productVersion.
            m_buildVersion4Part = Version.Parse(string.Format("{0}.{1}.{2}.{3}", majorNumber, minorNumber, buildNumber, DefaultNumber));

            // Release name
            m_releaseName = releaseName;
        }

        /// <summary>
        /// The major and minor combination product version. Represents a 2-part version number (major and minor number).
        /// Can be used as a way to identify unique release versions.
        /// </summary>
        public Version MajorMinor2PartVersion => m_majorMinorVersion;

        /// <summary>
        /// Full product version of the product this file was built for or delivered alongside.
        /// Represents a 3-part version number (Major, minor and release number).
        /// Can be used as a way to identify unique release versions.
        /// </summary>
        public Version Product3PartVersion => m_productVersion;

        /// <summary>
        /// Full product version of the product this file was built for or delivered alongside.
        /// With the addition of the default build number (1)
        /// This can be used as a way to add additional information about the assembly version,
        /// if its needed to make the assembly version de facto standement of 4 digits.
        /// Represents a 4-part version number (Major, minor, release and build number).
        /// </summary>
        public Version Product4PartVersion => m_productVersion4Part;

        /// <summary>
        /// Used as an indeitifier of a build. Is unique with in the release version, but can be used alongside the release version
        /// to uniquely identify a specific build of the product.
        /// Represents a 3-part version number (Major, minor and build number)
        /// </summary>
        public Version Build3PartVersion => m_buildVersion;

        /// <summary>
        /// Used as an indeitifier of a build. Is unique with in the release version, but can be used alongside the release version
        /// to uniquely identify a specific build of the product.
        /// This is a 4-part version number (Major, minor, build number and the default number).
        /// </summary>
        public Version Build4PartVersion => m_buildVersion4Part;

        /// <summary>
        /// Use to set assembly version and file version number. It is a 2-part version number.
        /// Be aware that when you set an assembly version, you must append a revision number.
        /// </summary>
        public Version MajorMinorVersion => MajorMinor2PartVersion;

        /// <summary>
        /// Use to set assembly version and file version number. It is a 3-part version number.
        /// Be aware that when you set an assembly version, you must append a revision number.
        /// </summary>
        public Version ProductVersion => Product3PartVersion;

        /// <summary>
        /// Use to set assembly version and file version number. It is a 3-part version number.
        /// Be aware that when you set an assembly version, you must append a revision number.
        /// </summary>
        public Version BuildVersion => Build3PartVersion;

        /// <summary>
        /// The major and minor version as a string.
        /// </summary>
        public string MajorMinor2PartVersionString => MajorMinor2PartVersion.ToString();

        /// <summary>
        /// All three numbers of the product version as a string.
        /// </summary>
        public string Product3PartVersionString => Product3PartVersion.ToString();

        /// <summary>
        /// String notation of the 4 part version number of the product.
        /// </summary>
        public string Product4PartVersionString => Product4PartVersion.ToString();

        /// <summary>
        /// String notation of the 3 part version number of the build.
        /// </summary>
        public string Build3PartVersionString => Build3PartVersion.ToString();

        /// <summary>
        /// String notation of the 4 part version number of the build.
        /// </summary>
        public string Build4PartVersionString => Build4PartVersion.ToString();

        /// <summary>
        /// Use to set assembly version and file version number. It is a 2-part version number.
        /// </summary>
        public string MajorMinorVersionString => MajorMinor2PartVersionString;

        /// <summary>
        /// Use to set assembly version and file version number. It is a 3-part version number.
        /// </summary>
        public string ProductVersionString => Product3PartVersionString;

        /// <summary>
        /// Use to set assembly version and file version number. It is a 3-part version number.
        /// </summary>
        public string BuildVersionString => Build3PartVersionString;

        /// <summary>
        /// Major version number
        /// </summary>
        public int MajorNumber => ProductVersion.Major;

        /// <summary>
        /// Minor version number
        /// </summary>
        public int MinorNumber => ProductVersion.Minor;

        /// <summary>
        /// Release number
        /// </summary>
        public int ReleaseNumber => ProductVersion.Build;

        /// <summary>
        /// Build number (from build service).
        /// </summary>
        public int BuildNumber => BuildVersion.Build;

        /// <summary>
        /// Returns the version name of the release.
        /// </summary>
        public string ReleaseName => m_releaseName;

        /// <summary>
        /// Full name of this release. Made of major version, minor version, release number and release name.
        /// The full name of this release is comined of the ProductVersion (3 part product version) and release name.
        /// </summary>
        public string ReleaseFullName => $"{ProductVersionString} ({ReleaseName})";

        /// <summary>
        /// The release full name + build number.
        /// </summary>
        public string ReleaseFullNameWithBuildNumber => $"{ProductVersionString} ({ReleaseName}) Build {BuildNumber}";

        /// <summary>
        /// Serialize Product Version to Json.
        /// </summary>
        /// <returns>The json string for this ProductVersion instance.</returns>
        public string SerializeToJson()
        {
            // A new serializer per call; it holds no state.
            var serializer = new ProductVersionInfoSerializer();

            return serializer.SerializeToJson(this);
        }

        /// <summary>
        /// Write serialized json output to the given file.
        /// </summary>
        /// <param name="filepath">Path to write json to.</param>
        public void WriteToFile(string filepath)
        {
            // Overwrites any existing file at filepath.
            File.WriteAllText(filepath, SerializeToJson());
        }

        /// <summary>
        /// Deserialize a given json string to an instance of this class
        /// </summary>
        /// <param name="json">Json to deserialize.</param>
        /// <returns>Returns an instance of this class, with the information given in the Json string.
        /// Returns a null if the given json string is null or non-existent.</returns>
        public static ProductVersionInfo DeserializeFromJson(string json)
        {
            // Null or empty text gives null instead of an exception, so callers of this and
            // LoadFromFile must handle a null result. Whitespace-only text still reaches the
            // serializer and throws.
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            return new ProductVersionInfoSerializer().DeserializeFromJson(json);
        }

        /// <summary>
        /// Reads the whole file and deserializes it. A missing file throws, while an empty file
        /// returns null.
        /// </summary>
        public static ProductVersionInfo LoadFromFile(string filepath)
        {
            return DeserializeFromJson(File.ReadAllText(filepath));
        }

        /// <summary>
        /// Validates what you that we use a Major.Minor.Release.Build version number.
        /// Throws an exception if the given version number parts does not follow that version
        /// number guideline.
        /// </summary>
        /// <param name="majorNumber">Part to be used as part of the major number.</param>
        /// <param name="minorNumber">Part to be used as part of the minor number.</param>
        /// <param name="releaseNumber">Part to be used as part of the release number.</param>
        /// <param name="buildNumber">Part to be used as part of the build number.</param>
        private static void ValidateConstructorParametersAgainstCurrentGuidelines(int majorNumber, int minorNumber, int releaseNumber, int buildNumber)
        {
            // Zero is allowed for every part. Only negative values are rejected, checked in the
            // order major, minor, release, build.
            if (majorNumber < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(majorNumber), majorNumber, "must be >= 0");
            }

            if (minorNumber < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(minorNumber), minorNumber, "must be >= 0");
            }

            if (releaseNumber < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(releaseNumber), releaseNumber, "must be >= 0");
            }

            if (buildNumber < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(buildNumber), buildNumber, "must be >= 0");
            }
        }

        /// <summary>
        /// Looks up a public instance property by name. An unknown name or a failure while reading
        /// it gives null, so a null result cannot be told apart from a property whose value is
        /// null, such as ReleaseName.
        /// </summary>
        public object GetProperty(string propertyName)
        {
            try
            {
                // A null propertyName throws ArgumentNullException, which the catch turns into
                // null.
                return GetType().GetProperty(propertyName)?.GetValue(this);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the build form major.minor.build, for example 2.3.57, not the product version.
        /// </summary>
        public override string ToString()
        {
            return Build3PartVersionString;
        }
    }
}
