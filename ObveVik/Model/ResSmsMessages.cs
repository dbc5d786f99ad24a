using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One page of SMS and the number of pages.
    /// </summary>
    [DataContract]
    public class ResSmsMessages
    {
        [DataMember(Name = "messages", EmitDefaultValue = false)]
        public List<ResSmsMessage> Messages { get; set; }

        [DataMember(Name = "page_count", EmitDefaultValue = false)]
        public int? PageCount { get; set; }
    }
}
