/*
 * Holds helper types: a parse-context enumeration, reflected member metadata with a field flag and
 * type, and an IJsonWrapper factory delegate.
 */
namespace LitJson
{
    using System;
    using System.Reflection;

    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
