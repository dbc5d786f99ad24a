using System;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A flag (label with colour) set on reservations.
    /// </summary>
    [DataContract]
    public class ResFlag : IEquatable<ResFlag>
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "label", EmitDefaultValue = false)]
        public string Label { get; set; }

        [DataMember(Name = "color", EmitDefaultValue = false)]
        public string Color { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ResFlag);
        }

        /// <summary>
        /// Returns true if ResFlag instances are equal
        /// </summary>
        /// <param name="input">Instance of ResFlag to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResFlag input)
        {
            if (input == null)
                return false;

            return
                Id == input.Id &&
                Label == input.Label &&
                Color == input.Color;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Id);
            hash.Add(Label);
            hash.Add(Color);
            return hash.ToHashCode();
        }
    }
}
