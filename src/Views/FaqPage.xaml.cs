/*
 * FAQ page code-behind: it builds a FaqViewModel from WebContent, fills the FAQ list directly,
 * binds the view model and hides the navigation bar when shown.
 */
using System.Reflection;
using DravaTia.Models;
using DravaTia.Services;
using DravaTia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqPage : ContentPage
    {
        public FaqPage(WebContent webContent)
        {
            InitializeComponent();

            Title = "FAQ";
            var viewModel = new FaqViewModel(webContent);
            // The ObservableCollection copies the Faqs present at this moment, so items the view
            // model gets later never reach this list.
            FaqList.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<Faq>(viewModel.Faqs);
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            NavigationPage.SetHasNavigationBar(this, false);
        }

        /// <summary>
        /// Reads the embedded banner image from the assembly that holds this page.
        /// </summary>
        public ImageSource Banner => ImageSource.FromResource("DravaTia.banner.png", typeof(FaqPage).GetTypeInfo().Assembly);

    }
}
