/*
 * Plain data holder for two strings, each carrying a display label and description through
 * DataAnnotations metadata.
 */
using System.ComponentModel.DataAnnotations;

namespace TestDataForm.Data {
    public class TestData {
        /// <summary>
        /// Display only adds metadata; it does not validate, so either property can be null.
        /// </summary>
        [Display(Name = "Name", Description = "Description of Name")]
        public string Name { get; set; }

        [Display(Name = "TestText", Description = "Description of TestText")]
        public string TestText { get; set; }
    }
}
