/*
 * Checks the TestDataForm app through the stub host. It covers the selection shared by the view
 * model, grid and data form, the DataFormAlpha control's edit mode and settings, field labels, and
 * how an unhandled error is reported. The app is started once, in the static constructor, and
 * every test shares it and the one dispatcher queue.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Host;
using Telerik.Windows.Controls;
using TestDataForm.Data;
using TestDataForm.ViewModel;
using Xunit;

namespace TestDataForm.Tests {
  public class TestDataFormTest {
    private static readonly App app;

    static TestDataFormTest() {
      // A static constructor runs before the first test touches the class, so startup, Loaded and
      // the pumped work happen once and RootVisual is ready for every test.
      app = Plugin.Start();
    }

    private class Row : IEditableObject {
      /// <summary>
      /// Counters of the calls each row receives, so a test can tell which items the form began and
      /// ended editing.
      /// </summary>
      public int Began, Ended;
      public void BeginEdit() { this.Began++; }
      public void EndEdit() { this.Ended++; }
      public void CancelEdit() { }
    }

    [Fact]
    public void StartShowsTheRowsAndJoinsTheSelection() {
      MainPageViewModel model = (MainPageViewModel)((MainPage)app.RootVisual).DataContext;
      DataFormAlpha control = (DataFormAlpha)((MainPage)app.RootVisual).FindName("SOSContinentDataForm");
      RadGridView grid = (RadGridView)control.FindName("NavigationGridView");
      Assert.Same(model.MyData, grid.GetValue(RadGridView.ItemsSourceProperty));
      // Selection is checked both ways: from grid to view model, then from view model back to both
      // grid and data form.
      grid.SelectedItem = model.MyData[1];
      Assert.Same(model.MyData[1], model.TestDataSelected);
      model.TestDataSelected = model.MyData[0];
      Assert.Same(model.MyData[0], grid.SelectedItem);
      Assert.Same(model.MyData[0], ((RadDataForm)control.FindName("DataForm")).CurrentItem);
    }

    [Fact]
    public void ControlJoinsGridAndFormAndEdits() {
      DataFormAlpha control = new DataFormAlpha() { Header = "Row" };
      RadGridView grid = (RadGridView)control.FindName("NavigationGridView");
      RadDataForm form = (RadDataForm)control.FindName("DataForm");
      Row first = new Row(), second = new Row();
      grid.SelectedItem = first;
      Assert.Same(first, form.CurrentItem);
      Assert.Same(first, control.SelectedItem);
      form.CurrentItem = second;
      Assert.Same(second, grid.SelectedItem);
      // Entering edit mode with second current should begin second; moving to first while still
      // editing should begin first too, so both Began counts read 1.
      control.IsInEditMode = true;
      Assert.Equal("Row Edit", form.Header);
      form.CurrentItem = first;
      Assert.Equal(new[] { 1, 1 }, new[] { second.Began, first.Began });
      // Leaving edit mode is expected to end only the current item, first, so Ended reads 0 for
      // second and 1 for first.
      control.IsInEditMode = false;
      Assert.Equal("Row Read-Only", form.Header);
      Assert.Equal(new[] { 0, 1 }, new[] { second.Ended, first.Ended });
      control.DataFormWidth = 300;
      control.DataFormReadOnlyTemplate = new DataTemplate();
      control.DataFormEditTemplate = new DataTemplate();
      Assert.Equal(300, ((ColumnDefinition)control.FindName("DataFormColumn")).Width.Value);
      Assert.Same(control.DataFormReadOnlyTemplate, form.ReadOnlyTemplate);
      Assert.Same(control.DataFormEditTemplate, form.EditTemplate);
    }

    [Fact]
    public void FieldLabelIsItsMembersDisplayName() {
      MyDataFormDataField text = new MyDataFormDataField() { DataMemberBinding = new Binding("TestText") };
      MyDataFormDataField name = new MyDataFormDataField() { DataMemberBinding = new Binding("Name") };
      // text inherits its DataContext from the Grid it is added to, while name has its own set
      // directly, so both routes to the label binding are covered.
      new Grid() { DataContext = new TestData() }.Children.Add(text);
      name.DataContext = new TestData();
      Assert.Equal("TestText", text.GetValue(DataFormDataField.LabelProperty));
      Assert.Equal("Name", name.GetValue(DataFormDataField.LabelProperty));
      Assert.Throws<NotSupportedException>(() => new LabelConverter().ConvertBack("Name", typeof(string), name, null));
    }

    [Fact]
    public void UnhandledErrorIsReportedToThePage() {
      StringWriter page = new StringWriter();
      bool goesOn = false;
      Console.SetError(page);
      // The message holds a quote, a backslash and a newline; the expected script shows them as a
      // single quote, a doubled backslash and the two characters \n, all on one line.
      Deployment.Current.Dispatcher.BeginInvoke(() => { throw new Exception("a \"quote\", a \\ and\na break"); });
      // This runs only if Pump goes on after the first action throws, which needs the app's
      // handler to mark that error handled.
      Deployment.Current.Dispatcher.BeginInvoke(() => goesOn = true);
      Plugin.Pump();
      string script = page.ToString().TrimEnd();
      Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application a 'quote', a \\\\ and\\na break", script);
      Assert.EndsWith("\");", script);
      Assert.DoesNotContain("\n", script);
      Assert.True(goesOn);
    }
  }
}
