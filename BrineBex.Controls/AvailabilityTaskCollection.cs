using System.Collections.Generic;

namespace BrineBex.Controls
{
    /// <summary>
    /// One contact's tasks, drawn in the order they were added. A thin wrapper over a
    /// List, so duplicates, nulls and index exceptions follow List&lt;T&gt; behaviour.
    /// </summary>
    public class AvailabilityTaskCollection : IEnumerable<AvailabilityTask>
    {
        List<AvailabilityTask> tasks = new List<AvailabilityTask>();

        public AvailabilityTask this[int index]
        {
            get { return tasks[index]; }
        }

        public int Count
        {
            get { return tasks.Count; }
        }

        public void Add(AvailabilityTask value)
        {
            tasks.Add(value);
        }

        public void Clear()
        {
            tasks.Clear();
        }

        #region IEnumerable<AvailabilityTask> Members

        public IEnumerator<AvailabilityTask> GetEnumerator()
        {
            return tasks.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return tasks.GetEnumerator();
        }

        #endregion
    }
}
