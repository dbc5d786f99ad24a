/*
 * Holds a notification template as sent to the server, with its per-language e-mail and SMS texts
 * in TemplateTexts. There is no constructor, so callers set the properties directly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A notification template to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminNotificationTemplate
    {
        /// <summary>
        /// A null Id is left out of the serialized body, since EmitDefaultValue is false.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "template_name", EmitDefaultValue = false)]
        public string TemplateName { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        [DataMember(Name = "template_texts", EmitDefaultValue = false)]
        public List<ReqAdminNotificationTemplateText> TemplateTexts { get; set; }
    }
}
