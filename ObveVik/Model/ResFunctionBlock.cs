using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One block of a function sheet (info, menu, timeline, drinks, equipment, billing, ...).
    /// Data holds the block's further fields as a JSON object of strings.
    /// </summary>
    [DataContract]
    public class ResFunctionBlock : IEquatable<ResFunctionBlock>
    {
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "title", EmitDefaultValue = false)]
        public string Title { get; set; }

        [DataMember(Name = "event_type", EmitDefaultValue = false)]
        public string EventType { get; set; }

        [DataMember(Name = "sort_order", EmitDefaultValue = false)]
        public int? SortOrder { get; set; }

        [DataMember(Name = "expected_guests", EmitDefaultValue = false)]
        public int? ExpectedGuests { get; set; }

        [DataMember(Name = "data", EmitDefaultValue = false)]
        public string Data { get; set; }

        [DataMember(Name = "items", EmitDefaultValue = false)]
        public List<ResFunctionBlockItem> Items { get; set; }

        [DataMember(Name = "total_amount", EmitDefaultValue = false)]
        public double? TotalAmount { get; set; }

        [DataMember(Name = "is_paid", EmitDefaultValue = false)]
        public bool? IsPaid { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ResFunctionBlock);
        }

        /// <summary>
        /// Returns true if ResFunctionBlock instances are equal
        /// </summary>
        /// <param name="input">Instance of ResFunctionBlock to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResFunctionBlock input)
        {
            if (input == null)
                return false;

            return
                Type == input.Type &&
                Title == input.Title &&
                EventType == input.EventType &&
                SortOrder == input.SortOrder &&
                ExpectedGuests == input.ExpectedGuests &&
                Data == input.Data &&
                (Items == input.Items || Items != null && input.Items != null && Items.SequenceEqual(input.Items)) &&
                TotalAmount == input.TotalAmount &&
                IsPaid == input.IsPaid;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Type);
            hash.Add(Title);
            hash.Add(EventType);
            hash.Add(SortOrder);
            hash.Add(ExpectedGuests);
            hash.Add(Data);
            hash.Add(TotalAmount);
            hash.Add(IsPaid);
            return hash.ToHashCode();
        }
    }
}
