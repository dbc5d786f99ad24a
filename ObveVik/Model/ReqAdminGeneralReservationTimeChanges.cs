using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Weekly opening times to store, optionally limited to a date range.
    /// </summary>
    [DataContract]
    public class ReqAdminGeneralReservationTimeChanges
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminGeneralReservationTimeChanges" /> class.
        /// </summary>
        public ReqAdminGeneralReservationTimeChanges(string startDate = default, string endDate = default, List<ReqAdminReservationTime> entries = default)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.Entries = entries;
        }

        [DataMember(Name = "start_date", EmitDefaultValue = false)]
        public string StartDate { get; set; }

        [DataMember(Name = "end_date", EmitDefaultValue = false)]
        public string EndDate { get; set; }

        [DataMember(Name = "entries", EmitDefaultValue = false)]
        public List<ReqAdminReservationTime> Entries { get; set; }
    }
}
