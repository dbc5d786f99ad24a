using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Online booking limits for a time range: at most IncomingValue new online reservations and at
    /// most ConcurrentValue reservations at the same time.
    /// </summary>
    [DataContract]
    public class ResAdminOnlineLockTime
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminOnlineLockTime" /> class.
        /// </summary>
        public ResAdminOnlineLockTime(string startTime = default, string endTime = default, int? concurrentValue = default, int? incomingValue = default)
        {
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.ConcurrentValue = concurrentValue;
            this.IncomingValue = incomingValue;
        }

        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public string EndTime { get; set; }

        [DataMember(Name = "incoming_value", EmitDefaultValue = false)]
        public int? IncomingValue { get; set; }

        [DataMember(Name = "concurrent_value", EmitDefaultValue = false)]
        public int? ConcurrentValue { get; set; }
    }
}
