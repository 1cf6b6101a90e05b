/*
 * Sortable record with an order number, a label, a source and a detail. Records compare by order
 * number alone, and print as order, label and detail.
 */
using System;
using System.Linq;

namespace App
{
    public struct ComparableRecord : IComparable<ComparableRecord>
    {
        internal Int32 SortOrder;
        internal String Label;
        internal String Source;
        internal String Detail;
    
        public override String ToString()
        {
            // Source is not part of the printed text.
            return String.Concat(
                SortOrder,
                ", ",
                Label,
                ", ",
                Detail
                );
        }

        public int CompareTo(ComparableRecord b)
        {
            return SortOrder.CompareTo(b.SortOrder);
        }
    }

}
