using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The booking widget settings with their texts in one language.
    /// </summary>
    [DataContract]
    public class ResAdminWidgetSettings
    {
        /// <summary>
        /// Language id of the texts.
        /// </summary>
        [DataMember(Name = "language", EmitDefaultValue = false)]
        public int? Language { get; set; }

        [DataMember(Name = "settings", EmitDefaultValue = false)]
        public AdminWidgetSettings Settings { get; set; }
    }
}
