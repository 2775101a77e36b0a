// Stand-in for the CardViewNetStandard package (not served by NuGet here): a ContentView showing
// CardViewContent, with the card's shadow, outline and layout as bindable properties.
using Xamarin.Forms;

namespace CardViewNetStandard
{
    [ContentProperty(nameof(CardViewContent))]
    public class CardView : ContentView
    {
        public static readonly BindableProperty CardViewContentProperty = BindableProperty.Create(nameof(CardViewContent), typeof(View), typeof(CardView),
            propertyChanged: (bindable, oldValue, newValue) => ((CardView)bindable).Content = (View)newValue);
        /// <summary>
        /// Shadow, outline, thickness and horizontal options are only stored here and never change
        /// how the card looks, unlike the package, which draws the card with them; only
        /// CardViewContent has an effect, by becoming Content.
        /// </summary>
        public static readonly BindableProperty CardViewHasShadowProperty = BindableProperty.Create(nameof(CardViewHasShadow), typeof(bool), typeof(CardView), false);
        public static readonly BindableProperty CardViewOutlineColorProperty = BindableProperty.Create(nameof(CardViewOutlineColor), typeof(Color), typeof(CardView), Color.Default);
        public static readonly BindableProperty CardViewOutlineColorThicknessProperty = BindableProperty.Create(nameof(CardViewOutlineColorThickness), typeof(Thickness), typeof(CardView), default(Thickness));
        public static readonly BindableProperty CardViewHorizontalOptionsProperty = BindableProperty.Create(nameof(CardViewHorizontalOptions), typeof(LayoutOptions), typeof(CardView), LayoutOptions.Fill);

        public View CardViewContent
        {
            get => (View)GetValue(CardViewContentProperty);
            set => SetValue(CardViewContentProperty, value);
        }

        public bool CardViewHasShadow
        {
            get => (bool)GetValue(CardViewHasShadowProperty);
            set => SetValue(CardViewHasShadowProperty, value);
        }

        public Color CardViewOutlineColor
        {
            get => (Color)GetValue(CardViewOutlineColorProperty);
            set => SetValue(CardViewOutlineColorProperty, value);
        }

        public Thickness CardViewOutlineColorThickness
        {
            get => (Thickness)GetValue(CardViewOutlineColorThicknessProperty);
            set => SetValue(CardViewOutlineColorThicknessProperty, value);
        }

        public LayoutOptions CardViewHorizontalOptions
        {
            get => (LayoutOptions)GetValue(CardViewHorizontalOptionsProperty);
            set => SetValue(CardViewHorizontalOptionsProperty, value);
        }
    }
}
