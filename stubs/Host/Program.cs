// Stands in for the Silverlight browser plug-in: starts App, shows its RootVisual, runs the dispatcher's work and
// routes what escapes to Application.UnhandledException; run, it prints the page as text.
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace Host {
  public static class Plugin {
    private static TestDataForm.App app;

    public static TestDataForm.App Start() {
      app = new TestDataForm.App();
      Run(app.OnStartup);
      Run(((FrameworkElement)app.RootVisual).OnLoaded);
      return app;
    }

    /// <summary>
    /// Queued work runs only when the host pumps it, synchronously and in queue order; a
    /// Silverlight dispatcher runs it on its own on the UI thread.
    /// </summary>
    public static void Pump() {
      while (Deployment.Current.Dispatcher.Queue.Count > 0) Run(Deployment.Current.Dispatcher.Queue.Dequeue());
    }

    private static void Run(Action work) {
      try {
        work();
      } catch (Exception e) {
        if (!app.OnUnhandledException(e)) throw;
      }
      Pump();
    }

    private static string Describe(object item) {
      return item == null ? "" : string.Join(" / ", item.GetType().GetProperties().Select(p => p.GetValue(item)));
    }

    private static void Print(FrameworkElement element, string indent) {
      Console.WriteLine(indent + element.GetType().Name);
      RadGridView grid = element as RadGridView;
      RadDataForm form = element as RadDataForm;
      foreach (object row in grid == null ? new object[0] : (IEnumerable)grid.GetValue(RadGridView.ItemsSourceProperty)) {
        Console.WriteLine(indent + (row == grid.SelectedItem ? "> " : "  ") + Describe(row));
      }
      if (form != null) Console.WriteLine(indent + "  " + form.Header + " (" + form.Mode + "): " + Describe(form.CurrentItem));
      foreach (FrameworkElement child in element.LogicalChildren) Print(child, indent + "  ");
    }

    public static void Main() {
      Start();
      Print((FrameworkElement)app.RootVisual, "");
      Run(app.OnExit);
    }
  }
}
