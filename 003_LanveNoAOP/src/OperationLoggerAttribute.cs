/*
 * Method marker that carries a LoggerCreateType.
 */
using System;

namespace LanveNo.AOP
{
    [AttributeUsage(AttributeTargets.Method)]
    public class OperationLoggerAttribute : Attribute
    {
        public OperationLoggerAttribute()
        {
            // If CreateType is not set where the attribute is applied, it is OperationAfter.
            this.CreateType = LoggerCreateType.OperationAfter;
        }

        private LoggerCreateType _Type;

        public LoggerCreateType CreateType
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
