/*
 * A data form field whose label is worked out from the Display attribute of the property it edits.
 */
using System;
using Telerik.Windows.Controls;
using System.Windows.Data;

namespace TestDataForm {
  public class MyDataFormDataField : DataFormDataField {
    public MyDataFormDataField()
      : base() {
      // The binding has no path, so it passes the field's data context to LabelConverter, along
      // with the field itself.
      this.SetBinding(DataFormDataField.LabelProperty, new Binding() { Converter = new LabelConverter(), ConverterParameter = this });
    }
  }
}
