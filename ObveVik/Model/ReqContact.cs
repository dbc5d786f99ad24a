/*
 * Holds the contact fields as plain strings mapped to snake_case JSON names. Every member sets
 * EmitDefaultValue to false, so a property left null is not written and a request carries only the
 * fields that were given a value.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A contact as sent to the server when it is created or changed.
    /// </summary>
    [DataContract]
    public class ReqContact
    {
        [DataMember(Name = "salutation", EmitDefaultValue = false)]
        public string Salutation { get; set; }

        [DataMember(Name = "title", EmitDefaultValue = false)]
        public string Title { get; set; }

        [DataMember(Name = "first_name", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "last_name", EmitDefaultValue = false)]
        public string LastName { get; set; }

        [DataMember(Name = "company_name", EmitDefaultValue = false)]
        public string CompanyName { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        /// <summary>
        /// The mobile number goes out as two separate fields, area code and national number; Phone
        /// is a third field of its own.
        /// </summary>
        [DataMember(Name = "mobile_area_code", EmitDefaultValue = false)]
        public string MobileAreaCode { get; set; }

        [DataMember(Name = "mobile_national_number", EmitDefaultValue = false)]
        public string MobileNationalNumber { get; set; }

        [DataMember(Name = "phone", EmitDefaultValue = false)]
        public string Phone { get; set; }

        [DataMember(Name = "address_street", EmitDefaultValue = false)]
        public string AddressStreet { get; set; }

        [DataMember(Name = "address_zip", EmitDefaultValue = false)]
        public string AddressZip { get; set; }

        [DataMember(Name = "address_city", EmitDefaultValue = false)]
        public string AddressCity { get; set; }

        /// <summary>
        /// Country, like every address part, is a free string; an empty string is still sent,
        /// because only null is omitted.
        /// </summary>
        [DataMember(Name = "address_country", EmitDefaultValue = false)]
        public string AddressCountry { get; set; }

        /// <summary>
        /// Birthday is a string, so its date format is not checked here and goes out exactly as
        /// set.
        /// </summary>
        [DataMember(Name = "birthday", EmitDefaultValue = false)]
        public string Birthday { get; set; }

        [DataMember(Name = "language_code", EmitDefaultValue = false)]
        public string LanguageCode { get; set; }

        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }
    }
}
