using System;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// One line of a function block; for priced blocks Value is the quantity.
    /// </summary>
    [DataContract]
    public class ResFunctionBlockItem : IEquatable<ResFunctionBlockItem>
    {
        [DataMember(Name = "item_key", EmitDefaultValue = false)]
        public string ItemKey { get; set; }

        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        [DataMember(Name = "item_price", EmitDefaultValue = false)]
        public double? ItemPrice { get; set; }

        [DataMember(Name = "is_checked", EmitDefaultValue = false)]
        public bool? IsChecked { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ResFunctionBlockItem);
        }

        /// <summary>
        /// Returns true if ResFunctionBlockItem instances are equal
        /// </summary>
        /// <param name="input">Instance of ResFunctionBlockItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResFunctionBlockItem input)
        {
            if (input == null)
                return false;

            return
                ItemKey == input.ItemKey &&
                Value == input.Value &&
                Text == input.Text &&
                ItemPrice == input.ItemPrice &&
                IsChecked == input.IsChecked;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(ItemKey);
            hash.Add(Value);
            hash.Add(Text);
            hash.Add(ItemPrice);
            hash.Add(IsChecked);
            return hash.ToHashCode();
        }
    }
}
