// Stand-in for the dotMorten.Xamarin.Forms.AutoSuggestBox package (not served by NuGet here): a
// text box offering suggestions. UserTyped and UserChoseSuggestion are what a platform part calls
// when the user types text or picks one of the suggestions.
using System.Collections;
using Xamarin.Forms;

namespace dotMorten.Xamarin.Forms
{
    public delegate void AutoSuggestBoxEventHandler<TArgs>(AutoSuggestBox sender, TArgs args);

    public enum AutoSuggestionBoxTextChangeReason
    {
        UserInput,
        ProgrammaticChange,
        SuggestionChosen
    }

    public class AutoSuggestBoxTextChangedEventArgs : System.EventArgs
    {
        public AutoSuggestBoxTextChangedEventArgs(AutoSuggestionBoxTextChangeReason reason) => Reason = reason;

        public AutoSuggestionBoxTextChangeReason Reason { get; }
    }

    public class AutoSuggestBoxSuggestionChosenEventArgs : System.EventArgs
    {
        public AutoSuggestBoxSuggestionChosenEventArgs(object selectedItem) => SelectedItem = selectedItem;

        public object SelectedItem { get; }
    }

    public class AutoSuggestBox : View
    {
        /// <summary>
        /// Plain properties here, bindable ones in the package, so no binding can target them, and
        /// setting Text in code raises no TextChanged, where the package raises it with
        /// ProgrammaticChange.
        /// </summary>
        public string PlaceholderText { get; set; }
        public string Text { get; set; }
        public IList ItemsSource { get; set; }

        public event AutoSuggestBoxEventHandler<AutoSuggestBoxTextChangedEventArgs> TextChanged;
        public event AutoSuggestBoxEventHandler<AutoSuggestBoxSuggestionChosenEventArgs> SuggestionChosen;

        public void UserTyped(string text)
        {
            Text = text;
            TextChanged?.Invoke(this, new AutoSuggestBoxTextChangedEventArgs(AutoSuggestionBoxTextChangeReason.UserInput));
        }

        public void UserChoseSuggestion(object item)
        {
            Text = item?.ToString();
            SuggestionChosen?.Invoke(this, new AutoSuggestBoxSuggestionChosenEventArgs(item));
            TextChanged?.Invoke(this, new AutoSuggestBoxTextChangedEventArgs(AutoSuggestionBoxTextChangeReason.SuggestionChosen));
        }
    }
}
