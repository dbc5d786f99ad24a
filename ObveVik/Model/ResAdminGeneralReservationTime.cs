using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A weekly opening-hours period, valid from FromDate (yyyy-MM-dd) until the next period starts.
    /// </summary>
    [DataContract]
    public class ResAdminGeneralReservationTime
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminGeneralReservationTime" /> class.
        /// </summary>
        public ResAdminGeneralReservationTime(string fromDate = default, List<ResAdminReservationTime> times = default)
        {
            this.FromDate = fromDate;
            this.Times = times;
        }

        [DataMember(Name = "from_date", EmitDefaultValue = false)]
        public string FromDate { get; set; }

        [DataMember(Name = "times", EmitDefaultValue = false)]
        public List<ResAdminReservationTime> Times { get; set; }
    }
}
