/*
 * Shows a search item's details in a Xamarin.Forms page bound to the given view model, hiding the
 * navigation bar while visible and popping back on request.
 */
using System;
using System.Reflection;
using DravaTia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaTia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemDetailPage : ContentPage
    {
        SearchItemViewModel viewModel;
        public ItemDetailPage(SearchItemViewModel viewModel)
        {
            InitializeComponent();

            // Set after InitializeComponent so the XAML's bindings resolve against the view model.
            BindingContext = this.viewModel = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
        }

        async void PreviousStep(object sender, EventArgs e)
        {
            // Returns to whichever page pushed this one.
            await Navigation.PopAsync();
        }

        public ImageSource Banner
        {
            get
            {
                // Loaded from this page's assembly; each read creates a new source.
                return ImageSource.FromResource("DravaTia.banner.png", typeof(ItemDetailPage).GetTypeInfo().Assembly);
            }
        }
    }
}
