using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The weekly online booking limits with their defaults.
    /// </summary>
    [DataContract]
    public class ReqAdminOnlineLockDays
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminOnlineLockDays" /> class.
        /// </summary>
        public ReqAdminOnlineLockDays(List<ResAdminOnlineLockDays> days = default, int? defaultConcurrentValue = default, int? defaultIncomingValue = default)
        {
            this.Days = days;
            this.DefaultConcurrentValue = defaultConcurrentValue;
            this.DefaultIncomingValue = defaultIncomingValue;
        }

        [DataMember(Name = "days", EmitDefaultValue = false)]
        public List<ResAdminOnlineLockDays> Days { get; set; }

        [DataMember(Name = "default_concurrent_value", EmitDefaultValue = false)]
        public int? DefaultConcurrentValue { get; set; }

        [DataMember(Name = "default_incoming_value", EmitDefaultValue = false)]
        public int? DefaultIncomingValue { get; set; }
    }
}
