/*
 * Wraps a single value of any type as event arguments, settable through Data.
 */
using System;

public class EventArgs<T> : EventArgs
{
    public EventArgs(T input)
    {
        Data = input;
    }

    public T Data { get; set; }
}
