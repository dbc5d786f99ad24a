using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Employee login at the gastronomy.
    /// </summary>
    [DataContract]
    public class ReqLogin
    {
        /// <summary>
        /// Gets or Sets Login
        /// </summary>
        [DataMember(Name = "login", EmitDefaultValue = false)]
        public string Login { get; set; }
    }
}
