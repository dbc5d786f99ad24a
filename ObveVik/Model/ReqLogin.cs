using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Employee login at the gastronomy.
    /// </summary>
    [DataContract]
    public class ReqLogin
    {
        [DataMember(Name = "login", EmitDefaultValue = false)]
        public string Login { get; set; }
    }
}
