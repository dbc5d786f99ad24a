using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One page of e-mails and the number of pages.
    /// </summary>
    [DataContract]
    public class ResEmailMessageList
    {
        /// <summary>
        /// Gets or Sets Messages
        /// </summary>
        [DataMember(Name = "messages", EmitDefaultValue = false)]
        public List<ResEmailMessage> Messages { get; set; }

        /// <summary>
        /// Gets or Sets PageCount
        /// </summary>
        [DataMember(Name = "page_count", EmitDefaultValue = false)]
        public int? PageCount { get; set; }
    }
}
