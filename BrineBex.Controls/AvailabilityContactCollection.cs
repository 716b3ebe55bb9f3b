using System.Collections.Generic;

namespace BrineBex.Controls
{
    /// <summary>
    /// The rows of an AvailabilityControl: contact i is row i. A thin wrapper over a
    /// List, so duplicates, nulls and index exceptions follow List&lt;T&gt; behaviour.
    /// </summary>
    public class AvailabilityContactCollection : IEnumerable<AvailabilityContact>
    {
        List<AvailabilityContact> contacts = new List<AvailabilityContact>();

        public AvailabilityContact this[int index]
        {
            get { return contacts[index]; }
        }

        public int Count
        {
            get { return contacts.Count; }
        }

        public void Add(AvailabilityContact value)
        {
            contacts.Add(value);
        }

        public void Clear()
        {
            contacts.Clear();
        }

        #region IEnumerable<AvailabilityContact> Members

        public IEnumerator<AvailabilityContact> GetEnumerator()
        {
            return contacts.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return contacts.GetEnumerator();
        }

        #endregion
    }
}
