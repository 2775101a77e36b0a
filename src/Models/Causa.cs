/*
 * Defines a cause as JSON data: an id, a name, a NumeroVoliType mode and a CausaSpecialeType kind.
 * IsNVoli is derived and is true only for _N. ValidatorService.CausaCheck reads it to decide
 * whether a positive flight count is required.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Xamarin.Forms;

namespace DravaTia.Models
{
    public enum NumeroVoliType
    {
        _1,
        _N,
        _B
    }

    public enum CausaSpecialeType
    {
        NO,

        NO_DELAY,

        DAYS_DELAY,
        BAGAGLIO_MAIN,
        NORMAL,
        OVERBOOKING,
        PONTE_VOLO,
        VOLO_CANCELLATO
    }

    public class Causa
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("numeroVoli")]
        public NumeroVoliType NumeroVoli { get; set; }

        [JsonProperty("causaSpeciale")]
        public CausaSpecialeType CausaSpeciale { get; set; }
        public bool IsNVoli { get { return NumeroVoli == NumeroVoliType._N; } }

        public override string ToString()
        {
            // Returning Nome makes a Causa appear as its name wherever it is converted to text.
            return Nome;
        }
    }
}
