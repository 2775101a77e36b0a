/*
 * Describes one flight of a Pratica as JSON data: its number, date, airline, ProgrVolo and the
 * VoloDisagiato flag. IsNVoli and the flag derived from it are client-side only and are never
 * serialized.
 */
using System;
using Newtonsoft.Json;
using DravaTia.Utils;

namespace DravaTia.Models
{
    public class Volo
    {
        private DateTime dataVolo;
        private bool dataVoloSetted;

        [JsonProperty("numeroVolo")]
        public string NumeroVolo { get; set; }

        [JsonProperty("dataVolo")]
        public DateTime? DataVolo
        {
            get
            {
                // Until a date is assigned, the getter returns the current time, so it never
                // yields null.
                return dataVoloSetted ? dataVolo : DateTime.Now;
            }
            set
            {
                // Assigning null throws InvalidOperationException from value.Value.
                dataVolo = value.Value;
                dataVoloSetted = true;
            }
        }

        [JsonProperty("compagniaAerea")]
        public CompagniaAerea CompagniaAerea { get; set; }
        [JsonProperty("progrVolo")]
        public int ProgrVolo { get; set; }
        [JsonProperty("voloDisagiato")]
        public bool VoloDisagiato { get; set; }

        [JsonIgnore]
        public bool IsNVoli { get; set; }
        [JsonIgnore]
        public bool IsNVoliAndDisagiato { get { return IsNVoli && VoloDisagiato; } }
    }
}
