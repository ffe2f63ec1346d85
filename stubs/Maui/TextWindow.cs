// Stands in for MAUI's window and dispatcher: a text window on the console. It writes the page shown and reads
// lines: a number clicks that button or flips that switch, any line writes the page again. The app's code runs on
// this one thread, and a command ends once all the work it started has finished.
using System.Collections.Concurrent;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui;

public static class TextWindow
{
    static Dispatcher? dispatcher;
    static readonly List<VisualElement> controls = new();

    public static void Run(MauiApp app)
    {
        var outer = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(dispatcher = new Dispatcher());
        try
        {
            app.CreateApplication();
            dispatcher.RunUntilIdle();
            while (Console.ReadLine() is { } line)
            {
                if (int.TryParse(line, out var n) && n >= 1 && n <= controls.Count)
                {
                    if (controls[n - 1] is Button { IsEnabled: true } button) button.SendClicked();
                    else if (controls[n - 1] is Switch { IsEnabled: true } toggle) toggle.IsToggled = !toggle.IsToggled;
                }
                dispatcher.RunUntilIdle();
                Write();
            }
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(outer);
            dispatcher = null;
        }
    }

    internal static void MainPageChanged() => dispatcher?.Post(_ => Write(), null);

    static void Write()
    {
        controls.Clear();
        Console.WriteLine();
        var page = Application.Current!.MainPage!;
        Write(page is Shell shell ? shell.CurrentPage : page);
    }

    static void Write(Element element)
    {
        if (element is VisualElement { IsVisible: false }) return;
        if (element is Label { Text.Length: > 0 } label) Console.WriteLine(label.Text);
        if (element is ProgressBar bar) Console.WriteLine((bar.Progress * 100).ToString("0") + "%");
        if (element is Button or Switch)
        {
            controls.Add((VisualElement)element);
            Console.WriteLine($"[{controls.Count}] " + (element is Button button
                ? button.Text + (button.IsEnabled ? "" : " (disabled)")
                : ((Switch)element).IsToggled ? "on" : "off"));
        }
        foreach (var child in element.children) Write(child);
    }

    sealed class Dispatcher : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object?)> queue = new();
        int running;

        /// <summary>
        /// Posted work runs on the reading thread, not on the thread pool as in the base class.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => queue.Add((d, state));
        public override void OperationStarted() => running++;
        public override void OperationCompleted() => running--;
        /// <summary>
        /// Copies share this queue and count, unlike the base class, which returns a new context.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;

        // Runs the posted work until no async void operation of the app is left running.
        public void RunUntilIdle()
        {
            while (running > 0 || queue.Count > 0)
            {
                var (d, state) = queue.Take();
                d(state);
            }
        }
    }
}
