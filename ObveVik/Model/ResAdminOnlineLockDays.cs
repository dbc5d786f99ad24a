using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The online booking limits of one weekday (1 = Monday to 7 = Sunday).
    /// </summary>
    [DataContract]
    public class ResAdminOnlineLockDays
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminOnlineLockDays" /> class.
        /// </summary>
        public ResAdminOnlineLockDays(int? weekday = default, List<ResAdminOnlineLockTime> times = default)
        {
            this.Weekday = weekday;
            this.Times = times;
        }

        [DataMember(Name = "weekday", EmitDefaultValue = false)]
        public int? Weekday { get; set; }

        [DataMember(Name = "times", EmitDefaultValue = false)]
        public List<ResAdminOnlineLockTime> Times { get; set; }
    }
}
