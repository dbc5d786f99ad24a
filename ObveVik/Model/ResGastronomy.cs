/*
 * Describes one gastronomy and its contact data. Every member is a string, so nothing is parsed or
 * validated here, and an unset value is dropped from serialized output.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A gastronomy (restaurant) reachable with the api key.
    /// </summary>
    [DataContract]
    public class ResGastronomy
    {
        /// <summary>
        /// Id is a string, unlike the int? ids of ResEmployee or ResHotelRoom, so compare it as
        /// text.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "phone", EmitDefaultValue = false)]
        public string Phone { get; set; }

        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }
    }
}
