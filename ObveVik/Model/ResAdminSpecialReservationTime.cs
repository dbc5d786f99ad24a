using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The opening times of one special day (yyyy-MM-dd), replacing the weekly times on that date.
    /// </summary>
    [DataContract]
    public class ResAdminSpecialReservationTime
    {
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "times", EmitDefaultValue = false)]
        public List<ResAdminReservationTime> Times { get; set; }
    }
}
