/*
 * Serialized and deserialized by member name; a null property is left out when serialized.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of changing the restaurant's details.
    /// </summary>
    [DataContract]
    public class ResAdminGastronomyChange
    {
        /// <summary>
        /// Null means no value was sent, which is not the same as false.
        /// </summary>
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        /// <summary>
        /// Its key is "message", not the "error_message" the other results use.
        /// </summary>
        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }
    }
}
