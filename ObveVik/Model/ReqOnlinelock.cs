/*
 * Describes one online lock as sent to the server. Active, Open and Showlocknote are nullable, so
 * null leaves the member out while false is written; the Start and End strings are not parsed
 * here.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Creates or changes an online lock. Start and End are "yyyy-MM-dd HH:mm".
    /// </summary>
    [DataContract]
    public class ReqOnlinelock
    {
        [DataMember(Name = "start", EmitDefaultValue = false)]
        public string Start { get; set; }

        [DataMember(Name = "end", EmitDefaultValue = false)]
        public string End { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        [DataMember(Name = "open", EmitDefaultValue = false)]
        public bool? Open { get; set; }

        [DataMember(Name = "locknote", EmitDefaultValue = false)]
        public string Locknote { get; set; }

        [DataMember(Name = "showlocknote", EmitDefaultValue = false)]
        public bool? Showlocknote { get; set; }
    }
}
