using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A text with placeholders to render as preview, filled from a reservation when one is given.
    /// </summary>
    [DataContract]
    public class ReqAdminTextPreview
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminTextPreview" /> class.
        /// </summary>
        public ReqAdminTextPreview(int? idReservation = default, int? contentType = default, int? idLanguage = default, string message = default, bool? isHtml = default)
        {
            this.IdReservation = idReservation;
            this.ContentType = contentType;
            this.IdLanguage = idLanguage;
            this.Message = message;
            this.IsHtml = isHtml;
        }

        [DataMember(Name = "id_reservation", EmitDefaultValue = false)]
        public int? IdReservation { get; set; }

        [DataMember(Name = "content_type", EmitDefaultValue = false)]
        public int? ContentType { get; set; }

        [DataMember(Name = "id_language", EmitDefaultValue = false)]
        public int? IdLanguage { get; set; }

        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }

        [DataMember(Name = "is_html", EmitDefaultValue = false)]
        public bool? IsHtml { get; set; }
    }
}
