using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Creates or changes an online lock. Start and End are "yyyy-MM-dd HH:mm".
    /// </summary>
    [DataContract]
    public class ReqOnlinelock
    {
        /// <summary>
        /// Gets or Sets Start
        /// </summary>
        [DataMember(Name = "start", EmitDefaultValue = false)]
        public string Start { get; set; }

        /// <summary>
        /// Gets or Sets End
        /// </summary>
        [DataMember(Name = "end", EmitDefaultValue = false)]
        public string End { get; set; }

        /// <summary>
        /// Gets or Sets Active
        /// </summary>
        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        /// <summary>
        /// Gets or Sets Open
        /// </summary>
        [DataMember(Name = "open", EmitDefaultValue = false)]
        public bool? Open { get; set; }

        /// <summary>
        /// Gets or Sets Locknote
        /// </summary>
        [DataMember(Name = "locknote", EmitDefaultValue = false)]
        public string Locknote { get; set; }

        /// <summary>
        /// Gets or Sets Showlocknote
        /// </summary>
        [DataMember(Name = "showlocknote", EmitDefaultValue = false)]
        public bool? Showlocknote { get; set; }
    }
}
