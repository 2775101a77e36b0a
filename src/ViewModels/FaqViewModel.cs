/*
 * Exposes the FAQ list taken from the preloaded WebContent at construction; replacing Faqs later
 * raises no PropertyChanged.
 */
using System.Collections.Generic;
using DravaTia.Models;
using DravaTia.Services;
using Xamarin.Forms;

namespace DravaTia.ViewModels
{
    public class FaqViewModel : BaseViewModel
    {
        public IList<Faq> Faqs { get; set; }

        public FaqViewModel(WebContent webContent)
        {
            Faqs = webContent.Faqs;
        }

    }
}
