// Stands in for Silverlight's XAML reader: builds a page from its embedded XAML, reading only what the pages use.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows {
  internal class Xaml {
    private object component;
    private readonly Dictionary<string, object> names = new Dictionary<string, object>();
    private readonly List<Action> bindings = new List<Action>();

    internal static void Load(object component, Uri resourceLocator) {
      Xaml xaml = new Xaml() { component = component };
      xaml.Fill(component, XElement.Load(component.GetType().Assembly.GetManifestResourceStream(resourceLocator.OriginalString)));
      if (component is FrameworkElement) ((FrameworkElement)component).Names = xaml.names;
      foreach (Action bind in xaml.bindings) bind();
    }

    /// <summary>
    /// Types are matched by simple name across this stub's and the component's assemblies, ignoring
    /// the XML namespace Silverlight uses to choose the type; a name with no match throws from
    /// First.
    /// </summary>
    private Type TypeNamed(string name) {
      return typeof(Xaml).Assembly.GetTypes().Concat(this.component.GetType().Assembly.GetTypes()).First(t => t.Name == name);
    }

    private static DependencyProperty PropertyOf(Type type, string name) {
      return (DependencyProperty)type.GetField(name + "Property").GetValue(null);
    }

    private static object Parse(string text, Type type) {
      if (type == typeof(GridLength)) return new GridLength(text == "*" ? 1 : double.Parse(text)) { IsStar = text == "*" };
      return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static void Set(object target, string name, string text) {
      PropertyInfo property = target.GetType().GetProperty(name);
      property.SetValue(target, Parse(text, property.PropertyType));
    }

    private void Fill(object target, XElement element) {
      Type type = target.GetType();
      foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration)) {
        string name = attribute.Name.LocalName, value = attribute.Value;
        string[] owned = name.Split('.');
        EventInfo handler = type.GetEvent(name);
        if (attribute.Name.NamespaceName != "") {
          if (name == "Name") this.names[value] = target;
        } else if (owned.Length == 2) {
          DependencyProperty attached = PropertyOf(this.TypeNamed(owned[0]), owned[1]);
          ((DependencyObject)target).SetValue(attached, Parse(value, attached.Type));
        } else if (handler != null) {
          handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, this.component, value));
        } else if (value.StartsWith("{Binding")) {
          // The first comma part is always the path, so {Binding Path=Name} gives a path of
          // Path=Name, and a value that is itself markup, such as {StaticResource ...}, is not
          // read, unlike Silverlight.
          string[] parts = value.Trim('{', '}').Substring(7).Split(',');
          Binding binding = new Binding(parts[0].Trim());
          foreach (string[] pair in parts.Skip(1).Select(part => part.Trim().Split('='))) Set(binding, pair[0], pair[1]);
          this.bindings.Add(() => ((FrameworkElement)target).SetBinding(PropertyOf(type, name), binding));
        } else {
          Set(target, name, value);
        }
      }
      foreach (XElement child in element.Elements()) {
        string[] owned = child.Name.LocalName.Split('.');
        if (owned.Length == 2) {
          foreach (XElement item in child.Elements()) ((IList)type.GetProperty(owned[1]).GetValue(target)).Add(this.Create(item));
        } else if (target is Grid) {
          ((Grid)target).Children.Add((UIElement)this.Create(child));
        } else {
          ((UserControl)target).Content = (UIElement)this.Create(child);
        }
      }
    }

    private object Create(XElement element) {
      object created = Activator.CreateInstance(this.TypeNamed(element.Name.LocalName));
      this.Fill(created, element);
      return created;
    }
  }
}
