/*
 * Event data carrying the old and new value of a slot, plus the accessor that names the slot.
 */
using System;

namespace Torvero.MTCorrector.Data
{
    public class ValueChangedEventArgs<TContainer, TData> : EventArgs where TData : class
    {
        public ValueChangedEventArgs(TData oldValue, TData newValue, Accessor<TContainer, TData> accessor)
        {
            // Reference comparison under the class constraint. Identical instances, including two
            // nulls, are rejected, so the event may only be raised on a real change.
            if (oldValue == newValue)
            {
                throw new ArgumentException();
            }

            OldValue = oldValue;
            NewValue = newValue;
            Accessor = accessor;
        }

        public TData OldValue { get; }

        public TData NewValue { get; }

        public Accessor<TContainer, TData> Accessor { get; }
    }
}
