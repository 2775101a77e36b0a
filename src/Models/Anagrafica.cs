/*
 * Holds three strings bound to the JSON keys nome, cognome and mail;
 * ValidatorService.AnagraficaCheck validates all three.
 */
using Newtonsoft.Json;
using DravaTia.Utils;

namespace DravaTia.Models
{
    public class Anagrafica
    {
        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("cognome")]
        public string Cognome { get; set; }

        [JsonProperty("mail")]
        public string Mail { get; set; }
    }
}
