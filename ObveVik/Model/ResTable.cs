using System;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A table. IdSelretor is its number in the table-sign (Aufsteller) system.
    /// </summary>
    [DataContract]
    public class ResTable : IEquatable<ResTable>
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "id_selretor", EmitDefaultValue = false)]
        public int? IdSelretor { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "max_capacity", EmitDefaultValue = false)]
        public int? MaxCapacity { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ResTable);
        }

        /// <summary>
        /// Returns true if ResTable instances are equal
        /// </summary>
        /// <param name="input">Instance of ResTable to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResTable input)
        {
            if (input == null)
                return false;

            return
                Id == input.Id &&
                IdSelretor == input.IdSelretor &&
                Name == input.Name &&
                MaxCapacity == input.MaxCapacity;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Id);
            hash.Add(IdSelretor);
            hash.Add(Name);
            hash.Add(MaxCapacity);
            return hash.ToHashCode();
        }
    }
}
