using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One opening time of a weekday or special day as the server returns it.
    /// </summary>
    [DataContract]
    public class ResAdminReservationTime
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminReservationTime" /> class.
        /// </summary>
        public ResAdminReservationTime(int? id = default, int? weekday = default, string startTime = default, string endTime = default, string closeTime = default, string maxDuration = default)
        {
            this.Id = id;
            this.Weekday = weekday;
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.CloseTime = closeTime;
            this.MaxDuration = maxDuration;
        }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// Weekday 1 (Monday) to 7 (Sunday).
        /// </summary>
        [DataMember(Name = "weekday", EmitDefaultValue = false)]
        public int? Weekday { get; set; }

        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public string EndTime { get; set; }

        /// <summary>
        /// Last time a reservation may start.
        /// </summary>
        [DataMember(Name = "close_time", EmitDefaultValue = false)]
        public string CloseTime { get; set; }

        [DataMember(Name = "max_duration", EmitDefaultValue = false)]
        public string MaxDuration { get; set; }
    }
}
