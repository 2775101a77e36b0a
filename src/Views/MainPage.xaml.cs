/*
 * Builds the app's root navigation page on top of the menu and shows a server-error alert when the
 * content handed to it is null. The FAQ and contacts handlers share one lazily created
 * App.WebContent and push a page built from it. The status field records which page sits above the
 * menu, so a handler pops the current page before pushing another and at most one page stays above
 * the menu. Home pops that page and resets the field.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net;
using DravaTia.Views;
using DravaTia.Services;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : NavigationPage
    {
        /// <summary>
        /// HOME means nothing is pushed above the menu; any other value means one page must be
        /// popped first.
        /// </summary>
        private NavigationStatus status;

        public MainPage(WebContent webContent) : base(new MenuPage())
        {
            InitializeComponent();

            // The alert is posted to the main thread rather than awaited inside the constructor.
            Device.BeginInvokeOnMainThread(() => {
                CheckForAlert(webContent);
            });

            this.status = NavigationStatus.HOME;
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            // Applies to this page itself, hiding the bar for its root content.
            NavigationPage.SetHasNavigationBar(this, false);
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Reset only when no page is left above the menu, so a page still pushed is popped by
            // the next FAQ, Contacts or Home click.
            if (Navigation.NavigationStack.Count == 1)
                this.status = NavigationStatus.HOME;
        }

        private async void CheckForAlert(WebContent webContent) {
            if (webContent == null)
            {
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
            }
        }

        /// <summary>
        /// Reuses App.WebContent when present; otherwise tries to create it, and any exception
        /// yields false with the field still null, so the next click retries.
        /// </summary>
        private bool SupplyWebContent() {
            if (App.WebContent == null)
            {
                try
                {
                    App.WebContent = new WebContent();
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }
        public async Task FAQ_Clicked(object sender, EventArgs e)
        {
            if (!SupplyWebContent())
            {
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
                return;
            }

            try
            {
                // The page is built before popping, so if its constructor throws a WebException
                // the current page and status stay unchanged.
                var faq = new FaqPage(App.WebContent);

                if (this.status != NavigationStatus.HOME)
                    await Navigation.PopAsync();

                await Navigation.PushAsync(faq);
                // Status changes only after the push completes.
                this.status = NavigationStatus.FAQ;

            }
            catch (WebException ex)
            {
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
            }
        }

        public async Task Contatti_Clicked(object sender, EventArgs e)
        {
            if (!SupplyWebContent())
            {
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
                return;
            }

            try
            {
                var contatti = new ContactsPage(App.WebContent);

                if (this.status != NavigationStatus.HOME)
                    await Navigation.PopAsync();

                await Navigation.PushAsync(contatti);
                this.status = NavigationStatus.CONTATTI;

            }
            catch (WebException ex)
            {
                await DisplayAlert("Attenzione", "Errore nella comunicazione con i server, si prega di riprovare più tardi", "OK");
            }
        }


        public void Web_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.company.example"));
        }

        public async void Home_Clicked(object sender, EventArgs e)
        {
            // When status is HOME nothing is pushed, so no pop is attempted.
            if (this.status != NavigationStatus.HOME)
            {
                await this.Navigation.PopAsync();
                this.status = NavigationStatus.HOME;
            }
        }
    }

}
