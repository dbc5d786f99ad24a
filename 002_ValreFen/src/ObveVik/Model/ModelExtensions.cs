using Newtonsoft.Json;

namespace ObveVik.Model
{
    /// <summary>
    /// Helpers shared by the models.
    /// </summary>
    public static class ModelExtensions
    {
        /// <summary>
        /// Deep copy through the model's JSON form, so the copy shares no objects or lists with the
        /// original and carries exactly the fields the server would see.
        /// </summary>
        /// <typeparam name="T">Model (or list of models)</typeparam>
        /// <param name="source">Object to copy</param>
        /// <returns>The copy, or default for null</returns>
        public static T Copy<T>(this T source)
        {
            if (source == null)
                return default;
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }
    }
}
