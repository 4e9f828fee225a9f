// Stand-in for Mono.Android: Android.Runtime.GeneratedEnumAttribute, the marker the bindings put on
// parameters that take a Java int constant as a C# enum.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
