/*
 * Two values marking a log entry as made before or after an operation.
 */
using Microsoft.Practices.Unity.InterceptionExtension;

namespace LanveNo.AOP
{
    public enum LoggerCreateType
    {
        OperationBefore = 0,
        OperationAfter  = 1
    }
}
