using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Guests at one date by source: walk-in, online and local (booked by the restaurant).
    /// </summary>
    [DataContract]
    public class ResStatisticsGuestdataItem
    {
        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        /// <summary>
        /// Gets or Sets PeopleWalkin
        /// </summary>
        [DataMember(Name = "people_walkin", EmitDefaultValue = false)]
        public int? PeopleWalkin { get; set; }

        /// <summary>
        /// Gets or Sets PeopleOnline
        /// </summary>
        [DataMember(Name = "people_online", EmitDefaultValue = false)]
        public int? PeopleOnline { get; set; }

        /// <summary>
        /// Gets or Sets PeopleLocal
        /// </summary>
        [DataMember(Name = "people_local", EmitDefaultValue = false)]
        public int? PeopleLocal { get; set; }

        /// <summary>
        /// Gets or Sets PeopleTotal
        /// </summary>
        [DataMember(Name = "people_total", EmitDefaultValue = false)]
        public int? PeopleTotal { get; set; }
    }
}
