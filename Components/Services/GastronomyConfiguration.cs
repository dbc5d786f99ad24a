/*
 * Holds one relay entry of host, user and API key; the DataMember names set the JSON keys each
 * property is written and read under.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ValreFen.Components.Services;

[DataContract]
public class GastronomyConfiguration
{
    [DataMember(Name = "relay_host", EmitDefaultValue = false)]
    public string relay_host { get; set; } = "";

    [DataMember(Name = "relay_user", EmitDefaultValue = false)]
    public string relay_user { get; set; } = "";

    [DataMember(Name = "api_key", EmitDefaultValue = false)]
    public string api_key { get; set; } = "";
}
