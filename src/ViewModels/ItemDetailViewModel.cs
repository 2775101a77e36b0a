/*
 * Exposes one Pratica as Item, assigned by callers after construction.
 */
using DravaTia.Models;

namespace DravaTia.ViewModels
{
    public class ItemDetailViewModel : BaseViewModel
    {
        public Pratica Item { get; set; }
        public ItemDetailViewModel(Pratica item = null)
        {
        }
    }
}
