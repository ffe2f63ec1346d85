// Stands in for MAUI Controls: the elements the app's code and XAML use, with the members they call;
// the text window (TextWindow.cs) shows them.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public class Element
{
    internal readonly List<Element> children = new();
    internal readonly Dictionary<string, object> names = new();

    public object? FindByName(string name) => names.GetValueOrDefault(name);
}

public class Application : Element
{
    Page? mainPage;

    public Application() => Current = this;

    public static Application? Current { get; private set; }

    public Page? MainPage
    {
        get => mainPage;
        set { mainPage = value; TextWindow.MainPageChanged(); }
    }
}

public class VisualElement : Element
{
    public bool IsVisible { get; set; } = true;
    public bool IsEnabled { get; set; } = true;
    public double Opacity { get; set; } = 1;
    public Color? BackgroundColor { get; set; }

    // The text window has no frames to animate: the fade ends at once.
    public Task<bool> FadeTo(double opacity, uint length)
    {
        Opacity = opacity;
        return Task.FromResult(true);
    }
}

public class View : VisualElement { }
public class Page : VisualElement { }
public class ContentPage : Page { }
public class ContentView : View { }
public class ScrollView : View { }
public class Border : View { }
public class Grid : View { }
public class VerticalStackLayout : View { }
public class HorizontalStackLayout : View { }
public class ColumnDefinition { }
public class RowDefinition { }
public class ResourceDictionary { }

public class FlexLayout : View
{
    public IList<Element> Children => children;
    public void Add(View child) => children.Add(child);
    public void Clear() => children.Clear();
}

public class Label : View
{
    public string? Text { get; set; }
    public Color? TextColor { get; set; }
}

public class Button : View
{
    public string? Text { get; set; }
    public event EventHandler? Clicked;

    internal void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
}

public class Switch : View
{
    public bool IsToggled { get; set; }
}

public class ProgressBar : View
{
    public double Progress { get; set; }
}

public class Shell : Page
{
    /// <summary>
    /// Unlike MAUI's Shell, whose CurrentPage is public and follows navigation, this always gives
    /// the first ShellContent's page, which is made once from its template and then kept.
    /// </summary>
    internal Page CurrentPage => children.OfType<ShellContent>().First().Page;
}

public class ShellContent : Element
{
    Page? page;

    public DataTemplate? ContentTemplate { get; set; }

    internal Page Page => page ??= (Page)ContentTemplate!.CreateContent();
}

public class DataTemplate(Type type)
{
    public object CreateContent() => Activator.CreateInstance(type)!;
}
