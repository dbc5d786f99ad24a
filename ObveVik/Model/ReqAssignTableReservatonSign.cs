using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ObveVik.Model {
    /// <summary>
    /// Request body that assigns a reservation sign to a table. Newtonsoft.Json writes only the
    /// DataMember properties, under their snake_case names, and leaves out null ones.
    /// </summary>
    [DataContract]
    public class ReqAssignTableReservatonSign : IEquatable<ReqAssignTableReservatonSign>, IValidatableObject {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAssignTableReservatonSign" /> class.
        /// </summary>
        /// <param name="aufstellerUuid">Die UUID des Admins (optional, wenn Default Admin existiert).</param>
        /// <param name="tableId">Die ID des Tisches, dem das Schild zugewiesen werden soll.</param>
        public ReqAssignTableReservatonSign(string aufstellerUuid = default(string), string tableId = default(string)) {
            // Both values are stored unchanged. An omitted aufstellerUuid stays null and is left
            // out of the JSON, which the parameter doc allows when a default admin exists.
            this.AufstellerUuid = aufstellerUuid;
            this.TableId = tableId;
        }
        
        /// <summary>
        /// Die UUID des Admins (optional, wenn Default Admin existiert)
        /// </summary>
        /// <value>Die UUID des Admins (optional, wenn Default Admin existiert)</value>
        [DataMember(Name="aufsteller_uuid", EmitDefaultValue=false)]
        public string AufstellerUuid { get; set; }
        /// <summary>
        /// Die ID des Tisches, dem das Schild zugewiesen werden soll
        /// </summary>
        /// <value>Die ID des Tisches, dem das Schild zugewiesen werden soll</value>
        [DataMember(Name="table_id", EmitDefaultValue=false)]
        public string TableId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            var sb = new StringBuilder();
            sb.Append("class ReqAssignTableReservatonSign {\n");
            sb.Append("  AufstellerUuid: ").Append(AufstellerUuid).Append("\n");
            sb.Append("  TableId: ").Append(TableId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

      /// <summary>
      /// Returns the JSON string presentation of the object
      /// </summary>
      /// <returns>JSON string presentation of the object</returns>
      public virtual string ToJson() {
        return JsonConvert.SerializeObject(this, Formatting.Indented);
      }

      /// <summary>
      /// Returns true if objects are equal
      /// </summary>
      /// <param name="input">Object to be compared</param>
      /// <returns>Boolean</returns>
      public override bool Equals(object input) {
        return this.Equals(input as ReqAssignTableReservatonSign);
      }

      /// <summary>
      /// Returns true if ReqAssignTableReservatonSign instances are equal
      /// </summary>
      /// <param name="input">Instance of ReqAssignTableReservatonSign to be compared</param>
      /// <returns>Boolean</returns>
      public bool Equals(ReqAssignTableReservatonSign input) {
        if (input == null)
          return false;

        // Two nulls are equal; otherwise the IDs compare ordinally and case-sensitively, so one
        // UUID written in upper and in lower case counts as two.
        return 
          (
            this.AufstellerUuid == input.AufstellerUuid ||
            (this.AufstellerUuid != null &&
            this.AufstellerUuid.Equals(input.AufstellerUuid))
          ) && 
          (
            this.TableId == input.TableId ||
            (this.TableId != null &&
            this.TableId.Equals(input.TableId))
          );
      }

    /// <summary>
    /// Gets the hash code
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode() {
      // String hashes are randomized per process, so this value changes between runs and must not
      // be stored.
      unchecked { // Overflow is fine, just wrap
        int hashCode = 41;
        if (this.AufstellerUuid != null)
          hashCode = hashCode * 59 + this.AufstellerUuid.GetHashCode();
        if (this.TableId != null)
          hashCode = hashCode * 59 + this.TableId.GetHashCode();
        return hashCode;
      }
    }

      /// <summary>
      /// To validate all properties of the instance
      /// </summary>
      /// <param name="validationContext">Validation context</param>
      /// <returns>Validation Result</returns>
      IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext) {
        // Yields nothing, so every instance passes validation, even one without a TableId.
        yield break;
      }
  }
}
