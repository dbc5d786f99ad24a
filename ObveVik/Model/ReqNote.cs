using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Text of the note of a day; Splash shows it as a pop-up when the day is opened.
    /// </summary>
    [DataContract]
    public class ReqNote
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqNote" /> class.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="splash">Splash.</param>
        public ReqNote(string text = default, bool? splash = default)
        {
            this.Text = text;
            this.Splash = splash;
        }

        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        [DataMember(Name = "splash", EmitDefaultValue = false)]
        public bool? Splash { get; set; }
    }
}
