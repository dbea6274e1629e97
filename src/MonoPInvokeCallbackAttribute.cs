/*
 * Attribute for marking methods that native code calls back into; its constructor ignores the
 * given type.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {

    }
}
