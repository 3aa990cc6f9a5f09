/*
 * Empty base class; deriving from MarshalByRefObject makes subclasses marshal-by-reference
 * objects.
 */
using System;
using Microsoft.Practices.Unity;

namespace LanveNo.AOP
{
    public class AOPObject:MarshalByRefObject
    {
    }

   
}
