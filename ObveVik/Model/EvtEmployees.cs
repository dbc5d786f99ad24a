using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload that carries only a client id, serialized as client_id. Equality and hashing
    /// depend on ClientId alone. An EvtEmployees never equals an EvtFlags with the same id, because
    /// the cast in Equals yields null for the other type.
    /// </summary>
    [DataContract]
    public class EvtEmployees : IEquatable<EvtEmployees>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvtEmployees" /> class.
        /// </summary>
        /// <param name="clientId">ClientId.</param>
        public EvtEmployees(string clientId = default)
        {
            this.ClientId = clientId;
        }

        /// <summary>
        /// Gets or Sets ClientId
        /// </summary>
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class EvtEmployees {\n");
            // A null ClientId prints as an empty value after the label.
            sb.Append("  ClientId: ").Append(ClientId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // A null ClientId is omitted because of EmitDefaultValue = false, which gives "{}". An
            // empty string is still written as "client_id": "".
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as EvtEmployees);
        }

        /// <summary>
        /// Returns true if EvtEmployees instances are equal
        /// </summary>
        /// <param name="input">Instance of EvtEmployees to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(EvtEmployees input)
        {
            if (input == null)
                return false;

            // Uses an ordinal, case-sensitive comparison. Two null ids are equal, but a null id
            // and an empty id are not.
            return
                (
                    this.ClientId == input.ClientId ||
                    (this.ClientId != null &&
                    this.ClientId.Equals(input.ClientId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // A null id gives 41. Otherwise the result is 41 * 59 + the string's hash, which
                // varies between processes, so it must not be persisted.
                int hashCode = 41;
                if (this.ClientId != null)
                    hashCode = hashCode * 59 + this.ClientId.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }
}
