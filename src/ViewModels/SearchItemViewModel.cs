/*
 * Looks up a Pratica by code and mail through the REST service and exposes its delay and
 * visibility flags for display.
 */
using DravaTia.Models;
using DravaTia.Utils;
using Xamarin.Forms;

namespace DravaTia.ViewModels
{
    public class SearchItemViewModel : BaseViewModel
    {
        public string CodicePratica { get; set; }
        public string Mail { get; set; }

        public Pratica Pratica { get; set; }

        public Esito<Pratica> SearchPratica()
        {
            // Pratica is replaced only on success; the Esito is returned either way so the caller
            // can show its Message.
            var esito = this.RestService.GetPratica(CodicePratica, Mail);
            if (esito.Success)
            {
                this.Pratica = esito.Value;
            }
            return esito;
        }

        /// <summary>
        /// These read Pratica.Causa, so they need a Pratica with a cause first; minutes split as in
        /// the form, for example 130 gives 2 hours and 10 minutes.
        /// </summary>
        public bool IsOreMinutiRitardoVisible => Pratica.Causa.CausaSpeciale == CausaSpecialeType.NO;
        public bool IsGiorniRitardoVisible => Pratica.Causa.CausaSpeciale == CausaSpecialeType.DAYS_DELAY;
        public bool IsRitardoVisible => Pratica.Causa.CausaSpeciale != CausaSpecialeType.NO_DELAY;
        public int OreRitardo => Pratica.MinutiRitardo / 60;
        public int MinutiRitardo => Pratica.MinutiRitardo % 60;
        public int GiorniRitardo => Pratica.GiorniRitardo;
    }
}
