/*
 * Stores a table name and its column names in insertion order; only code in the same assembly can
 * add columns.
 */
using System.Collections.Generic;
using System.Linq;

namespace GramLoc
{
    public class TableSchema
    {
        protected string mTableName;
        public string TableName { get { return mTableName; } }
        /// <summary>
        /// Each read returns a new array, so editing it leaves the stored columns unchanged.
        /// </summary>
        public string[] Columns { get { return mColumns.ToArray(); } }
        protected List<string> mColumns = new List<string>();
        public TableSchema(string name) 
        {
            mTableName = name;
        }
        internal void AddColumn(string name) 
        {
            mColumns.Add(name); 
        }
    }
}
