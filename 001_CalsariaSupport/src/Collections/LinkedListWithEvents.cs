/*
 * Extends LinkedList<T> so that every add or remove made through this class raises NodeAdded or
 * NodeRemoved with the affected node. Each method runs the base operation first and raises the
 * event only afterwards, so handlers see the list already changed, and a base call that throws
 * raises nothing. The methods hide the base members rather than override them, so calls made
 * through a LinkedList<T> or collection-interface reference go straight to the base class and
 * raise no event.
 */
using System;
using System.Collections.Generic;

namespace Calsaria.Support.Collections
{
    public class LinkedListWithEvents<T> : LinkedList<T>
    {
        public void AddAfter(LinkedListNode<T> node, LinkedListNode<T> newNode)
        {
            base.AddAfter(node, newNode);
            RaiseNodeAddedEvent(newNode);
        }

        public LinkedListNode<T> AddAfter(LinkedListNode<T> node, T value)
        {
            LinkedListNode<T> newNode = base.AddAfter(node, value );
            RaiseNodeAddedEvent(newNode);
            return newNode;
        }

        public void AddBefore(LinkedListNode<T> node, LinkedListNode<T> newNode)
        {
            base.AddBefore(node, newNode);
            RaiseNodeAddedEvent(newNode);
        }

        public LinkedListNode<T> AddBefore(LinkedListNode<T> node, T value)
        {
            LinkedListNode<T> newNode = base.AddBefore(node, value);
            RaiseNodeAddedEvent(newNode);
            return newNode;
        }

        public void AddFirst(LinkedListNode<T> node)
        {
            base.AddFirst(node);
            RaiseNodeAddedEvent(node);
        }

        public LinkedListNode<T> AddFirst(T value)
        {
            LinkedListNode<T> newNode = base.AddFirst(value);
            RaiseNodeAddedEvent(newNode);
            return newNode;
        }

        public void AddLast(LinkedListNode<T> node)
        {
            base.AddLast(node);
            RaiseNodeAddedEvent(node);
        }

        public LinkedListNode<T> AddLast(T value)
        {
            LinkedListNode<T> newNode = base.AddLast(value);
            RaiseNodeAddedEvent(newNode);
            return newNode;
        }

        /// <summary>
        /// Removes node by node from the end through this class's RemoveLast, so one NodeRemoved is
        /// raised per node, last to first; an empty list raises nothing.
        /// </summary>
        public void Clear()
        {
            while (Count > 0)
            {
                RemoveLast();
            }
        }

        public void Remove(LinkedListNode<T> node)
        {
            base.Remove(node);
            RaiseNodeRemovedEvent(node);
        }

        public bool Remove(T value)
        {
            // Find returns the first node holding an equal value, so only that one occurrence is
            // removed and reported; false means nothing changed and no event was raised.
            LinkedListNode<T> node = base.Find(value);
            if (node != null)
            {
                base.Remove(node);
                RaiseNodeRemovedEvent(node);
                return true;
            }
            return false;
        }

        public void RemoveFirst()
        {
            // First is read before the removal because afterwards it points at the next node; on
            // an empty list the base call throws before any event.
            LinkedListNode<T> node = First;
            base.RemoveFirst();
            RaiseNodeRemovedEvent(node);
        }

        public void RemoveLast()
        {
            LinkedListNode<T> node = Last;
            base.RemoveLast();
            RaiseNodeRemovedEvent(node);
        }

        public delegate void ListModifiedHandler(LinkedListWithEvents<T> list, LinkedListModifiedEventArgs eventArgs);
        /// <summary>
        /// The empty initial handler keeps each event non-null, so the raise helpers invoke it
        /// without a check.
        /// </summary>
        public event ListModifiedHandler NodeAdded = delegate { };
        public event ListModifiedHandler NodeRemoved = delegate { };

        private void RaiseNodeAddedEvent(LinkedListNode<T> node)
        {
            NodeAdded(this, new LinkedListModifiedEventArgs(node));
        }

        private void RaiseNodeRemovedEvent(LinkedListNode<T> node)
        {
            NodeRemoved(this, new LinkedListModifiedEventArgs(node));
        }

        public class LinkedListModifiedEventArgs : EventArgs
        {
            public LinkedListNode<T> Node { get; private set; }

            public LinkedListModifiedEventArgs(LinkedListNode<T> node)
            {
                Node = node;
            }
        }
    }
}
