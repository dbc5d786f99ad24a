using System;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The note of a day. Equal notes have the same date, text and splash.
    /// </summary>
    [DataContract]
    public class ResNote : IEquatable<ResNote>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResNote" /> class.
        /// </summary>
        /// <param name="date">Date.</param>
        /// <param name="text">Text.</param>
        /// <param name="splash">Splash.</param>
        public ResNote(string date = default, string text = default, bool? splash = default)
        {
            this.Date = date;
            this.Text = text;
            this.Splash = splash;
        }

        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        [DataMember(Name = "splash", EmitDefaultValue = false)]
        public bool? Splash { get; set; }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ResNote);
        }

        /// <summary>
        /// Returns true if ResNote instances are equal
        /// </summary>
        /// <param name="input">Instance of ResNote to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResNote input)
        {
            if (input == null)
                return false;

            return
                Date == input.Date &&
                Text == input.Text &&
                Splash == input.Splash;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Date);
            hash.Add(Text);
            hash.Add(Splash);
            return hash.ToHashCode();
        }
    }
}
