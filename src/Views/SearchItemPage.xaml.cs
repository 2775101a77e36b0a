/*
 * Runs a search from this page. It checks the two entered values, runs the view model's search off
 * the UI thread, and on success pushes a detail page that receives the same view model. Otherwise
 * it shows the returned message. One view model is created in the constructor and used as the
 * binding context, so the click handler reads whatever the user typed through it.
 */
namespace DravaTia.Views
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using DravaTia.ViewModels;
    using DravaTia.Services;
    using System.Reflection;
    using System.Threading.Tasks;
    using DravaTia.Utils;
    using DravaTia.Models;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchItemPage : ContentPage
    {
        private SearchItemViewModel searchItemViewModel;

        public SearchItemPage()
        {
            InitializeComponent();
            // The instance is kept in a field so that the click handler and ItemDetailPage both
            // work with the same bound values.
            searchItemViewModel = new SearchItemViewModel();
            BindingContext = searchItemViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The navigation bar is hidden each time the page appears, so going back relies on
            // PreviousStep popping this page.
            NavigationPage.SetHasNavigationBar(this, false);
        }

        async void Cerca_Clicked(object sender, EventArgs e)
        {
            ValidationResult validationResult = ValidatorService.SearchCheck(searchItemViewModel.CodicePratica, searchItemViewModel.Mail);

            // Invalid input stops here, before any search is queued.
            if(validationResult.HasErrors)
            {
                await DisplayAlert("Attenzione", validationResult.ErrorMessage(), "OK");
                return;
            }

            // Task.Run keeps the search off the UI thread. The awaited continuation resumes on the
            // UI context, so the navigation or alert below runs there.
            Esito<Pratica> esitoPratica = await Task.Run(() =>
             {
                 return this.searchItemViewModel.SearchPratica();
             });

            if(esitoPratica.Success)
            {
                await Navigation.PushAsync(new ItemDetailPage(searchItemViewModel));
            }
            else
            {
                await DisplayAlert("Operazione non eseguita", esitoPratica.Message, "OK");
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
                // The resource name must match the embedded resource's manifest name in this
                // page's assembly.
                return ImageSource.FromResource("DravaTia.banner.png", typeof(SearchItemPage).GetTypeInfo().Assembly);
            }
        }
    }
}
