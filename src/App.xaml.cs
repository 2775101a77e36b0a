/*
 * Sets up the app by creating one shared WebContent, giving it to the main page, and passing
 * clicks from the app's handlers on to that page. If building WebContent throws an
 * AggregateException, the main page is created with null instead.
 */
using System;
using DravaTia.Services;
using DravaTia.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace DravaTia
{
    public partial class App : Application
    {
        /// <summary>
        /// Assigned only when the WebContent constructor returns, so a failed construction leaves
        /// it unset.
        /// </summary>
        public static WebContent WebContent { get; set; }

        public App()
        {
            InitializeComponent();
            try
            {
                WebContent = new WebContent();
                MainPage = new MainPage(WebContent);
            }
            catch (AggregateException)
            {
                // The page receives null here and must cope without web content.
                MainPage = new MainPage(null);
            }

            // Bindings declared at the application level resolve against the main page.
            BindingContext = MainPage;
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
        private async void FAQ_Clicked(object sender, EventArgs e)
        {
            // Each handler casts MainPage, so replacing it with another page type would make these
            // clicks throw InvalidCastException.
            await ((MainPage)MainPage).FAQ_Clicked(sender, e);

        }

        private async void Contatti_Clicked(object sender, EventArgs e)
        {
            await ((MainPage)MainPage).Contatti_Clicked(sender, e);
        }


        private void Web_Clicked(object sender, EventArgs e)
        {
            ((MainPage)MainPage).Web_Clicked(sender, e);

        }

        private void Home_Clicked(object sender, EventArgs e)
        {
            ((MainPage)MainPage).Home_Clicked(sender, e);
        }
    }

}
