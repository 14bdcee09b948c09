/*
 * Marks fields and properties for serialization code to leave out.
 */
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class SerializationIgnoreAttribute : Attribute
{
    public SerializationIgnoreAttribute()
    {
    }
}
