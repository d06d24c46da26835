using System;
using System.Data;
using System.Collections;
using Sage.STO.ABStoredProcedures;

namespace Sage.LiveCode.CodeSpace
{
    /// <summary>
    /// Removes repeated rows from a single-table DataSet. Any other table count is returned
    /// unchanged.
    /// </summary>
    class Distinct
    {
        public static DataSet ApplyDistinct(
            DataSet dataSet)
        {
            DataSet distinctDataSet = dataSet;
            if (dataSet.Tables.Count != 1)
            {
                return distinctDataSet;
            }

            // Any failure leaves the caller with the input DataSet as it was.
            try
            {
                DataTable table = dataSet.Tables[0];
                Hashtable hashtable = new Hashtable();
                // Put each "row" (record) into a hash table, keyed by its field values.
                foreach (DataRow dataRow in table.Rows)
                {
                    // Get a snapshot of the row.
                    object[] allFields = dataRow.ItemArray;

                    // Build a single key by which to identify each row in the hash 
                    // table.
                    string rowId = "";
                    // Each field's text is followed by \x0001. A row ("A", 5) gives the key
                    // "A\x0001" + "5\x0001", and the separator keeps ("ab","c") apart from
                    // ("a","bc").
                    foreach (object id in allFields)
                    {
                        // 'x0001' is just a unique character to keep the single string
                        // from being mistaken. It could be anything that is
                        // is very unlikely to be a part of any flat field data.
                        // A null field gives \x0002, so it stays apart from an empty string.
                        rowId += String.Format("{0}\x0001", id is DBNull ? "\x0002" : id.ToString());
                    }

                    // Make sure the row isn't already in the hash table. If so, then ignore it.
                    if (!hashtable.Contains(rowId))
                    {
                        // The first row with a given key is kept, and later identical rows are
                        // dropped.
                        hashtable.Add(rowId, dataRow);
                    }
                }

                // The rows that exist in the hash table are the only unique (distinct)
                // rows at this point. Create a new table out of them.
                // Clone copies the schema and table name without rows, so each ItemArray added
                // below fits the columns.
                DataTable distinctTable = table.Clone();
                // Hashtable order is not insertion order, so the distinct rows may come out in a
                // different order than the input.
                foreach (DataRow dataRow in hashtable.Values)
                {
                    distinctTable.Rows.Add(dataRow.ItemArray);
                }

                // Just like we do with the aggregate functions, wrap the new
                // distinct table in a DataSet
                DataSet newDataSet = new DataSet();
                newDataSet.Tables.Add(distinctTable);
                distinctDataSet = newDataSet;
            }
            catch (Exception)
            {
                // Don't change the results. Just return whatever the original dataset was
            }

            return distinctDataSet;
        }
    }
}
