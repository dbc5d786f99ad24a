using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A notification text template with its e-mail and SMS text per language.
    /// </summary>
    [DataContract]
    public class ResAdminNotificationTemplate
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "template_name", EmitDefaultValue = false)]
        public string TemplateName { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        [DataMember(Name = "template_texts", EmitDefaultValue = false)]
        public List<ResAdminNotificationTemplateText> TemplateTexts { get; set; }
    }
}
