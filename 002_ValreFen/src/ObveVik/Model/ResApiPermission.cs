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
        /// <summary>
        /// Gets or Sets MustLogin
        /// </summary>
        [DataMember(Name = "must_login", EmitDefaultValue = false)]
        public bool? MustLogin { get; set; }

        /// <summary>
        /// Gets or Sets ForceUser
        /// </summary>
        [DataMember(Name = "force_user", EmitDefaultValue = false)]
        public bool? ForceUser { get; set; }

        /// <summary>
        /// Gets or Sets UserId
        /// </summary>
        [DataMember(Name = "user_id", EmitDefaultValue = false)]
        public int? UserId { get; set; }
    }
}
