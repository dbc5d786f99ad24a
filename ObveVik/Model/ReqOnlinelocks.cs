using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Several online locks created at once.
    /// </summary>
    [DataContract]
    public class ReqOnlinelocks
    {
        [DataMember(Name = "locks", EmitDefaultValue = false)]
        public List<ReqOnlinelock> Locks { get; set; }
    }
}
