using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Version of the server API ("major.minor.build.revision").
    /// </summary>
    [DataContract]
    public class ResVersion
    {
        [DataMember(Name = "version", EmitDefaultValue = false)]
        public string Version { get; set; }
    }
}
