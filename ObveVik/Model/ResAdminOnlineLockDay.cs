using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The online booking limits of one date (yyyy-MM-dd); they replace the weekday limits there.
    /// </summary>
    [DataContract]
    public class ResAdminOnlineLockDay
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminOnlineLockDay" /> class.
        /// </summary>
        public ResAdminOnlineLockDay(string date = default, List<ResAdminOnlineLockTime> times = default)
        {
            this.Date = date;
            this.Times = times;
        }

        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "times", EmitDefaultValue = false)]
        public List<ResAdminOnlineLockTime> Times { get; set; }
    }
}
