using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using LongTermArchive;

namespace LongTermArchive
{
    /// <summary>
    /// Shows a ListBox inside a Grid as a simple context menu. OnOpen supplies the entries; OnClose
    /// gets the chosen entry.
    /// </summary>
    class PopupManager
    {
        public delegate List<object> OnOpenPopupEventHandlerType(string tag);
        public delegate void OnClosePopupEventHandlerType(object selectedItem);

        public Int32 Width { get; set; } = 150;
        public bool  IsOpen { get; set; } = false;

        private ListBox  _MyPopup;
        private Grid     _PopupParent;
        private DateTime _lastShow;


        public event OnOpenPopupEventHandlerType OnOpen;
        public event OnClosePopupEventHandlerType OnClose;



        public void ShowImagePopup(object sender, MouseButtonEventArgs e)
        {
            Image clickedItem = sender as Image;
            string tag = clickedItem?.Tag as string;

            Thickness position = new Thickness(0, (clickedItem.Margin.Top + 20), 20, 0);

            ShowPopup(position, tag, clickedItem.Parent as FrameworkElement, HorizontalAlignment.Right);
        }

        /// <summary>
        /// Records when the popup was shown so ClosePopup can ignore close requests from the same
        /// click.
        /// </summary>
        public void ShowDataGridPopup(Grid parent, Thickness position, string tag)
        {
            ShowPopup(position, tag, parent, HorizontalAlignment.Left);
            _lastShow = DateTime.Now;
        }

        /// <summary>
        /// Requests within 200 ms of a DataGrid popup being shown are ignored, because the click
        /// that opened it can also raise selection or mouse-down events.
        /// </summary>
        public void ClosePopup()
        {
            if (IsOpen)
            {
                if ((DateTime.Now - _lastShow).TotalMilliseconds < 200) { return; }     // dirty hack

                if (_PopupParent != null)
                {
                    _PopupParent.Children.Remove(_MyPopup);
                }

                _MyPopup      = null;
                _PopupParent  = null;
                IsOpen        = false;
            }
        }

        /// <summary>
        /// Only hits on a TextBlock whose DataContext is a T count; anything else gives default(T).
        /// </summary>
        public T GetClickedItem<T>(MouseButtonEventArgs e)
        {
            IInputElement isControlClicked = e.MouseDevice.DirectlyOver;

            if (isControlClicked != null)
            {
                if (isControlClicked is TextBlock clickedControl)
                {
                    object clickedItem = clickedControl.DataContext;

                    if (clickedItem is T)
                    {
                        return (T)clickedItem;
                    }
                }
            }

            return default(T);
        }


        /// <summary>
        /// Only one popup exists at a time, because any earlier one is removed from its parent
        /// first.
        /// </summary>
        private void ShowPopup(Thickness position, string tag, FrameworkElement nextParent, HorizontalAlignment alignment)
        {
            // If Popup is already created, remove it before creating a new one
            if (_PopupParent != null)
            {
                _PopupParent.Children.Remove(_MyPopup);
            }

            _MyPopup                    = new ListBox();
            _MyPopup.HorizontalAlignment = alignment;
            _MyPopup.VerticalAlignment  = VerticalAlignment.Top;
            _MyPopup.Margin             = position;
            _MyPopup.Width              = Width;
            _MyPopup.Background         = Brushes.GhostWhite;
            _MyPopup.BorderBrush        = Brushes.Black;
            _MyPopup.BorderThickness    = new Thickness(2, 2, 2, 2);

            // OnOpen must have a subscriber, otherwise this call throws.
            foreach(object itemString in OnOpen(tag))
            {
                _MyPopup.Items.Add(itemString);
            }

            // Each entry is given 25 pixels of height, for example four entries make 100 pixels.
            _MyPopup.Height = _MyPopup.Items.Count * 25;

            FrameworkElement next = nextParent;

            while (!(next is Grid)) { next = next.Parent as FrameworkElement;  }

            _PopupParent = next as Grid;

            _PopupParent.Children.Add(_MyPopup);

            IsOpen = true;

            // Permet de gerer l'evenement
            _MyPopup.SelectionChanged += (sender2, e2) =>
            {
                OnClose(_MyPopup.SelectedItem);

                _PopupParent.Children.Remove(_MyPopup);

                _MyPopup = null;
                _PopupParent = null;
                IsOpen = false;
            };
        }
    }
}
