/*
 * Collects the personal-details step of a multi-page flow: the next button validates the shared
 * view model's Anagrafica data, then either shows its errors or pushes the summary page with the
 * same view model, while back pops this page.
 */
using System;
using System.Reflection;
using DravaTia.Models;
using DravaTia.Services;
using DravaTia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewItemPageAnagrafica : ContentPage
    {
        public PraticaViewModel PraticaViewModel { get; set; }

        public NewItemPageAnagrafica(PraticaViewModel praticaViewModel)
        {
            InitializeComponent();
            // Return in the name field moves focus to surname, and from surname to mail.
            Name.ReturnCommand = new Command(() => Surname.Focus());
            Surname.ReturnCommand = new Command(() => Mail.Focus());
            // Passing one instance onward lets later pages see edits made here.
            BindingContext = PraticaViewModel = praticaViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            NavigationPage.SetHasNavigationBar(this, false);
        }

        async void NextStep(object sender, EventArgs e)
        {
            ValidationResult result = ValidatorService.AnagraficaCheck(PraticaViewModel.Pratica.Anagrafica);

            if (result.HasErrors)
            {
                // The page stays put until the errors are corrected.
                await DisplayAlert("Attenzione", result.ErrorMessage(), "OK");
            }
            else
            {
                await Navigation.PushAsync(new NewItemPageRiepilogo(PraticaViewModel));
            }
        }

        async void PreviousStep(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        public ImageSource Banner
        {
            get
            {
                // Read from an embedded resource in this page's own assembly.
                return ImageSource.FromResource("DravaTia.banner.png", typeof(NewItemPageAnagrafica).GetTypeInfo().Assembly);
            }
        }
    }
}
