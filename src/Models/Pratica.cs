/*
 * Gathers everything ValidatorService.AllCheck inspects into one JSON-mapped object: the cause,
 * the delays, the personal data, the flights and the two acceptance flags. The constructor sets
 * only Anagrafica and Note, so Voli and Aggiornamenti stay null until they are assigned or
 * deserialized.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DravaTia.Models
{
    public class Pratica
    {
        public Pratica()
        {
            this.Anagrafica = new Anagrafica();
            this.Note = "";
        }

        /// <summary>
        /// Left out of the serialized JSON while it is null.
        /// </summary>
        [JsonProperty("codicePratica", NullValueHandling = NullValueHandling.Ignore)]
        public string CodicePratica { get; set; }

        [JsonProperty("causa")]
        public Causa Causa
        {
            get
            {
                return causa;
            }
            set
            {
                causa = value;
            }
        }

        [JsonProperty("minutiRitardo")]
        public int MinutiRitardo { get; set; }
        [JsonProperty("giorniRitardo")]
        public int GiorniRitardo { get; set; }
        [JsonProperty("anagrafica")]
        public Anagrafica Anagrafica { get; set; }
        [JsonProperty("note")]
        public string Note { get; set; }

        /// <summary>
        /// VoliCheck reads Voli.Count, so this list must be non-null before validation.
        /// </summary>
        [JsonProperty("voli")]
        public List<Volo> Voli { get; set; }

        [JsonProperty("aggiornamenti")]
        public List<Aggiornamento> Aggiornamenti { get; set; }


        [JsonProperty("accContratto")]
        public bool AccContratto { get; set; }
        [JsonProperty("accPrivacy")]
        public bool AccPrivacy { get; set; }


        /// <summary>
        /// Newtonsoft serializes public fields too, and this backing field has the same name as the
        /// JSON key causa that the Causa property uses; JsonIgnore keeps it out of serialization.
        /// </summary>
        [JsonIgnore]
        public Causa causa;

    }
}
