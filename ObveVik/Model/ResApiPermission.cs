using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// What the api key allows: MustLogin asks for an employee login, ForceUser fixes the
    /// user to UserId.
    /// </summary>
    [DataContract]
    public class ResApiPermission
    {
        [DataMember(Name = "must_login", EmitDefaultValue = false)]
        public bool? MustLogin { get; set; }

        [DataMember(Name = "force_user", EmitDefaultValue = false)]
        public bool? ForceUser { get; set; }

        [DataMember(Name = "user_id", EmitDefaultValue = false)]
        public int? UserId { get; set; }
    }
}
