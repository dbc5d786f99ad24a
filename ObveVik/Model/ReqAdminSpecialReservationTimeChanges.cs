using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Opening times to store for one special day (yyyy-MM-dd).
    /// </summary>
    [DataContract]
    public class ReqAdminSpecialReservationTimeChanges
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminSpecialReservationTimeChanges" /> class.
        /// </summary>
        public ReqAdminSpecialReservationTimeChanges(string date = default, List<ReqAdminReservationTime> entries = default)
        {
            this.Date = date;
            this.Entries = entries;
        }

        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "entries", EmitDefaultValue = false)]
        public List<ReqAdminReservationTime> Entries { get; set; }
    }
}
