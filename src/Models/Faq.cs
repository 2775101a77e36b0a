/*
 * Carries one FAQ entry from JSON: id, question, answer and the integer Progr. WebContent loads a
 * list of these into its Faqs field.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace DravaTia.Models
{
    public class Faq
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("question")]
        public string Question { get; set; }
        [JsonProperty("answer")]
        public string Answer { get; set; }
        [JsonProperty("progr")]
        public int Progr { get; set; }

    }
}
