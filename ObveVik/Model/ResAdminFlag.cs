using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A reservation flag as the admin settings list it.
    /// </summary>
    [DataContract]
    public class ResAdminFlag
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "label", EmitDefaultValue = false)]
        public string Label { get; set; }

        /// <summary>
        /// Colour as "#rrggbb".
        /// </summary>
        [DataMember(Name = "color", EmitDefaultValue = false)]
        public string Color { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        /// <summary>
        /// Whether setting the flag sends a notification to the guest.
        /// </summary>
        [DataMember(Name = "send_flag_name", EmitDefaultValue = false)]
        public bool? SendFlagName { get; set; }

        /// <summary>
        /// Notification template sent with the flag; null sends the flag name only.
        /// </summary>
        [DataMember(Name = "linked_template_id", EmitDefaultValue = false)]
        public int? LinkedTemplateId { get; set; }
    }
}
