/*
 * A summary page that binds to a PraticaViewModel it shares with the pages it navigates to. From
 * here the user can open the contract conditions, go back one page, or confirm. Confirming
 * validates the model's Pratica, sends it through the view model's RestService on a background
 * thread, and reports the result. On success it resets the model and returns to the root page.
 */
using CardViewNetStandard;
using LabelHtml.Forms.Plugin.Abstractions;
using DravaTia.Models;
using System;
using System.Net;
using System.Reflection;
using DravaTia.Services;
using DravaTia.Utils;
using DravaTia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Color = Xamarin.Forms.Color;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewItemPageRiepilogo : ContentPage
    {
        private PraticaViewModel PraticaViewModel { get; set; }

        public ImageSource Banner => ImageSource.FromResource("DravaTia.banner.png", typeof(NewItemPageRiepilogo).GetTypeInfo().Assembly);

        public NewItemPageRiepilogo(PraticaViewModel praticaViewModel)
        {
            InitializeComponent();
            // The one view model instance is the binding source and the object later validated,
            // sent and reset.
            BindingContext = PraticaViewModel = praticaViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        private async void TapCondizioniContrattuali_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ContractPage(PraticaViewModel));
        }

        async void Conferma_Clicked(object sender, EventArgs e)
        {
            // Validation runs before any network call; if it finds errors, an alert shows them and
            // nothing is sent.
            var check = ValidatorService.AllCheck(PraticaViewModel.Pratica);
            if (check.HasErrors)
            {
                await DisplayAlert("Attenzione", check.ErrorMessage(), "OK");
                return;   
            }

            try {
                // Task.Run keeps the insert off the UI thread while the handler awaits its result.
                var risultatoInsert = await Task.Run(() => { 
                    return PraticaViewModel.RestService.InsertPratica(PraticaViewModel.Pratica); 
                });

                if (risultatoInsert.Success)
                {
                    await DisplayAlert("Operazione eseguita", risultatoInsert.Message, "OK");
                    // The model is reset only after a successful insert, so after a failure its
                    // data remains for another attempt.
                    PraticaViewModel.Reset();
                    await Navigation.PopToRootAsync();
                }
                else
                    await DisplayAlert("Operazione non eseguita", risultatoInsert.Message, "OK");

            } catch (WebException) { 
                
                // Only WebException is caught here; other exceptions from the insert leave the
                // async void handler.
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
            }

        }

        private async void PreviousStep(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }


    }
}
