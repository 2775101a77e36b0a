/*
 * Copies the contacts text from the preloaded WebContent once, at construction; later changes to
 * Contacts raise no PropertyChanged.
 */
using DravaTia.Models;
using DravaTia.Services;
using Xamarin.Forms;

namespace DravaTia.ViewModels
{
    public class ContactsVewModel : BaseViewModel
    {

        public string Contacts { get; set; }

        public ContactsVewModel(WebContent webContent)
        {
            Contacts = webContent.Contatti;
        }
    }
}
