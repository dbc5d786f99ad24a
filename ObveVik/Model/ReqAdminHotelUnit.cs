using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A hotel unit to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminHotelUnit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminHotelUnit" /> class.
        /// </summary>
        public ReqAdminHotelUnit(string unitName = default, int? order = default)
        {
            this.UnitName = unitName;
            this.Order = order;
        }

        [DataMember(Name = "unit_name", EmitDefaultValue = false)]
        public string UnitName { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }
    }
}
