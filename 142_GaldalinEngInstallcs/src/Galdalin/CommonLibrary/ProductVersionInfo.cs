/*
 * Holds a product's major, minor, release and build numbers plus a release name, and exposes them
 * as several System.Version shapes and strings. The constructor checks the four numbers and then
 * builds every Version once. The number accessors read their values back out of those Versions
 * rather than storing them separately. For persistence, ProductVersionInfo hands itself to
 * ProductVersionInfoSerializer, which copies the numbers into the flat ProductVersionInfoEntry
 * data contract and writes it as JSON with DataContractJsonSerializer. Reading goes the other way
 * and rebuilds the object through the same constructor, so loaded values pass the same
 * non-negative checks.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Galdalin.CommonLibrary
{
    public class ProductVersionInfo
    {
        private const int DefaultNumber = 1;

        //  Constructors

        public ProductVersionInfo(int majorNumber,int minorNumber,int releaseNumber,int buildNumber,string releaseName)
        {
            // Rejects negative numbers before any Version is built, with an
            // ArgumentOutOfRangeException naming the offending parameter.
            ValidateConstructorParametersAgainstCurrentGuidelines(majorNumber,minorNumber,releaseNumber,buildNumber);

            MajorMinor2PartVersion = Version.Parse($"{majorNumber}.{minorNumber}");
            Product3PartVersion    = Version.Parse($"{majorNumber}.{minorNumber}.{releaseNumber}");
            // The fourth part is the literal 1 in both four-part versions, whatever the inputs.
            Product4PartVersion    = Version.Parse($"{majorNumber}.{minorNumber}.{releaseNumber}.{1}");
            Build3PartVersion      = Version.Parse($"{majorNumber}.{minorNumber}.{buildNumber}");
            Build4PartVersion      = Version.Parse($"{majorNumber}.{minorNumber}.{buildNumber}.{1}");

            ReleaseName = releaseName;
        }

        

        //  Accessors
        public Version MajorMinor2PartVersion { get; }

        public Version Product3PartVersion    { get; }

        public Version Product4PartVersion    { get; }

        public Version Build3PartVersion      { get; }

        public Version Build4PartVersion      { get; }

        /// <summary>
        /// The unsuffixed aliases resolve to the two- and three-part forms, never the four-part
        /// ones.
        /// </summary>
        public Version MajorMinorVersion => MajorMinor2PartVersion;

        public Version ProductVersion => Product3PartVersion;

        public Version BuildVersion => Build3PartVersion;

        public string MajorMinor2PartVersionString => MajorMinor2PartVersion.ToString();

        public string Product3PartVersionString => Product3PartVersion.ToString();

        public string Product4PartVersionString => Product4PartVersion.ToString();

        public string Build3PartVersionString => Build3PartVersion.ToString();

        public string Build4PartVersionString => Build4PartVersion.ToString();

        public string MajorMinorVersionString => MajorMinor2PartVersionString;

        public string ProductVersionString => Product3PartVersionString;

        public string BuildVersionString => Build3PartVersionString;

        /// <summary>
        /// Major, minor and release come from Product3PartVersion, whose Build component holds the
        /// release number; BuildNumber instead reads the Build component of Build3PartVersion.
        /// </summary>
        public int MajorNumber => ProductVersion.Major;

        public int MinorNumber => ProductVersion.Minor;

        public int ReleaseNumber => ProductVersion.Build;

        public int BuildNumber => BuildVersion.Build;

        public string ReleaseName { get; }

        /// <summary>
        /// With version 5.2.3 and name X this gives "5.2.3 (X)", and the variant below appends "
        /// Build 417"; a null ReleaseName leaves empty parentheses.
        /// </summary>
        public string ReleaseFullName => ProductVersionString + " (" + ReleaseName + ")";

        public string ReleaseFullNameWithBuildNumber => $"{ProductVersionString} ({ReleaseName}) Build {BuildNumber}";

        //  JSON Serialization

        public string SerializeToJson()
        {
            ProductVersionInfoSerializer serializer = new ProductVersionInfoSerializer();
            return serializer.SerializeToJson(this);
        }

        public void WriteToFile(string filepath)
        {
            // Overwrites any existing file at filepath with the JSON text.
            File.WriteAllText(filepath,SerializeToJson());
        }

        /// <summary>
        /// Returns null for null or empty input without calling the serializer; other malformed
        /// JSON reaches DataContractJsonSerializer and throws there.
        /// </summary>
        public static ProductVersionInfo DeserializeFromJson(string json)
        {
            if (!string.IsNullOrEmpty(json))
            {
                var serializer = new ProductVersionInfoSerializer();
                return serializer.DeserializeFromJson(json);
            }

            return null;
        }

        public static ProductVersionInfo LoadFromFile(string filepath)
        {
            // An empty file therefore yields null rather than an exception.
            return DeserializeFromJson(File.ReadAllText(filepath));
        }

        //  Support Methods
        private static void ValidateConstructorParametersAgainstCurrentGuidelines(int majorNumber,
                                                                                  int minorNumber,
                                                                                  int releaseNumber,
                                                                                  int buildNumber)
        {
            if (majorNumber < 0)
                throw new ArgumentOutOfRangeException(nameof(majorNumber), majorNumber,"must be >= 0");

            if (minorNumber < 0)
                throw new ArgumentOutOfRangeException(nameof(minorNumber),minorNumber,"must be >= 0");

            if (releaseNumber < 0)
                throw new ArgumentOutOfRangeException(nameof(releaseNumber),
                releaseNumber,
                    "must be >= 0");

            if (buildNumber < 0)
                throw new ArgumentOutOfRangeException(nameof(buildNumber), buildNumber, "must be >= 0");
        }

        /// <summary>
        /// Looks up a public property on the runtime type by exact name; an unknown name gives null
        /// through the null-conditional, and any exception from the lookup or the getter is
        /// swallowed and also gives null.
        /// </summary>
        public object GetProperty(string propertyName)
        {
            try
            {
                return GetType().GetProperty(propertyName)?.GetValue(this, null);
            }
            catch
            {
                return null;
            }
        }

       

        /// <summary>
        /// Shows the build form, e.g. 5.2.417, not the product version.
        /// </summary>
        public override string ToString()
        {
            return Build3PartVersionString;
        }
    }


    /// <summary>
    /// Flat data contract whose lowercase field names become the JSON keys; only these five values
    /// survive a round trip, and the Version objects are rebuilt from them.
    /// </summary>
    [DataContract]
    public class ProductVersionInfoEntry
    {
        [DataMember]
        public int build;
        [DataMember]
        public int major;
        [DataMember]
        public int minor;
        [DataMember]
        public int release;
        [DataMember]
        public string releaseName;
    }

    public class ProductVersionInfoSerializer
    {
        public string SerializeToJson(ProductVersionInfo info)
        {
            ProductVersionInfoEntry entry = new ProductVersionInfoEntry
                                            {
                                                build       = info.BuildNumber,
                                                major       = info.MajorNumber,
                                                minor       = info.MinorNumber,
                                                release     = info.ReleaseNumber,
                                                releaseName = info.ReleaseName
                                            };

            using (var stream = new MemoryStream())
            {
                var serializer = new System.Runtime.Serialization.Json.
                                 DataContractJsonSerializer(entry.GetType());
                serializer.WriteObject(stream,entry);
                // Decodes as UTF-8, the encoding the serializer writes, matching DeserializeFromJson.
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public ProductVersionInfo DeserializeFromJson(string json)
        {
            var serializer = new System.Runtime.Serialization.Json.
                             DataContractJsonSerializer(typeof(ProductVersionInfoEntry));

            // Encodes the text as UTF-8 to match the bytes that SerializeToJson decoded.
            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(json)))
            {
                ProductVersionInfoEntry entry = (ProductVersionInfoEntry)serializer.ReadObject(stream);
                // Going through the constructor re-applies the non-negative checks; a field absent
                // from the JSON leaves its int at 0 and releaseName at null.
                return new ProductVersionInfo(entry.major
                                              , entry.minor
                                              , entry.release
                                              , entry.build
                                              , entry.releaseName);
            }
        }
    }
}
