/*
 * Contract page bound to the PraticaViewModel the caller passes in, so it shows that same shared
 * instance.
 */
using DravaTia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaTia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContractPage : ContentPage
    {
		public ContractPage (PraticaViewModel praticaViewModel)
		{
			InitializeComponent ();
            this.BindingContext = praticaViewModel;
		}
	}
}
