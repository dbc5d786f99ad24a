using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of creating or changing a notification template.
    /// </summary>
    [DataContract]
    public class ResAdminNotificationTemplateChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }
    }
}
