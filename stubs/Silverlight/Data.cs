// Stands in for Silverlight's System.Windows.Data (FrameworkElement.SetBinding binds).
using System.Globalization;

namespace System.Windows.Data {
  public enum BindingMode { OneWay, TwoWay }

  /// <summary>
  /// Silverlight's IValueConverter also declares ConvertBack; this stub has only Convert.
  /// </summary>
  public interface IValueConverter {
    object Convert(object value, Type targetType, object parameter, CultureInfo culture);
  }

  public class PropertyPath {
    public PropertyPath(string path) {
      this.Path = path;
    }
    public string Path { get; private set; }
  }

  public class Binding {
    public Binding() { }
    public Binding(string path) {
      this.Path = new PropertyPath(path);
    }
    public PropertyPath Path { get; set; }
    public string ElementName { get; set; }
    public BindingMode Mode { get; set; }
    public IValueConverter Converter { get; set; }
    public object ConverterParameter { get; set; }
  }
}
