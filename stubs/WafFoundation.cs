/*
 * Stand-in for the WPF Application Framework (System.Waf), which no package registry serves:
 * Model, the INotifyPropertyChanged base of the library's models, with the two RaisePropertyChanged
 * forms the library calls (by name, and by a () => Property expression).
 */
using System.ComponentModel;
using System.Linq.Expressions;

namespace System.Waf.Foundation
{
    public abstract class Model : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string aPropertyName)
        {
            PropertyChangedEventHandler lHandler = PropertyChanged;
            if (lHandler != null)
                lHandler(this, new PropertyChangedEventArgs(aPropertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> aPropertyExpression)
        {
            RaisePropertyChanged(((MemberExpression)aPropertyExpression.Body).Member.Name);
        }
    }
}
