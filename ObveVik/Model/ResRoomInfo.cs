using System;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A room as named in a reservation's room preference.
    /// </summary>
    [DataContract]
    public class ResRoomInfo : IEquatable<ResRoomInfo>
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ResRoomInfo);
        }

        /// <summary>
        /// Returns true if ResRoomInfo instances are equal
        /// </summary>
        /// <param name="input">Instance of ResRoomInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResRoomInfo input)
        {
            if (input == null)
                return false;

            return
                Id == input.Id &&
                Name == input.Name;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Id);
            hash.Add(Name);
            return hash.ToHashCode();
        }
    }
}
