/*
 * Fetches the cause list, contract terms, privacy notice, FAQs and contacts through RestService
 * during construction. The five calls start together on the thread pool. The constructor then
 * blocks on each one in turn, so construction lasts as long as the slowest call. The readonly
 * fields are fixed afterwards.
 */
using System;
using System.Threading.Tasks;
using DravaTia.Models;

namespace DravaTia.Services
{
    public class WebContent
    {
        public readonly System.Collections.Generic.IList<Causa> Cause;
        public readonly string CondizioniContrattuali;
        public readonly string InformativaPrivacy;
        public readonly System.Collections.Generic.IList<Faq> Faqs;
        public readonly string Contatti;

        public WebContent()
        {

            RestService restService = new RestService();

            var causeTask = Task.Run(() => restService.GetCause());
            // Only the first element of the returned collection is kept, so an empty result makes
            // this task fault.
            var condizioniContrattualiTask = Task.Run(() => restService.GetCondizioniContrattuali()[0]);
            var informativaPrivacyTask = Task.Run(() => restService.GetInformativaPrivacy()[0]);
            var faqsTask = Task.Run(() => restService.GetFaqs());
            var contattiTask = Task.Run(() => restService.GetContatti()[0]);

            this.Cause = WaitAndGet(causeTask);
            this.CondizioniContrattuali = WaitAndGet(condizioniContrattualiTask);
            this.InformativaPrivacy = WaitAndGet(informativaPrivacyTask);
            this.Faqs = WaitAndGet(faqsTask);
            this.Contatti = WaitAndGet(contattiTask);
        }

        private T WaitAndGet<T>(Task<T> task)
        {
            // Wait throws AggregateException if the task faulted, so any failed call stops
            // construction of WebContent.
            task.Wait();
            if (task.IsFaulted)
            {
                throw task.Exception;
            }

            return task.Result;
        }
    }
}
