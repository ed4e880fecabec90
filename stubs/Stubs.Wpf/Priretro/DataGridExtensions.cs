// Stand-in for Priretro.WPF.DataGridExtensions of the Priretro library, which no registry serves.
using System.Windows.Controls;

namespace Priretro.WPF
{
    public class DataGridExtensions
    {
        private readonly DataGrid _grid;

        public DataGridExtensions(DataGrid grid)
        {
            _grid = grid;
        }

        /// <summary>
        /// Scrolls the last row into view.
        /// </summary>
        public void ScrollToEnd()
        {
            if (_grid.Items.Count > 0)
            {
                _grid.ScrollIntoView(_grid.Items[_grid.Items.Count - 1]);
            }
        }
    }
}
