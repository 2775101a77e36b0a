/*
 * A page that wraps the given web content in a PraticaViewModel, binds to it, and turns the
 * selections of two pickers into visibility flags for the delay inputs. The first picker decides
 * whether the baggage picker is shown, and for a cancelled flight it switches to an hours and
 * minutes delay. The second picker chooses between a delay in days, a delay in hours and minutes,
 * or no delay. NextStep validates the pratica and moves to the flights page with the same view
 * model, while PreviousStep goes back.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DravaTia.Models;
using DravaTia.ViewModels;
using DravaTia.Services;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewItemPageCausa : ContentPage
    {
        /// <summary>
        /// Holds the same instance as BindingContext, and NextStep reads the pratica data from it.
        /// </summary>
        public PraticaViewModel PraticaViewModel { get; set; }

        public NewItemPageCausa(WebContent webContent)
        {
            // Must run before the handlers below are attached, because it creates CausaSelect and
            // CausaBagaglioSelect.
            InitializeComponent();
            var praticaViewModel = new PraticaViewModel(webContent);
            BindingContext = PraticaViewModel = praticaViewModel;

            // PropertyChanged fires for any picker property, not just SelectedItem, so this logic
            // reruns often; each run only reassigns flags from the current selection.
            this.CausaSelect.PropertyChanged += (sender, e) =>
            {
                // SelectedItem must be a Causa or null, otherwise the cast throws.
                var causaSelected = (Causa)((Picker)sender).SelectedItem;
                if (causaSelected != null)
                {
                    // For example, choosing a BAGAGLIO_MAIN cause shows the baggage picker, and
                    // any other cause hides it.
                    praticaViewModel.IsCausaBagaglioVisible =
                        causaSelected.CausaSpeciale == CausaSpecialeType.BAGAGLIO_MAIN;
                    switch (causaSelected.CausaSpeciale)
                    {
                        case CausaSpecialeType.BAGAGLIO_MAIN:
                            break;
                        case CausaSpecialeType.DAYS_DELAY:
                            break;
                        case CausaSpecialeType.NO_DELAY:
                            break;
                        case CausaSpecialeType.NORMAL:
                            break;
                        case CausaSpecialeType.OVERBOOKING:
                            break;
                        case CausaSpecialeType.PONTE_VOLO:
                            break;
                        // Only this case changes the delay flags here, so other causes keep
                        // whatever flags were set last, for example by the baggage picker.
                        case CausaSpecialeType.VOLO_CANCELLATO:
                            praticaViewModel.IsOreMinutiRitardoVisible = true;
                            praticaViewModel.IsGiorniRitardoVisible = false;
                            praticaViewModel.IsRitardoVisible = true;
                            break;
                        default:
                            break;
                    }
                }
                else
                    praticaViewModel.IsCausaBagaglioVisible = false;
            };

            // The baggage cause picks the delay mode: days, none, or hours and minutes.
            this.CausaBagaglioSelect.PropertyChanged += (sender, e) =>
            {
                var causaBagaglioSelected = (Causa)((Picker)sender).SelectedItem;
                if (causaBagaglioSelected != null)
                {
                    switch (causaBagaglioSelected.CausaSpeciale)
                    {
                        case CausaSpecialeType.BAGAGLIO_MAIN:
                            break;
                        case CausaSpecialeType.DAYS_DELAY:
                            // A delay in days replaces the hours and minutes inputs.
                            praticaViewModel.IsOreMinutiRitardoVisible = false;
                            praticaViewModel.IsGiorniRitardoVisible = true;
                            praticaViewModel.IsRitardoVisible = true;
                            break;
                        case CausaSpecialeType.NO_DELAY:
                            // Hides the whole delay section.
                            praticaViewModel.IsOreMinutiRitardoVisible = false;
                            praticaViewModel.IsGiorniRitardoVisible = false;
                            praticaViewModel.IsRitardoVisible = false;
                            break;
                        case CausaSpecialeType.NORMAL:
                            break;
                        case CausaSpecialeType.OVERBOOKING:
                            break;
                        case CausaSpecialeType.PONTE_VOLO:
                            break;
                        case CausaSpecialeType.VOLO_CANCELLATO:
                            break;
                        case CausaSpecialeType.NO:
                            praticaViewModel.IsOreMinutiRitardoVisible = true;
                            praticaViewModel.IsGiorniRitardoVisible = false;
                            praticaViewModel.IsRitardoVisible = true;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Clearing the baggage selection goes back to the hours and minutes layout,
                    // the same as NO.
                    praticaViewModel.IsOreMinutiRitardoVisible = true;
                    praticaViewModel.IsGiorniRitardoVisible = false;
                    praticaViewModel.IsRitardoVisible = true;
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the bar stays hidden even when the page is shown again
            // after navigating back.
            NavigationPage.SetHasNavigationBar(this, false);
        }

        

        async void NextStep(System.Object sender, System.EventArgs e)
        {
            // The check uses both the pratica and the number of flights, and any errors are shown
            // as one alert message.
            var validationResult = ValidatorService.CausaCheck(PraticaViewModel.Pratica, PraticaViewModel.NumeroVoli);

            if (validationResult.HasErrors)
            {
                await DisplayAlert("Attenzione", validationResult.ErrorMessage(), "OK");
            }
            else
            {
                // Passes this view model on, so the next page keeps editing the same pratica.
                await Navigation.PushAsync(new NewItemPageVoli(PraticaViewModel));
            }


        }

        async void PreviousStep(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }

        public ImageSource Banner
        {
            // A new ImageSource is built from this assembly's embedded resource on every read, and
            // the name must match the embedded resource name exactly.
            get { return ImageSource.FromResource("DravaTia.banner.png", typeof(NewItemPageCausa).GetTypeInfo().Assembly); }
        }

    }
}
