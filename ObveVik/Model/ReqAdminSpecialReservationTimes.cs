using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The times of one special day; the date goes in the path.
    /// </summary>
    [DataContract]
    public class ReqAdminSpecialReservationTimes
    {
        [DataMember(Name = "times", EmitDefaultValue = false)]
        public List<ReqAdminReservationTime> Times { get; set; }
    }
}
