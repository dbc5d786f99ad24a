using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One page of SMS and the number of pages.
    /// </summary>
    [DataContract]
    public class ResSmsMessageList
    {
        /// <summary>
        /// Gets or Sets Messages
        /// </summary>
        [DataMember(Name = "messages", EmitDefaultValue = false)]
        public List<ResSmsMessage> Messages { get; set; }

        /// <summary>
        /// Gets or Sets PageCount
        /// </summary>
        [DataMember(Name = "page_count", EmitDefaultValue = false)]
        public int? PageCount { get; set; }
    }
}
