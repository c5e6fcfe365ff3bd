/*
 * An attribute whose constructor accepts a Type argument and discards it.
 */
using System;
public sealed class MonoPInvokeCallbackAttribute : System.Attribute 
{
    public MonoPInvokeCallbackAttribute(Type type){ }
}
