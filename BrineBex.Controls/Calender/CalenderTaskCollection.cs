/*
 * Holds calendar tasks in a private list and forwards each collection member except IsReadOnly
 * straight to it, so ordering, duplicates, index range checks and null handling follow List
 * behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrineBex.Controls.Calender
{
    public class CalenderTaskCollection:IList<CalenderTask>
    {
        /// <summary>
        /// Sole store: its order is the order tasks were added or inserted, and every index below
        /// refers to it.
        /// </summary>
        List<CalenderTask> tasks = new List<CalenderTask>();

        #region IList<CalenderTask> Members

        /// <summary>
        /// Returns -1 when the task is absent, using the default equality comparer for
        /// CalenderTask.
        /// </summary>
        public int IndexOf(CalenderTask value)
        {
            return tasks.IndexOf(value);
        }

        public void Insert(int index, CalenderTask value)
        {
            tasks.Insert(index, value);
        }

        public void RemoveAt(int index)
        {
            tasks.RemoveAt(index);
        }

        public CalenderTask this[int index]
        {
            get 
            { 
                return tasks[index]; 
            }
            set 
            { 
               tasks[index] = value; 
            }
        }

        #endregion

        #region ICollection<CalenderTask> Members

        public void Add(CalenderTask value)
        {
            tasks.Add(value);
        }

        public void Clear()
        {
            tasks.Clear();
        }

        public bool Contains(CalenderTask value)
        {
            return tasks.Contains(value);
        }

        public void CopyTo(CalenderTask[] array, int arrayIndex)
        {
            tasks.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return tasks.Count; }
        }

        public bool IsReadOnly
        {
            // False because Add, Insert, Remove and the indexer setter all change the list.
            get { return false; }
        }

        /// <summary>
        /// Removes only the first matching task and returns false when none matches.
        /// </summary>
        public bool Remove(CalenderTask value)
        {
            return tasks.Remove(value);
        }

        #endregion

        #region IEnumerable<CalenderTask> Members

        public IEnumerator<CalenderTask> GetEnumerator()
        {
            return tasks.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Hands out the same List enumerator, which throws if the list changes during enumeration.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return tasks.GetEnumerator();
        }

        #endregion
    }
}
