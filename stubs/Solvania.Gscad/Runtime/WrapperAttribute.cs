// Stand-in for the CAD host's attribute that names the native class a managed wrapper stands for.
// The host reads it when it wraps native objects; the stand-in keeps nothing.
using System;

namespace Solvania.Gscad.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WrapperAttribute : Attribute
    {
        public WrapperAttribute(string nativeClassName)
        {
        }
    }
}
