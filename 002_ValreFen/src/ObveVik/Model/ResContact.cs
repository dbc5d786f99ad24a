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
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Salutation
        /// </summary>
        [DataMember(Name = "salutation", EmitDefaultValue = false)]
        public string Salutation { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [DataMember(Name = "title", EmitDefaultValue = false)]
        public string Title { get; set; }

        /// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        [DataMember(Name = "first_name", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or Sets LastName
        /// </summary>
        [DataMember(Name = "last_name", EmitDefaultValue = false)]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or Sets CompanyName
        /// </summary>
        [DataMember(Name = "company_name", EmitDefaultValue = false)]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        /// <summary>
        /// Gets or Sets MobileAreaCode
        /// </summary>
        [DataMember(Name = "mobile_area_code", EmitDefaultValue = false)]
        public string MobileAreaCode { get; set; }

        /// <summary>
        /// Gets or Sets MobileNationalNumber
        /// </summary>
        [DataMember(Name = "mobile_national_number", EmitDefaultValue = false)]
        public string MobileNationalNumber { get; set; }

        /// <summary>
        /// Gets or Sets Birthday
        /// </summary>
        [DataMember(Name = "birthday", EmitDefaultValue = false)]
        public string Birthday { get; set; }

        /// <summary>
        /// Gets or Sets LanguageCode
        /// </summary>
        [DataMember(Name = "language_code", EmitDefaultValue = false)]
        public string LanguageCode { get; set; }

        /// <summary>
        /// Gets or Sets Note
        /// </summary>
        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        /// <summary>
        /// Gets or Sets Editable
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
            return this.Equals(input as ResContact);
        }

        /// <summary>
        /// Returns true if ResContact instances are equal
        /// </summary>
        /// <param name="input">Instance of ResContact to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResContact input)
        {
            if (input == null)
                return false;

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
            hash.Add(Birthday);
            hash.Add(LanguageCode);
            hash.Add(Note);
            hash.Add(Editable);
            return hash.ToHashCode();
        }

        /// <summary>
        /// The fields the server takes when the contact is stored.
        /// </summary>
        /// <returns>ReqContact</returns>
        public ReqContact ToReqContact()
        {
            return new ReqContact
            {
                Salutation = Salutation,
                Title = Title,
                FirstName = FirstName,
                LastName = LastName,
                CompanyName = CompanyName,
                Email = Email,
                MobileAreaCode = MobileAreaCode,
                MobileNationalNumber = MobileNationalNumber,
                Birthday = Birthday,
                LanguageCode = LanguageCode,
                Note = Note
            };
        }
    }
}
