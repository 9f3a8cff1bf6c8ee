/*
 * Supplies the row ordering for sorting a list view by a chosen column. Text that parses as a
 * number on both sides is compared by value, and anything else is compared by ordinal characters.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace tov_vista
{
    /// <summary>
    /// Orders list items by the text of one column, numbers by value, reversed when descending.
    /// </summary>
    class ListViewItemComparer : IComparer
    {
        private int col;
        private SortOrder order;

        public ListViewItemComparer(int column, SortOrder order)
        {
            col = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            string a = ((ListViewItem)x).SubItems[col].Text;
            string b = ((ListViewItem)y).SubItems[col].Text;
            double da, db;
            int result;
            // Both cells must parse to compare numerically, so "9" sorts before "10", but "9"
            // against "N/A" falls back to ordinal text order.
            if (double.TryParse(a, out da) && double.TryParse(b, out db))
                result = da.CompareTo(db);
            else
                result = String.CompareOrdinal(a, b);
            // Any order other than Descending, including None, sorts ascending.
            return (order == SortOrder.Descending) ? -result : result;
        }
    }
}
