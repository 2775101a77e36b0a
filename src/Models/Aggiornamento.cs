/*
 * Holds one JSON update entry with its text and date. The date string is parsed by Newtonsoft's
 * IsoDateTimeConverter, so it arrives in ISO 8601 form.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DravaTia.Models
{
    public class Aggiornamento
    {
        [JsonProperty("testoAggiornamento")]
        public string TestoAggiornamento { get; set; }
        [JsonProperty("dataAggiornamento")]
        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime DataAggiornamento { get; set; }
    }
}
