/*
 * Marker attribute taking a type argument; its constructor keeps nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) {
    }
}
