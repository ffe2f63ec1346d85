// Stands in for MAUI's XAML loading: makes the elements of the XAML embedded in the app, puts the x:Names in the
// root's name scope, binds events to the root's methods and sets the properties this stand-in has.
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls.Xaml;

public class XamlParseException(string message) : Exception(message);

public static class XamlLoader
{
    static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2009/xaml";

    // The app's XAML by x:Class, read once.
    static Dictionary<string, (string resource, XElement xml)>? pages;

    public static void Load(Element root)
    {
        var app = root.GetType().Assembly;
        pages ??= app.GetManifestResourceNames().Where(r => r.EndsWith(".xaml")).Select(r => (resource: r, xml: Read(app, r)))
            .Where(p => p.xml.Attribute(x + "Class") != null).ToDictionary(p => p.xml.Attribute(x + "Class")!.Value);
        if (!pages.TryGetValue(root.GetType().FullName!, out var page))
            throw new XamlParseException("No XAML for " + root.GetType().FullName);
        Fill(root, page.xml, root, page.resource);
    }

    static XElement Read(Assembly app, string resource)
    {
        using var stream = app.GetManifestResourceStream(resource) ?? throw new XamlParseException("No such XAML: " + resource);
        return XDocument.Load(stream).Root!;
    }

    static void Fill(object target, XElement xml, Element root, string resource)
    {
        // Attributes in other namespaces except x:Name, attached ones like Grid.Row, and names
        // matching no event or writable property are skipped silently, where MAUI would apply them
        // or raise an error.
        foreach (var a in xml.Attributes().Where(a => !a.IsNamespaceDeclaration))
        {
            var name = a.Name.LocalName;
            if (a.Name == x + "Name")
                root.names[a.Value] = target;
            else if (a.Name.Namespace != XNamespace.None || name.Contains('.'))
                continue;
            else if (target is ResourceDictionary && name == "Source")
            {
                var source = Path.Combine(Path.GetDirectoryName(resource)!, a.Value);
                Fill(target, Read(root.GetType().Assembly, source), root, source);
            }
            else if (target.GetType().GetEvent(name) is { } ev)
                ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType!, root, a.Value));
            else if (target.GetType().GetProperty(name) is { CanWrite: true } property)
                property.SetValue(target, Value(property.PropertyType, a.Value, xml, root));
        }
        foreach (var e in xml.Elements())
        {
            // Unlike MAUI, property-element contents are built and filled, so their x:Names and
            // events work, but they are never assigned to the property.
            if (e.Name.LocalName.Contains('.'))
            {
                // a property element: Application.Resources, Grid.RowDefinitions...
                foreach (var value in e.Elements()) Fill(Create(value, root), value, root, resource);
                continue;
            }
            var child = (Element)Create(e, root);
            Fill(child, e, root, resource);
            ((Element)target).children.Add(child);
        }
    }

    static object Value(Type type, string text, XElement xml, Element root)
    {
        // Only {DataTemplate} is parsed; other markup extensions go through plain-text conversion.
        if (text.StartsWith("{DataTemplate "))
        {
            var name = text.Trim('{', '}').Split(' ')[1].Split(':');
            return new DataTemplate(Resolve(xml.GetNamespaceOfPrefix(name[0])!, name[1], root));
        }
        if (type == typeof(Color)) return Color.Parse(text);
        if (type.IsEnum) return Enum.Parse(type, text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static object Create(XElement e, Element root) => Activator.CreateInstance(Resolve(e.Name.Namespace, e.Name.LocalName, root))!;

    static Type Resolve(XNamespace ns, string name, Element root)
    {
        var clr = ns.NamespaceName.StartsWith("clr-namespace:");
        var type = clr ? root.GetType().Assembly.GetType(ns.NamespaceName.Substring(14).Split(';')[0] + "." + name)
            : typeof(Element).Assembly.GetType("Microsoft.Maui.Controls." + name);
        return type ?? throw new XamlParseException("Type " + name + " not found in " + ns.NamespaceName);
    }
}
