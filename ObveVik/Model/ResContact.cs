/*
 * Guest contact data contract that also defines value equality. Equals compares all eighteen
 * serialized members and GetHashCode mixes the same members, so two contacts read separately from
 * the server compare equal when every field matches. The two methods must list the same fields;
 * adding a member to one and not the other breaks hash-based collections such as HashSet or
 * Dictionary keys.
 */
using System;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A guest contact. Equal contacts have the same values in every field.
    /// </summary>
    [DataContract]
    public class ResContact : IEquatable<ResContact>
    {
        /// <summary>
        /// Id takes part in equality like every other field, so two contacts with the same Id but a
        /// different Note are unequal.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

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
        /// The mobile number is split into area code and national number and kept apart from Phone.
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

        [DataMember(Name = "address_country", EmitDefaultValue = false)]
        public string AddressCountry { get; set; }

        /// <summary>
        /// Kept as the string the server sends and compared as text, so two spellings of the same
        /// date are unequal.
        /// </summary>
        [DataMember(Name = "birthday", EmitDefaultValue = false)]
        public string Birthday { get; set; }

        [DataMember(Name = "language_code", EmitDefaultValue = false)]
        public string LanguageCode { get; set; }

        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        /// <summary>
        /// Compared with lifted equality: null equals null, but null and false are unequal.
        /// </summary>
        [DataMember(Name = "editable", EmitDefaultValue = false)]
        public bool? Editable { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // An argument that is not a ResContact becomes null through as, so the result is
            // false.
            return this.Equals(input as ResContact);
        }

        /// <summary>
        /// Returns true if ResContact instances are equal
        /// </summary>
        /// <param name="input">Instance of ResContact to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResContact input)
        {
            // This is a reference check because ResContact defines no == operator; a null argument
            // is never equal.
            if (input == null)
                return false;

            // String == is ordinal and case-sensitive, so "Anna" and "anna" differ, and null
            // differs from "".
            return
                Id == input.Id &&
                Salutation == input.Salutation &&
                Title == input.Title &&
                FirstName == input.FirstName &&
                LastName == input.LastName &&
                CompanyName == input.CompanyName &&
                Email == input.Email &&
                MobileAreaCode == input.MobileAreaCode &&
                MobileNationalNumber == input.MobileNationalNumber &&
                Phone == input.Phone &&
                AddressStreet == input.AddressStreet &&
                AddressZip == input.AddressZip &&
                AddressCity == input.AddressCity &&
                AddressCountry == input.AddressCountry &&
                Birthday == input.Birthday &&
                LanguageCode == input.LanguageCode &&
                Note == input.Note &&
                Editable == input.Editable;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // HashCode mixes each field in the same order as Equals. Its seed varies per process,
            // so the result must not be stored or sent.
            var hash = new HashCode();
            hash.Add(Id);
            hash.Add(Salutation);
            hash.Add(Title);
            hash.Add(FirstName);
            hash.Add(LastName);
            hash.Add(CompanyName);
            hash.Add(Email);
            hash.Add(MobileAreaCode);
            hash.Add(MobileNationalNumber);
            hash.Add(Phone);
            hash.Add(AddressStreet);
            hash.Add(AddressZip);
            hash.Add(AddressCity);
            hash.Add(AddressCountry);
            hash.Add(Birthday);
            hash.Add(LanguageCode);
            hash.Add(Note);
            hash.Add(Editable);
            // Setting any property after the contact is used as a set member or dictionary key
            // changes this value, and the contact will then no longer be found.
            return hash.ToHashCode();
        }
    }
}
