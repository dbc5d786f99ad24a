/*
 * Records one lock on online booking, with its period, visibility flags and last change. Times are
 * kept as strings, so callers parse them.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// An online lock: online booking is closed between Start and End ("yyyy-MM-dd HH:mm").
    /// UpdateFrom is the employee who changed it last.
    /// </summary>
    [DataContract]
    public class ResOnlinelock
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// Start and End have the fixed-width format "yyyy-MM-dd HH:mm". Because of that, comparing
        /// them as plain strings orders them in time, but only while both follow the format
        /// exactly.
        /// </summary>
        [DataMember(Name = "start", EmitDefaultValue = false)]
        public string Start { get; set; }

        [DataMember(Name = "end", EmitDefaultValue = false)]
        public string End { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        [DataMember(Name = "open", EmitDefaultValue = false)]
        public bool? Open { get; set; }

        [DataMember(Name = "locknote", EmitDefaultValue = false)]
        public string Locknote { get; set; }

        [DataMember(Name = "showlocknote", EmitDefaultValue = false)]
        public bool? Showlocknote { get; set; }

        [DataMember(Name = "transferedtoonline", EmitDefaultValue = false)]
        public bool? Transferedtoonline { get; set; }

        [DataMember(Name = "update_date", EmitDefaultValue = false)]
        public string UpdateDate { get; set; }

        /// <summary>
        /// UpdateFrom is an integer employee id, the same type as ResEmployee.Id. UpdateDate beside
        /// it is an unparsed string.
        /// </summary>
        [DataMember(Name = "update_from", EmitDefaultValue = false)]
        public int? UpdateFrom { get; set; }
    }
}
