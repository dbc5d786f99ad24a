using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One page of e-mails and the number of pages.
    /// </summary>
    [DataContract]
    public class ResEmailMessages
    {
        [DataMember(Name = "messages", EmitDefaultValue = false)]
        public List<ResEmailMessage> Messages { get; set; }

        [DataMember(Name = "page_count", EmitDefaultValue = false)]
        public int? PageCount { get; set; }
    }
}
