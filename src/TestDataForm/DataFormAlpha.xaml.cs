/*
 * Hosts a grid and a data form, and passes the values of its dependency properties on to those two
 * named child controls. When the width or template properties change, their change callbacks copy
 * the new value straight into the form or into its grid column. The edit-mode flag controls
 * whether the form is editing. The form's header text is rebuilt whenever either Header or the
 * edit-mode flag changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace TestDataForm {
  public partial class DataFormAlpha : UserControl {

    /// <summary>
    /// Returns the grid's column collection itself, so callers edit the grid's columns through this
    /// property.
    /// </summary>
    public GridViewColumnCollection NavigationGridViewColumns {
      get { return this.NavigationGridView.Columns; }
    }

    #region public IEnumerable ItemsSource

    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(
            "ItemsSource", typeof(System.Collections.IEnumerable),
            typeof(DataFormAlpha),
            new PropertyMetadata(null, OnItemsSourcePropertyChanged));
    public System.Collections.IEnumerable ItemsSource {
      get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
      set { this.SetValue(ItemsSourceProperty, value); }
    }
    private static void OnItemsSourcePropertyChanged(object sender, DependencyPropertyChangedEventArgs e) {
    }
    #endregion

    #region SelectedItem

    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataFormAlpha),
            new PropertyMetadata(null, OnSelectedItemPropertyChanged));

    public object SelectedItem {
      get { return GetValue(SelectedItemProperty); }
      set { SetValue(SelectedItemProperty, value); }
    }

    private static void OnSelectedItemPropertyChanged(object sender, DependencyPropertyChangedEventArgs e) {
    }
    #endregion

    #region Header

    public static readonly DependencyProperty HeaderProperty =
        DependencyProperty.Register("Header", typeof(object), typeof(DataFormAlpha),
            new PropertyMetadata(null, OnHeaderPropertyChanged));

    public object Header {
      get { return GetValue(HeaderProperty); }
      set { SetValue(HeaderProperty, value); }
    }


    /// <summary>
    /// Rebuilds the form header each time Header changes. The cast assumes the sender is a
    /// DataFormAlpha.
    /// </summary>
    private static void OnHeaderPropertyChanged(object sender, DependencyPropertyChangedEventArgs e) {
      DataFormAlpha dataFormAlpha = sender as DataFormAlpha;
      dataFormAlpha.SetHeader();
    }
    #endregion

    #region public bool IsInEditMode

    public static readonly DependencyProperty IsInEditModeProperty =
        DependencyProperty.Register(
            "IsInEditMode", typeof(bool),
            typeof(DataFormAlpha),
            new PropertyMetadata(false, OnIsInEditModePropertyChanged));
    public bool IsInEditMode {
      get { return (bool)GetValue(IsInEditModeProperty); }
      set { this.SetValue(IsInEditModeProperty, value); }
    }
    /// <summary>
    /// Runs after the new value is stored, so ToggleEditMode and SetHeader both read the new mode.
    /// For example, setting it to true calls BeginEdit and turns a Header of "Person" into "Person
    /// Edit".
    /// </summary>
    private static void OnIsInEditModePropertyChanged(object sender, DependencyPropertyChangedEventArgs e) {
      DataFormAlpha dataFormAlpha = sender as DataFormAlpha;
      dataFormAlpha.ToggleEditMode();
      dataFormAlpha.SetHeader();
    }
    #endregion

    #region public double DataFormWidth

    /// <summary>
    /// The default is 400. The change callback runs only when the value actually changes, so the
    /// column width is pushed only after DataFormWidth is given a value different from its current
    /// one.
    /// </summary>
    public static readonly DependencyProperty DataFormWidthProperty =
        DependencyProperty.Register(
            "DataFormWidth", typeof(double),
            typeof(DataFormAlpha),
            new PropertyMetadata(400.0, OnDataFormWidthPropertyChanged));
    public double DataFormWidth {
      get { return (double)GetValue(DataFormWidthProperty); }
      set { this.SetValue(DataFormWidthProperty, value); }
    }
    private static void OnDataFormWidthPropertyChanged(object sender, DependencyPropertyChangedEventArgs e) {
      DataFormAlpha dataFormAlpha = sender as DataFormAlpha;
      // Turns the number into a fixed pixel GridLength for the form's column. For example, 550
      // gives a column 550 pixels wide.
      dataFormAlpha.DataFormColumn.Width = new GridLength(dataFormAlpha.DataFormWidth);
    }
    #endregion


    #region public DataTemplate DataFormReadOnlyTemplate

    public static readonly DependencyProperty DataFormReadOnlyTemplateProperty =
        DependencyProperty.Register(
            "DataFormReadOnlyTemplate", typeof(DataTemplate),
            typeof(DataFormAlpha),
            new PropertyMetadata(null, OnDataFormReadOnlyTemplatePropertyChanged));
    public DataTemplate DataFormReadOnlyTemplate {
      get { return (DataTemplate)GetValue(DataFormReadOnlyTemplateProperty); }
      set { this.SetValue(DataFormReadOnlyTemplateProperty, value); }
    }
    /// <summary>
    /// Copies the new template into the form each time the property changes. A null value is passed
    /// through as null.
    /// </summary>
    private static void OnDataFormReadOnlyTemplatePropertyChanged(object sender, DependencyPropertyChangedEventArgs e) {
      DataFormAlpha dataFormAlpha = sender as DataFormAlpha;
      dataFormAlpha.DataForm.ReadOnlyTemplate = dataFormAlpha.DataFormReadOnlyTemplate;

    }
    #endregion

    #region public DataTemplate DataFormEditTemplate

    public static readonly DependencyProperty DataFormEditTemplateProperty =
        DependencyProperty.Register(
            "DataFormEditTemplate", typeof(DataTemplate),
            typeof(DataFormAlpha),
            new PropertyMetadata(null, OnDataFormEditTemplatePropertyChanged));
    public DataTemplate DataFormEditTemplate {
      get { return (DataTemplate)GetValue(DataFormEditTemplateProperty); }
      set { this.SetValue(DataFormEditTemplateProperty, value); }
    }
    /// <summary>
    /// Works like the read-only template callback, but sets the form's edit template.
    /// </summary>
    private static void OnDataFormEditTemplatePropertyChanged(object sender, DependencyPropertyChangedEventArgs e) {
      DataFormAlpha dataFormAlpha = sender as DataFormAlpha;
      dataFormAlpha.DataForm.EditTemplate = dataFormAlpha.DataFormEditTemplate;
    }
    #endregion


    public DataFormAlpha() {
      InitializeComponent();
    }

    /// <summary>
    /// Appends a mode suffix to the header's string form. A null Header concatenates as an empty
    /// string, which gives just " Edit" or " Read-Only".
    /// </summary>
    private void SetHeader() {
      if (IsInEditMode) {
        this.DataForm.Header = Header + " Edit";
      } else {
        this.DataForm.Header = Header + " Read-Only";
      }
    }

    /// <summary>
    /// Starts editing when the flag turns on and commits pending changes when it turns off.
    /// Clearing IsInEditMode is therefore the step that saves edits.
    /// </summary>
    private void ToggleEditMode() {
      if (IsInEditMode) {
        this.DataForm.BeginEdit();
      } else {
        this.DataForm.CommitEdit(true);
      }
    }

    /// <summary>
    /// When the form moves to another item while the flag is set, editing starts again, so each
    /// newly current item also opens for editing.
    /// </summary>
    private void DataForm_CurrentItemChanged(object sender, EventArgs e) {
      if (IsInEditMode) {
        this.DataForm.BeginEdit();
      }
    }
  }
}
