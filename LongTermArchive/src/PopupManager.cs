/*
 * Shows a ListBox as a simple context menu inside the nearest enclosing Grid. The owner supplies
 * the entries through OnOpen, keyed by a tag, and receives the picked entry through OnClose, after
 * which the list is removed. Only one popup exists at a time: showing again removes the previous
 * one first, and ClosePopup removes it without a selection. _lastShow lets ClosePopup ignore calls
 * that come within 200 ms of a data-grid show.
 */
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
    class PopupManager
    {
        public delegate List<object> OnOpenPopupEventHandlerType(string tag);
        public delegate void OnClosePopupEventHandlerType(object selectedItem);

        /// <summary>
        /// Width is applied to each new popup, while the height comes from the entry count.
        /// </summary>
        public Int32 Width { get; set; } = 150;
        public bool  IsOpen { get; set; } = false;

        private ListBox  _popup;
        private Grid     _popupParent;
        private DateTime _lastShow;


        public event OnOpenPopupEventHandlerType OnOpen;
        public event OnClosePopupEventHandlerType OnClose;



        public void ShowImagePopup(object sender, MouseButtonEventArgs e)
        {
            Image clickedItem = sender as Image;
            string tag = clickedItem?.Tag as string;

            // Puts the popup 20 px below the image's top margin and 20 px in from the right edge,
            // aligned right.
            Thickness position = new Thickness(0, (clickedItem.Margin.Top + 20), 20, 0);

            ShowPopup(position, tag, clickedItem.Parent as FrameworkElement, HorizontalAlignment.Right);
        }

        public void ShowDataGridPopup(Grid parent, Thickness position, string tag)
        {
            ShowPopup(position, tag, parent, HorizontalAlignment.Left);
            _lastShow = DateTime.Now;
        }

        public void ClosePopup()
        {
            if (IsOpen)
            {
                // ShowImagePopup does not set _lastShow, so this guard only measures time since
                // the last data-grid popup.
                if ((DateTime.Now - _lastShow).TotalMilliseconds < 200) { return; }     // dirty hack

                if (_popupParent != null)
                {
                    _popupParent.Children.Remove(_popup);
                }

                _popup        = null;
                _popupParent  = null;
                IsOpen        = false;
            }
        }

        /// <summary>
        /// Returns the DataContext of the TextBlock directly under the mouse when it is a T;
        /// otherwise, for example on padding or another element, it returns default(T).
        /// </summary>
        public T GetClickedItem<T>(MouseButtonEventArgs e)
        {
            IInputElement elementUnderMouse = e.MouseDevice.DirectlyOver;

            if (elementUnderMouse != null)
            {
                if (elementUnderMouse is TextBlock clickedControl)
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


        private void ShowPopup(Thickness position, string tag, FrameworkElement nextParent, HorizontalAlignment alignment)
        {
            // If Popup is already created, remove it before creating a new one
            if (_popupParent != null)
            {
                _popupParent.Children.Remove(_popup);
            }

            _popup                    = new ListBox();
            _popup.HorizontalAlignment = alignment;
            _popup.VerticalAlignment  = VerticalAlignment.Top;
            _popup.Margin             = position;
            _popup.Width              = Width;
            _popup.Background         = Brushes.GhostWhite;
            _popup.BorderBrush        = Brushes.Black;
            _popup.BorderThickness    = new Thickness(2, 2, 2, 2);

            foreach(object itemString in OnOpen(tag))
            {
                _popup.Items.Add(itemString);
            }

            // 25 px per entry, so four entries give a height of 100 px.
            _popup.Height = _popup.Items.Count * 25;

            FrameworkElement next = nextParent;

            // Walks up the logical parents until a Grid is found; the start element counts if it
            // is already a Grid.
            while (!(next is Grid)) { next = next.Parent as FrameworkElement;  }

            _popupParent = next as Grid;

            _popupParent.Children.Add(_popup);

            IsOpen = true;

            // Permet de gerer l'evenement
            _popup.SelectionChanged += (sender2, e2) =>
            {
                // Any selection ends the popup: the handler receives the entry first, then the
                // ListBox is detached and the state is cleared so the next ShowPopup starts fresh.
                OnClose(_popup.SelectedItem);

                _popupParent.Children.Remove(_popup);

                _popup = null;
                _popupParent = null;
                IsOpen = false;
            };
        }
    }
}
