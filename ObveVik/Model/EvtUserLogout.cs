using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when a user is logged out; Token names the session that ends.
    /// </summary>
    [DataContract]
    public class EvtUserLogout
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public string Token { get; set; }
    }
}
