// Stand-in for the HtmlLabel.Forms.Plugin package (not served by NuGet here): a Label whose Text
// is HTML; drawing the HTML is the platform's part, so here it is a plain Label.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
    }
}
