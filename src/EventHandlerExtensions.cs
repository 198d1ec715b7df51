/*
 * Builds EventArgs for a handler's argument type; the handler instance itself is never used.
 */
using System;

public static class EventHandlerExtensions
{
    public static EventArgs<T> Arg<T>(this EventHandler<EventArgs<T>> a, T argument)
    {
        return new EventArgs<T>(argument);
    }
}
