using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The times of a weekly opening-hours period; the period's start date goes in the path.
    /// </summary>
    [DataContract]
    public class ReqAdminGeneralReservationTime
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminGeneralReservationTime" /> class.
        /// </summary>
        public ReqAdminGeneralReservationTime(List<ReqAdminReservationTime> times = default)
        {
            this.Times = times;
        }

        [DataMember(Name = "times", EmitDefaultValue = false)]
        public List<ReqAdminReservationTime> Times { get; set; }
    }
}
