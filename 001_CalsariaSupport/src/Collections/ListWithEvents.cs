/*
 * Wraps List<T> so that additions and removals made through this class raise NodeAdded or
 * NodeRemoved once per affected item, carrying the item value. Removal methods copy the items that
 * are about to go before calling the base method, because the base methods do not hand them back.
 * The events are raised only after the list has changed.
 */
using System;
using System.Collections.Generic;

namespace Calsaria.Support.Collections
{
    public class ListWithEvents<T> : List<T>
    {
        public delegate void ListModifiedHandler(ListWithEvents<T> list, ListModifiedEventArgs eventArgs);
        public event ListModifiedHandler NodeAdded = delegate { };
        public event ListModifiedHandler NodeRemoved = delegate { };

        public ListWithEvents() : base() { }
        public ListWithEvents(IEnumerable<T> collection) : base(collection) { }
        public ListWithEvents(int capacity) : base(capacity) { }

        public void Add(T item)
        {
            base.Add(item);
            FireNodeAddedEvent(item);
        }

        public void AddRange(IEnumerable<T> collection)
        {
            base.AddRange(collection);
            foreach (T item in collection)
            {
                FireNodeAddedEvent(item);
            }
        }

        /// <summary>
        /// Clears from the end so that each item can be read, removed and reported one at a time,
        /// last to first.
        /// </summary>
        public void Clear()
        {
            while (Count > 0)
            {
                T item = this[Count - 1];
                base.RemoveAt(Count - 1);
                FireNodeRemovedEvent(item);
            }
        }

        public void Insert(int index, T item)
        {
            base.Insert(index, item);
            FireNodeAddedEvent(item);
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            base.InsertRange(index, collection);
            foreach (T item in collection)
            {
                FireNodeAddedEvent(item);
            }
        }

        public bool Remove(T item)
        {
            // base.Remove drops only the first equal element; the event carries the argument, not
            // the stored instance.
            if (base.Remove(item))
            {
                FireNodeRemovedEvent(item);
                return true;
            }
            return false;
        }

        public int RemoveAll(Predicate<T> match)
        {
            // FindAll snapshots the matches because base.RemoveAll returns only a count; the
            // events follow in list order.
            List<T> matches = FindAll(match);
            int removed = base.RemoveAll(match);
            foreach (T item in matches)
            {
                FireNodeRemovedEvent(item);
            }
            return removed;
        }

        public void RemoveAt(int index)
        {
            T item = this[index];
            base.RemoveAt(index);
            FireNodeRemovedEvent(item);
        }

        public void RemoveRange(int index, int count)
        {
            // GetRange copies the items first so they can still be reported once the range is
            // gone; an invalid index or count throws before any change.
            List<T> items = GetRange(index, count);
            base.RemoveRange(index, count);
            foreach (T item in items)
            {
                FireNodeRemovedEvent(item);
            }
        }

        private void FireNodeAddedEvent(T value)
        {
            // The delegate is copied to a local, so a handler removed between the check and the
            // call cannot make the call hit null.
            ListModifiedHandler temp = NodeAdded;
            if (temp != null)
            {
                temp(this, new ListModifiedEventArgs(value));
            }
        }

        private void FireNodeRemovedEvent(T value)
        {
            ListModifiedHandler temp = NodeRemoved;
            if (temp != null)
            {
                temp(this, new ListModifiedEventArgs(value));
            }
        }

        public class ListModifiedEventArgs : EventArgs
        {
            public T Value { get; private set; }

            public ListModifiedEventArgs(T value)
            {
                Value = value;
            }
        }
    }
}
