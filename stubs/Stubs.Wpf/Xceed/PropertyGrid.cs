// Stand-in for the PropertyGrid of the Xceed Extended WPF Toolkit, which no registry serves.
// It shows one row per public read/write string or bool property of SelectedObject.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.PropertyGrid")]

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    /// <summary>
    /// This class is empty here. Xceed's PropertyItemBase carries a row's display name,
    /// description, value and editor.
    /// </summary>
    public class PropertyItemBase : ContentControl
    {
    }

    public class PropertyItem : PropertyItemBase
    {
        public string PropertyName { get; internal set; }
    }

    public class PropertyValueChangedEventArgs : RoutedEventArgs
    {
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }

        public PropertyValueChangedEventArgs(RoutedEvent routedEvent, object source, object oldValue, object newValue)
            : base(routedEvent, source)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }

    public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);

    /// <summary>
    /// Each row holds a text box or a check box bound two-way to its property, so a
    /// PropertyChanged of SelectedObject refreshes it. PropertyValueChanged is raised after the
    /// user's edit has reached SelectedObject, with the PropertyItem as OriginalSource.
    /// </summary>
    public class PropertyGrid : ContentControl
    {
        public static readonly RoutedEvent PropertyValueChangedEvent = EventManager.RegisterRoutedEvent(
            "PropertyValueChanged", RoutingStrategy.Bubble, typeof(PropertyValueChangedEventHandler), typeof(PropertyGrid));
        public static readonly RoutedEvent SelectedPropertyItemChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedPropertyItemChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<PropertyItemBase>), typeof(PropertyGrid));

        private object _selectedObject;
        private PropertyItem _selectedItem;

        public event PropertyValueChangedEventHandler PropertyValueChanged
        {
            add { AddHandler(PropertyValueChangedEvent, value); }
            remove { RemoveHandler(PropertyValueChangedEvent, value); }
        }

        public event RoutedPropertyChangedEventHandler<PropertyItemBase> SelectedPropertyItemChanged
        {
            add { AddHandler(SelectedPropertyItemChangedEvent, value); }
            remove { RemoveHandler(SelectedPropertyItemChangedEvent, value); }
        }

        /// <summary>
        /// The name of the property in the chosen row.
        /// </summary>
        public object SelectedProperty => _selectedItem?.PropertyName;

        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                _selectedObject = value;
                var rows = new StackPanel();
                // Only string and bool properties get a row here, in reflection order and without
                // categories. Xceed's grid lists every browsable property, grouped by category by
                // default, with an editor per type. A null value throws at value.GetType() here,
                // while Xceed accepts null and shows no properties.
                var properties = value.GetType().GetProperties()
                    .Where(p => p.CanRead && p.CanWrite && (p.PropertyType == typeof(string) || p.PropertyType == typeof(bool)));
                foreach (var property in properties)
                {
                    rows.Children.Add(CreateRow(property.Name, property.PropertyType == typeof(bool)));
                }
                Content = new ScrollViewer { Content = rows };
            }
        }

        private PropertyItem CreateRow(string name, bool isBool)
        {
            var item = new PropertyItem { PropertyName = name };
            Control editor = isBool ? new CheckBox() : new TextBox();
            var binding = new Binding(name)
            {
                Source = _selectedObject,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                NotifyOnSourceUpdated = true,
                NotifyOnTargetUpdated = true
            };
            object lastValue = Value(name);
            editor.TargetUpdated += (sender, e) => lastValue = Value(name);
            editor.SourceUpdated += (sender, e) =>
            {
                object oldValue = lastValue;
                lastValue = Value(name);
                item.RaiseEvent(new PropertyValueChangedEventArgs(PropertyValueChangedEvent, item, oldValue, lastValue));
            };
            editor.SetBinding(isBool ? CheckBox.IsCheckedProperty : TextBox.TextProperty, binding);

            var label = new TextBlock { Text = name, Width = 220, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(label, Dock.Left);
            var row = new DockPanel { Margin = new Thickness(2) };
            row.Children.Add(label);
            row.Children.Add(editor);
            item.Content = new Border { Child = row, Background = Brushes.Transparent };
            item.PreviewMouseLeftButtonDown += (sender, e) => Select(item);
            item.GotKeyboardFocus += (sender, e) => Select(item);
            return item;
        }

        private object Value(string name)
        {
            return _selectedObject.GetType().GetProperty(name).GetValue(_selectedObject);
        }

        private void Select(PropertyItem item)
        {
            if (item == _selectedItem) return;
            PropertyItem oldItem = _selectedItem;
            if (oldItem != null) ((Border)oldItem.Content).Background = Brushes.Transparent;
            _selectedItem = item;
            ((Border)item.Content).Background = SystemColors.HighlightBrush;
            RaiseEvent(new RoutedPropertyChangedEventArgs<PropertyItemBase>(oldItem, item, SelectedPropertyItemChangedEvent));
        }
    }
}
