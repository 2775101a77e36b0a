/*
 * A wizard step that shows the flights generated by the view model and lets the user choose an
 * airline for each one through an auto-suggest box backed by a remote lookup. The view model
 * passed in serves as the binding context, supplies the service for the lookups, and is handed on
 * unchanged to the next page. The page moves forward only when validation of the Pratica passes;
 * the back button pops the page.
 */
using DravaTia.Models;
using DravaTia.Services;
using DravaTia.ViewModels;
using dotMorten.Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewItemPageVoli : ContentPage
    {

        public PraticaViewModel PraticaViewModel { get; set; }

        public NewItemPageVoli(PraticaViewModel praticaViewModel)
        {
            InitializeComponent();
            // The flights are requested once, when the page is built, and copied into a new
            // collection that the list shows.
            var voli = new ObservableCollection<Volo>(praticaViewModel.GeneraVoli());
            VoliList.ItemsSource = voli;
            BindingContext = PraticaViewModel = praticaViewModel;
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs every time the page appears, including on return from the next step, so
            // the bar stays hidden.
            NavigationPage.SetHasNavigationBar(this, false);
        }

        private async void AutoSuggestBox_TextChanged(AutoSuggestBox sender, AutoSuggestBoxTextChangedEventArgs args)
        {
            if (args.Reason == AutoSuggestionBoxTextChangeReason.UserInput)
            {
                string filter = sender.Text;
                // Each keystroke issues a request; a reply for text that has changed since is
                // dropped, so it cannot replace the suggestions for the current text.
                try
                {
                    var compagnie = await PraticaViewModel.RestService.GetCompagnie(filter);
                    if (sender.Text == filter)
                        sender.ItemsSource = new ObservableCollection<CompagniaAerea>(compagnie);
                }
                catch (WebException)
                {
                    await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
                }
            }
            else if (args.Reason == AutoSuggestionBoxTextChangeReason.SuggestionChosen)
            {
                // Picking a suggestion also changes the text, so this branch runs no lookup and
                // only drops focus.
                sender.Unfocus();
            }
        }

        private void AutoSuggestBox_SuggestionChosen(AutoSuggestBox sender, AutoSuggestBoxSuggestionChosenEventArgs e)
        {
            // Each suggestion box sits in a list row whose binding context is that row's flight,
            // so the chosen airline goes to that flight.
            var volo = sender.BindingContext as Volo;
            volo.CompagniaAerea = e.SelectedItem as CompagniaAerea;
        } 

        private async void NextStep(object sender, EventArgs e)
        {
            ValidationResult result = ValidatorService.VoliCheck(PraticaViewModel.Pratica);
            if (result.HasErrors)
            {
                // When validation fails, the page shows the error message and stays on this step.
                await DisplayAlert("Attenzione", result.ErrorMessage(), "OK");
                return;
            }
            await Navigation.PushAsync(new NewItemPageAnagrafica(PraticaViewModel));
        }

        private async void PreviousStep(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Loaded as an embedded resource from the assembly that holds this page.
        /// </summary>
        public ImageSource Banner => ImageSource.FromResource("DravaTia.banner.png", typeof(NewItemPageVoli).GetTypeInfo().Assembly);

    }
}
