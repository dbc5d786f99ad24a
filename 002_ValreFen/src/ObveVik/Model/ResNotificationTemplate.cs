using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A notification template with its texts per language.
    /// </summary>
    [DataContract]
    public class ResNotificationTemplate
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets TemplateName
        /// </summary>
        [DataMember(Name = "template_name", EmitDefaultValue = false)]
        public string TemplateName { get; set; }

        /// <summary>
        /// Gets or Sets Active
        /// </summary>
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        /// <summary>
        /// Gets or Sets Order
        /// </summary>
        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        /// <summary>
        /// Gets or Sets TemplateTexts
        /// </summary>
        [DataMember(Name = "template_texts", EmitDefaultValue = false)]
        public List<ResNotificationText> TemplateTexts { get; set; }
    }
}
