using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace SelsaRen.Common.Util
{
    public static class Helper
    {
        /// <summary>
        /// Binds a property of a control to a property of a source object, both named by lambdas (p => p.Checked). A change
        /// in the control is written to the source at once; the source's value is shown when the binding starts, when the
        /// source reports a change of it (INotifyPropertyChanged) and when it is read again (Binding.ReadValue). Values are
        /// converted between the two types (an up-down's decimal and an int). A control bound to another control only
        /// follows it (an editor enabled while a check box is checked).
        /// </summary>
        public static void AddBinding<TControl, TSource>(this TControl control, Expression<Func<TControl, object>> controlProperty,
            TSource source, Expression<Func<TSource, object>> sourceProperty) where TControl : Control
        {
            string sourceName = PropertyName(sourceProperty);
            var binding = new Binding(PropertyName(controlProperty), source, sourceName, true,
                source is Control ? DataSourceUpdateMode.Never : DataSourceUpdateMode.OnPropertyChanged);
            control.DataBindings.Add(binding);
            // The control shows the source's new value when the source reports the change.
            if (source is INotifyPropertyChanged notifying)
                notifying.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == sourceName)
                        binding.ReadValue();
                };
        }

        private static string PropertyName(LambdaExpression property)
        {
            // A value-type property arrives boxed: Convert(p.Checked).
            var body = property.Body is UnaryExpression convert ? convert.Operand : property.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
