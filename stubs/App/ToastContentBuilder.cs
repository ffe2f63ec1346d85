// Stands in for Microsoft.Toolkit.Uwp.Notifications' toast, shown only on Windows: Show writes "title: message"
// as one line of the text window.
namespace Microsoft.Toolkit.Uwp.Notifications;

public class ToastContentBuilder
{
    readonly List<string> texts = new();

    public ToastContentBuilder AddText(string text)
    {
        texts.Add(text);
        return this;
    }

    /// <summary>
    /// Audio is ignored here, unlike the toolkit.
    /// </summary>
    public ToastContentBuilder AddAudio(Uri? src, bool? loop, bool? silent) => this;

    public void Show() => Console.WriteLine(string.Join(": ", texts));
}
