/*
 * Hosts the app's main menu: a banner and two buttons that open the insert page or the search
 * page. Both click handlers first make sure the app-wide App.WebContent exists, creating it on
 * first use. If creating it fails, they show an alert instead of navigating.
 */
using System;
using System.Reflection;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.Net;
using DravaTia;
using DravaTia.Services;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {

        public MenuPage()
        {
            InitializeComponent();

            Title = "DravaTia";

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, so the navigation bar stays hidden when the user returns
            // to this page.
            NavigationPage.SetHasNavigationBar(this, false);
        }

        public ImageSource Banner => ImageSource.FromResource("DravaTia.banner.png", typeof(MenuPage).GetTypeInfo().Assembly);
          
        /// <summary>
        /// When the constructor throws, the assignment never happens and App.WebContent stays null,
        /// so the next click tries again.
        /// </summary>
        private bool SupplyWebContent()
        {
            if (App.WebContent != null) return true;

            try
            {
                App.WebContent = new WebContent();

                return true;

            } catch
            {
                return false;
            }

        }

        private async void Inserisci_Clicked(object sender, EventArgs e)
        {
            if (!SupplyWebContent())
            {
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
                return;
            }

            try
            {

                // The insert page receives the shared WebContent; a WebException from building or
                // pushing it shows the same alert.
                var page = new NewItemPageCausa(App.WebContent);

                await Navigation.PushAsync(page);

            } catch (WebException)
            {
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
            }


        }

        private async void Visualizza_Clicked(object sender, EventArgs e)
        {
            if (!SupplyWebContent())
            {
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
                return;
            }

            // The search page takes no WebContent, yet navigation still requires SupplyWebContent
            // to succeed.
            var page = new SearchItemPage();

            await Navigation.PushAsync(page);
        }

    }
}
