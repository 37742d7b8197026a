// Stands in for Telerik UI for Silverlight: the members of its grid and data form that the program uses.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls {
  public enum DataFormMode { ReadOnly, Edit }

  /// <summary>
  /// Columns here are plain objects with no effect, as the stub grid draws nothing; in Telerik they
  /// define the shown columns.
  /// </summary>
  public class GridViewColumnCollection : Collection<object> { }

  public class RadGridView : FrameworkElement {
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(RadGridView), null);
    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register("SelectedItem", typeof(object), typeof(RadGridView), null);
    public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

    public object SelectedItem {
      get { return this.GetValue(SelectedItemProperty); }
      set { this.SetValue(SelectedItemProperty, value); }
    }
  }

  public class RadDataForm : FrameworkElement {
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(RadDataForm), null);
    public static readonly DependencyProperty CurrentItemProperty =
        DependencyProperty.Register("CurrentItem", typeof(object), typeof(RadDataForm), new PropertyMetadata(null, OnCurrentItemChanged));
    public event EventHandler CurrentItemChanged;
    public object Header { get; set; }
    public DataTemplate ReadOnlyTemplate { get; set; }
    public DataTemplate EditTemplate { get; set; }
    public DataFormMode Mode { get; private set; }

    public object CurrentItem {
      get { return this.GetValue(CurrentItemProperty); }
      set { this.SetValue(CurrentItemProperty, value); }
    }

    private static void OnCurrentItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      RadDataForm form = (RadDataForm)d;
      if (form.CurrentItemChanged != null) form.CurrentItemChanged(form, EventArgs.Empty);
    }

    /// <summary>
    /// Telerik's data form raises its editing events here; this stub only switches Mode and calls
    /// BeginEdit on a current IEditableObject.
    /// </summary>
    public void BeginEdit() {
      this.Mode = DataFormMode.Edit;
      IEditableObject item = this.CurrentItem as IEditableObject;
      if (item != null) item.BeginEdit();
    }

    public void CommitEdit(bool leaveEditMode) {
      IEditableObject item = this.CurrentItem as IEditableObject;
      if (this.Mode == DataFormMode.Edit && item != null) item.EndEdit();
      if (leaveEditMode) this.Mode = DataFormMode.ReadOnly;
    }
  }

  public class DataFormDataField : FrameworkElement {
    public static readonly DependencyProperty LabelProperty =
        DependencyProperty.Register("Label", typeof(object), typeof(DataFormDataField), null);
    public Binding DataMemberBinding { get; set; }
  }
}
