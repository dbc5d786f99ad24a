using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The online booking limits of one date.
    /// </summary>
    [DataContract]
    public class ReqAdminOnlineLockDay
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminOnlineLockDay" /> class.
        /// </summary>
        public ReqAdminOnlineLockDay(ResAdminOnlineLockDay day = default)
        {
            this.Day = day;
        }

        [DataMember(Name = "day", EmitDefaultValue = false)]
        public ResAdminOnlineLockDay Day { get; set; }
    }
}
