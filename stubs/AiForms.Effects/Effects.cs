// Stand-in for the AiForms.Effects package (not served by NuGet here): the attached properties of
// its Placeholder and AddNumberPicker effects. Showing the placeholder and the number picker is the
// platform's part; Number binds two-way by default, so the number picked reaches the view model.
using Xamarin.Forms;

namespace AiForms.Effects
{
    /// <summary>
    /// Setting On in either class only stores a flag; in the package it also adds or removes the
    /// matching effect in the view's Effects, which this stub never does.
    /// </summary>
    public static class Placeholder
    {
        public static readonly BindableProperty OnProperty = BindableProperty.CreateAttached("On", typeof(bool), typeof(Placeholder), false);
        public static readonly BindableProperty TextProperty = BindableProperty.CreateAttached("Text", typeof(string), typeof(Placeholder), default(string));

        public static bool GetOn(BindableObject view) => (bool)view.GetValue(OnProperty);
        public static void SetOn(BindableObject view, bool value) => view.SetValue(OnProperty, value);
        public static string GetText(BindableObject view) => (string)view.GetValue(TextProperty);
        public static void SetText(BindableObject view, string value) => view.SetValue(TextProperty, value);
    }

    public static class AddNumberPicker
    {
        public static readonly BindableProperty OnProperty = BindableProperty.CreateAttached("On", typeof(bool), typeof(AddNumberPicker), false);
        public static readonly BindableProperty NumberProperty = BindableProperty.CreateAttached("Number", typeof(int), typeof(AddNumberPicker), 0, BindingMode.TwoWay);
        public static readonly BindableProperty MinProperty = BindableProperty.CreateAttached("Min", typeof(int), typeof(AddNumberPicker), 0);
        public static readonly BindableProperty MaxProperty = BindableProperty.CreateAttached("Max", typeof(int), typeof(AddNumberPicker), 9999);

        public static bool GetOn(BindableObject view) => (bool)view.GetValue(OnProperty);
        public static void SetOn(BindableObject view, bool value) => view.SetValue(OnProperty, value);
        public static int GetNumber(BindableObject view) => (int)view.GetValue(NumberProperty);
        public static void SetNumber(BindableObject view, int value) => view.SetValue(NumberProperty, value);
        public static int GetMin(BindableObject view) => (int)view.GetValue(MinProperty);
        public static void SetMin(BindableObject view, int value) => view.SetValue(MinProperty, value);
        public static int GetMax(BindableObject view) => (int)view.GetValue(MaxProperty);
        public static void SetMax(BindableObject view, int value) => view.SetValue(MaxProperty, value);
    }
}
