/*
 * Holds one row of values as an ordered list, filled by appending either raw values or values
 * converted to a given column type. count mirrors the list length after each insert, and GetItem
 * checks indexes against it. Equals compares an array with the row element by element. ReplaceGuid
 * swaps a matching Guid for a new one, whether the item is stored as a Guid or as a Guid string.
 */
using System;
using System.Collections.Generic;

namespace BrineBex.RenveTia.Objects
{
    public class RowData
    {
        private List<object> data = new List<object>();
        /// <summary>
        /// Cached length, kept in step with data by the array constructor and every insert.
        /// </summary>
        private int count = 0;
        public RowData()
        {
        }

        public RowData(object[] array)
        {
            data.AddRange(array);
            count = data.Count;
        }

        /// <summary>
        /// Pass the value 
        /// </summary>
        /// <param name="value">Value to insert.</param>
        /// <param name="type">Type of the Column it is associated with.</param>
        public void Insert(object value, System.Type type)
        {
            // The type name is lower-cased, so matching ignores case; for example typeof(int)
            // gives "system.int32", and "42" becomes 42.
            switch (type.ToString().ToLower())
            {
                case "system.string":
                    value = value.ToString();
                    break;
                case "system.guid":
                    value = new System.Guid(value.ToString());
                    break;
                case "system.datetime":
                    value = System.DateTime.Parse(value.ToString());
                    break;
                case "system.dbnull":
                    value = System.DBNull.Value;
                    break;
                case "system.int32":
                    value = System.Convert.ToInt32(value);
                    break;
                case "system.float":
                    value = System.Convert.ToDecimal(value);
                    break;
                case "system.decimal":
                    value = System.Convert.ToDecimal(value);
                    break;
                case "system.double":
                    value = System.Convert.ToDouble(value);
                    break;
                case "system.boolean":
                    // The string "1" or "True" (any case, as an export writes it) becomes true;
                    // any other value yields false.
                    value = value.Equals("1") || value.ToString().ToLower().Equals("true") ? true : false;
                    break;
                default:
                    // If we can't figure out its type, default to the value type.
                    break;
            }

            Insert(value);
        }

        /// <summary>
        /// Appends the value as-is and refreshes count; the typed overload also ends here.
        /// </summary>
        public void Insert(object value)
        {
            data.Add(value);
            count = data.Count;
        }

        public object GetItem(int index)
        {
            // With three items, index 3 throws here instead of reaching the list.
            if (index < count)
                return data[index];
            else
                throw new IndexOutOfRangeException("Index cannot be greater than the number of rows.");
        }

        public int Count
        {
            get { return count; }
        }

        public object[] Items
        {
            get { return (data.ToArray()); }
        }

        /// <summary>
        /// Returns false on a length mismatch or at the first differing position; Items builds a
        /// new array on each access.
        /// </summary>
        public bool Equals(object[] obj)
        {
            if (obj.Length != this.Items.Length)
                return false;

            for (int i = 0; i < obj.Length; i++)
            {
                if (!obj[i].Equals(this.Items[i]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Walks every item and replaces Guid items equal to existing, and string items that parse
        /// to existing; a match is stored as the Guid newVal even when the item was a string.
        /// </summary>
        public void ReplaceGuid(Guid existing, Guid newVal)
        {
            for (int i = 0; i < data.Count; i++)
            {
                Guid tempGuid;

                if (data[i].GetType().Equals(typeof(Guid)))
                {
                    if (data[i].Equals(existing))
                        data[i] = newVal;
                }
                else if (data[i].GetType().Equals(typeof(String)))
                {
                    try
                    {
                        tempGuid = new Guid(data[i].ToString());
                    }
                    catch (FormatException)
                    {
                        // Strings that do not parse as a Guid are left unchanged.
                        continue;
                    }

                    if (tempGuid.Equals(existing))
                        data[i] = newVal;
                }
            }
        }
    }
}
