// Stands in for the Silverlight runtime (System.Windows and its Controls), with no layout or renderer.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Threading;

namespace System.Windows {
  public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);
  public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
  public class RoutedEventArgs : EventArgs { }
  /// <summary>
  /// Carries no OldValue, NewValue or Property, unlike Silverlight's, so a callback here learns
  /// only which object changed.
  /// </summary>
  public class DependencyPropertyChangedEventArgs : EventArgs { }
  public class StartupEventArgs : EventArgs { }
  public class DataTemplate { }
  public class UIElement : DependencyObject { }

  public class PropertyMetadata {
    internal object DefaultValue;
    internal PropertyChangedCallback Callback;
    public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback) {
      this.DefaultValue = defaultValue;
      this.Callback = propertyChangedCallback;
    }
  }

  public class DependencyProperty {
    internal string Name;
    internal Type Type;
    internal PropertyMetadata Metadata;
    public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata) {
      return new DependencyProperty() { Name = name, Type = propertyType, Metadata = typeMetadata };
    }
  }

  public class DependencyObject {
    internal readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
    internal event Action<DependencyProperty> Changed;

    public object GetValue(DependencyProperty dp) {
      return this.values.ContainsKey(dp) ? this.values[dp] : this.Inherited(dp);
    }

    /// <summary>
    /// Unlike Silverlight, no check is made that the value fits the property's registered type.
    /// </summary>
    public void SetValue(DependencyProperty dp, object value) {
      if (object.Equals(this.GetValue(dp), value)) return;
      this.values[dp] = value;
      if (dp.Metadata != null && dp.Metadata.Callback != null) dp.Metadata.Callback(this, new DependencyPropertyChangedEventArgs());
      this.Raise(dp);
    }

    internal virtual object Inherited(DependencyProperty dp) {
      return dp.Metadata == null ? null : dp.Metadata.DefaultValue;
    }

    internal void Raise(DependencyProperty dp) {
      if (this.Changed != null) this.Changed(dp);
    }
  }

  public class FrameworkElement : UIElement {
    public static readonly DependencyProperty DataContextProperty =
        DependencyProperty.Register("DataContext", typeof(object), typeof(FrameworkElement), null);
    internal FrameworkElement Parent;
    internal readonly List<FrameworkElement> LogicalChildren = new List<FrameworkElement>();
    internal Dictionary<string, object> Names;
    public event RoutedEventHandler Loaded;

    public object DataContext {
      get { return this.GetValue(DataContextProperty); }
      set { this.SetValue(DataContextProperty, value); }
    }

    // the source: the named element, else the DataContext (a source left behind updates from the current one)
    public void SetBinding(DependencyProperty dp, Binding binding) {
      string path = binding.Path == null ? null : binding.Path.Path;
      object source = null;
      bool updating = false;
      Action update = () => {
        if (source == null) return;
        // Only a single property name is read, not a dotted path, and a name that matches no
        // property makes GetProperty return null and throws here, where Silverlight leaves a
        // failed binding silently unset.
        object value = path == null ? source : source.GetType().GetProperty(path).GetValue(source);
        if (binding.Converter != null) {
          value = binding.Converter.Convert(value, dp.Type, binding.ConverterParameter, CultureInfo.CurrentCulture);
        }
        updating = true;
        this.SetValue(dp, value);
        updating = false;
      };
      Action attach = () => {
        source = binding.ElementName != null ? this.FindName(binding.ElementName) : this.DataContext;
        if (source is DependencyObject) ((DependencyObject)source).Changed += p => { if (p.Name == path) update(); };
        if (source is INotifyPropertyChanged) {
          ((INotifyPropertyChanged)source).PropertyChanged += (sender, e) => { if (e.PropertyName == path) update(); };
        }
        update();
      };
      this.Changed += p => {
        if (p == dp && !updating && binding.Mode == BindingMode.TwoWay && source != null) {
          // The target's value is written back as is; Silverlight would first pass it through the
          // converter's ConvertBack.
          source.GetType().GetProperty(path).SetValue(source, this.GetValue(dp));
        }
        if (p == DataContextProperty && binding.ElementName == null) attach();
      };
      attach();
    }

    // in the nearest namescope: the root of the element's XAML
    public object FindName(string name) {
      FrameworkElement scope = this;
      while (scope.Names == null && scope.Parent != null) scope = scope.Parent;
      return scope.Names != null && scope.Names.ContainsKey(name) ? scope.Names[name] : null;
    }

    internal override object Inherited(DependencyProperty dp) {
      return dp == DataContextProperty && this.Parent != null ? this.Parent.DataContext : base.Inherited(dp);
    }

    internal void SetParent(FrameworkElement parent) {
      this.Parent = parent;
      parent.LogicalChildren.Add(this);
      parent.Changed += dp => {
        if (dp == DataContextProperty && !this.values.ContainsKey(dp)) this.Raise(dp);
      };
      this.Raise(DataContextProperty);
    }

    /// <summary>
    /// Silverlight raises Loaded when an element joins the live tree; here it fires only when the
    /// host calls this, on the element and then its children, and never for elements added later.
    /// </summary>
    internal void OnLoaded() {
      if (this.Loaded != null) this.Loaded(this, new RoutedEventArgs());
      foreach (FrameworkElement child in this.LogicalChildren) child.OnLoaded();
    }
  }

  public struct GridLength {
    public GridLength(double value) : this() {
      this.Value = value;
    }
    public double Value { get; private set; }
    public bool IsStar { get; internal set; }
  }

  public class ApplicationUnhandledExceptionEventArgs : EventArgs {
    public Exception ExceptionObject { get; internal set; }
    public bool Handled { get; set; }
  }

  public class Application {
    public UIElement RootVisual { get; set; }
    public event EventHandler<StartupEventArgs> Startup;
    public event EventHandler Exit;
    public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

    public static void LoadComponent(object component, Uri resourceLocator) {
      Xaml.Load(component, resourceLocator);
    }

    internal void OnStartup() {
      if (this.Startup != null) this.Startup(this, new StartupEventArgs());
    }

    internal void OnExit() {
      if (this.Exit != null) this.Exit(this, EventArgs.Empty);
    }

    internal bool OnUnhandledException(Exception ex) {
      ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs() { ExceptionObject = ex };
      if (this.UnhandledException != null) this.UnhandledException(this, e);
      return e.Handled;
    }
  }

  public class Deployment {
    public static readonly Deployment Current = new Deployment();
    public readonly Dispatcher Dispatcher = new Dispatcher();
  }
}

