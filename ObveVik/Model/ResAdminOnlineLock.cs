using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// All online booking limits: the defaults, the weekly limits and the limits of single dates.
    /// </summary>
    [DataContract]
    public class ResAdminOnlineLock
    {
        [DataMember(Name = "default_concurrent_value", EmitDefaultValue = false)]
        public int? DefaultConcurrentValue { get; set; }

        [DataMember(Name = "default_incoming_value", EmitDefaultValue = false)]
        public int? DefaultIncomingValue { get; set; }

        [DataMember(Name = "days", EmitDefaultValue = false)]
        public List<ResAdminOnlineLockDays> Days { get; set; }

        [DataMember(Name = "specific_days", EmitDefaultValue = false)]
        public List<ResAdminOnlineLockDay> SpecificDays { get; set; }
    }
}
