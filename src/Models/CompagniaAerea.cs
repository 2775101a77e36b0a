/*
 * Maps an airline's id, RagioneSociale and CodiceCompagnia from JSON. VoliCheck requires every
 * Volo to reference one.
 */
using Newtonsoft.Json;

namespace DravaTia.Models
{
    public class CompagniaAerea
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("ragioneSociale")]
        public string RagioneSociale { get; set; }
        [JsonProperty("codiceCompagnia")]
        public string CodiceCompagnia { get; set; }

        public override string ToString()
        {
            // Converting to text yields RagioneSociale.
            return RagioneSociale;
        }
    }
}
