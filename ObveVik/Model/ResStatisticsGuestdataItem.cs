using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Guests at one date by source: walk-in, online and local (booked by the restaurant).
    /// </summary>
    [DataContract]
    public class ResStatisticsGuestdataItem
    {
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "people_walkin", EmitDefaultValue = false)]
        public int? PeopleWalkin { get; set; }

        [DataMember(Name = "people_online", EmitDefaultValue = false)]
        public int? PeopleOnline { get; set; }

        [DataMember(Name = "people_local", EmitDefaultValue = false)]
        public int? PeopleLocal { get; set; }

        [DataMember(Name = "people_total", EmitDefaultValue = false)]
        public int? PeopleTotal { get; set; }
    }
}
