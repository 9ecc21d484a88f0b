using Xamarin.Forms;

namespace FenbeTo.Mobile.Extensions
{
    public static class ViewExtension
    {
        /// <summary>
        /// Adds child to grid at the given cell and span.
        /// </summary>
        public static void AddChildrenToGrid(Grid grid, View child, int column, int row, int columnSpan, int rowSpan)
        {
            Grid.SetColumn(child, column);
            Grid.SetRow(child, row);
            Grid.SetColumnSpan(child, columnSpan);
            Grid.SetRowSpan(child, rowSpan);
            grid.Children.Add(child);
        }
    }
}
