/*
 * Maps the restaurant's name, phone, e-mail, website and postal address to snake_case JSON
 * members. Every member is a string and is dropped from the output when null, so an unset field is
 * not sent at all.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The restaurant's name, contact data and address; sent back as it is to change them.
    /// </summary>
    [DataContract]
    public class ResAdminGastronomy
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "phone", EmitDefaultValue = false)]
        public string Phone { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        /// <summary>
        /// Website is kept as a string; its form is not checked here.
        /// </summary>
        [DataMember(Name = "website", EmitDefaultValue = false)]
        public string Website { get; set; }

        [DataMember(Name = "street", EmitDefaultValue = false)]
        public string Street { get; set; }

        [DataMember(Name = "zip", EmitDefaultValue = false)]
        public string Zip { get; set; }

        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }
    }
}
