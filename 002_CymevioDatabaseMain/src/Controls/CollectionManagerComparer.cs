/*
 * Orders ListView rows in a collection list. Column 1 is ranked numerically by the CountAsNumber
 * of each row's CollectionData tag, and every other column by its subitem text, in the direction
 * fixed at construction.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Cymevio.Database.Provider.Mongo.Data;
using Generics=System.Collections.Generic;

namespace Cymevio.Database.Main.Controls
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class CollectionManagerComparer : IComparer
    {
        private bool m_inAscending;

        public static bool isNameAscending=true;
        public static bool isRowsAscending=true;

        /// <summary>
        /// The alphabetic argument is not read: Alphabetic comes from the column index alone and is
        /// false only for column 1.
        /// </summary>
        public CollectionManagerComparer(int columnIndex, bool isAscending, bool alphabetic)
        {
            this.Column = columnIndex;
            this.Alphabetic = columnIndex==1 ? false : true;
            this.m_inAscending = isAscending;
        }

        public readonly int Column;
        public readonly bool Alphabetic;

        public int Compare(object x, object y)
        {
            //
            // Cast the objects to be compared to ListViewItem objects.
            //
            var item1 = (ListViewItem)x;
            var item2 = (ListViewItem)y;

            //
            // Compare the two items as alphanumeric or numeric value.
            //
            if (Alphabetic)
            {
                var str1 = item1.SubItems[Column].Text;
                var str2 = item2.SubItems[Column].Text;

                // Descending order is produced by swapping the arguments rather than by negating
                // the result.
                return m_inAscending ? String.Compare(str1, str2) : String.Compare(str2, str1);
            }
            // The numeric path needs both row tags to be CollectionData instances.
            var coll1 = item1.Tag as CollectionData;
            var coll2 =  item2.Tag as CollectionData;
            
            // Example: ascending with counts 5 and 3 returns 1, while 3 and 5 falls past the
            // equality test to -1. Descending flips both cases, so 3 and 5 returns 1.
            if(m_inAscending)
            {
                if(coll1.CountAsNumber > coll2.CountAsNumber)
                    return 1;
            }
            else
            {
                if (coll1.CountAsNumber < coll2.CountAsNumber)
                    return 1;
            }
            if (coll1.CountAsNumber == coll2.CountAsNumber)
                return 0;

            return -1;
        }
    }

}
