using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of an employee login: the Token and UserId of the session, or RequestLogin when the
    /// login was refused and must be entered again.
    /// </summary>
    [DataContract]
    public class ResLogin
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public string Token { get; set; }

        [DataMember(Name = "user_id", EmitDefaultValue = false)]
        public int? UserId { get; set; }

        [DataMember(Name = "request_login", EmitDefaultValue = false)]
        public bool? RequestLogin { get; set; }
    }
}