namespace System.Windows.Controls {
  public class UserControl : FrameworkElement {
    private UIElement content;
    public UIElement Content {
      get { return this.content; }
      set {
        this.content = value;
        ((FrameworkElement)value).SetParent(this);
      }
    }
  }

  public class Grid : FrameworkElement {
    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register("Column", typeof(int), typeof(Grid), new PropertyMetadata(0, null));
    public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    public ObservableCollection<UIElement> Children { get; } = new ObservableCollection<UIElement>();
    public string Background { get; set; }

    public Grid() {
      // Only adds are handled: a removal or clear has no NewItems and throws here, while
      // Silverlight lets children be removed.
      this.Children.CollectionChanged += (sender, e) => ((FrameworkElement)e.NewItems[0]).SetParent(this);
    }
  }

  public class ColumnDefinition : DependencyObject {
    public GridLength Width { get; set; }
  }
}

namespace System.Windows.Threading {
  public class Dispatcher {
    internal readonly Queue<Action> Queue = new Queue<Action>();
    public void BeginInvoke(Action a) {
      this.Queue.Enqueue(a);
    }
  }
}

namespace System.Windows.Browser {
  // the page around the plug-in: a script handed to it shows on the error output, as in a browser's console
  public static class HtmlPage {
    public static readonly HtmlWindow Window = new HtmlWindow();
  }
  public class HtmlWindow {
    public void Eval(string code) {
      Console.Error.WriteLine(code);
    }
  }
}

// imported, not used
namespace System.Windows.Ink { internal class Stroke { } }
namespace System.Windows.Media.Animation { internal class Storyboard { } }
