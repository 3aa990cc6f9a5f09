/*
 * Member-less marker attribute for methods, with no behavior of its own here.
 */
using System;

namespace LanveNo.AOP
{
    [AttributeUsage(AttributeTargets.Method)]
    public class IgnorePerformanceAttribute : Attribute
    {
        public IgnorePerformanceAttribute() { }
    }
}
