/*
 * Keeps a list of TestData entries and the currently selected entry for a view to bind to, raising
 * PropertyChanged whenever either property is replaced.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using TestDataForm.Data;

namespace TestDataForm.ViewModel
{
    public class MainPageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check skips raising the event when no handler is subscribed.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        private TestData _testDataSelected;
        public TestData TestDataSelected
        { get { return _testDataSelected; }
          // Raises the notification on every assignment, even when the same value is set again,
          // because no equality check is made.
          set { this._testDataSelected = value; 
                this.OnPropertyChanged("TestDataSelected"); 
        }
        }
        
        private ObservableCollection<TestData> _myData;
        public ObservableCollection<TestData> MyData 
        {   get { return _myData; } 
            // Only replacing the whole collection raises MyData here; adding or removing items
            // relies on ObservableCollection's own change events.
            set { this._myData = value;
                this.OnPropertyChanged("MyData");
            }
        }

        public MainPageViewModel()
        {
            _testDataSelected = null;
            _myData = null;
            // Starts with two entries while TestDataSelected stays null, so nothing is selected at
            // first.
            this.MyData = new ObservableCollection<TestData>();
            MyData.Add(new TestData() {Name = "Name1", TestText = "TestText1" });
            MyData.Add(new TestData() {Name = "Name2", TestText = "TestText2" });
        }
    }
}
