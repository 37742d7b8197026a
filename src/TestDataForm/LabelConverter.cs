/*
 * Produces a field label from the DisplayAttribute on the bound item's property, the property
 * being the one the calling field's data binding points at.
 */
using System;
using System.Windows.Data;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Controls;
using System.Linq;

namespace TestDataForm {
   public class LabelConverter : IValueConverter {
      #region IValueConverter Members

      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         // The path must name a single property directly on the item's runtime type. That property
         // needs a DisplayAttribute, or First throws. For example, path "FirstName" with
         // Display(Name = "First name") returns "First name".
         object[] attributes = value.GetType().GetProperty((parameter as MyDataFormDataField).DataMemberBinding.Path.Path).GetCustomAttributes(true);
         return (attributes.Where(attr => attr is DisplayAttribute).First() as DisplayAttribute).Name;
      }

      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         throw new NotSupportedException();
      }

      #endregion
   }
}
