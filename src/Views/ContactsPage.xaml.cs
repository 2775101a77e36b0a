/*
 * Code-behind for a contacts page: it wraps the given WebContent in a new ContactsVewModel as its
 * binding context and hides the navigation bar on every appearance.
 */
using System.Reflection;
using DravaTia.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DravaTia.ViewModels;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactsPage : ContentPage
    {
        public ContactsPage(WebContent webContent)
        {
            InitializeComponent();
            BindingContext = new ContactsVewModel(webContent);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs each time the page is shown, so the bar stays hidden when the user navigates
            // back here.
            NavigationPage.SetHasNavigationBar(this, false);
        }

        public ImageSource Banner => ImageSource.FromResource("DravaTia.banner.png", typeof(ContactsPage).GetTypeInfo().Assembly);

    }
}
