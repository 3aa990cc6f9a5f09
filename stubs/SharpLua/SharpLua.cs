// Stand-in for SharpLua (managed Lua 5.1): only the LuaInterface and LuaFunction members that
// LanveNo calls (014 LuaLib, 015 LuaScript, 001 TestLua), handing all Lua work on to MoonSharp.
// Values cross as in SharpLua: a Lua number comes back as double, string as string, boolean as
// bool, nil as null, a function as LuaFunction. A Lua error (syntax or runtime) surfaces as
// MoonSharp's ScriptRuntimeException whose Message is the Lua error text with its position.
using System;
using System.Reflection;
using MoonSharp.Interpreter;

namespace SharpLua
{
    public class LuaInterface : IDisposable
    {
        private Script script = new Script();

        /// <summary>Makes a global Lua function that calls function on target (null for static).</summary>
        public void RegisterFunction(string path, object target, MethodBase function)
        {
            ParameterInfo[] parameters = function.GetParameters();
            script.Globals[path] = DynValue.NewCallback((context, args) =>
            {
                object[] clrArgs = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    clrArgs[i] = ToClr(i < args.Count ? args[i] : DynValue.Nil, parameters[i].ParameterType);
                object result;
                try
                {
                    result = function.Invoke(target, clrArgs);
                }
                catch (TargetInvocationException ex)
                {
                    // The method's own failure becomes a Lua error, so pcall can catch it.
                    throw new ScriptRuntimeException(ex.InnerException.Message);
                }
                return ToLua(result);
            }, path);
        }

        /// <summary>Gets or sets a Lua global.</summary>
        public object this[string fullPath]
        {
            get { return ToClr(script.Globals.Get(fullPath)); }
            set { script.Globals.Set(fullPath, ToLua(value)); }
        }

        /// <summary>Runs the chunk; its return values, or null when it returns none (as SharpLua).</summary>
        public object[] DoString(string chunk)
        {
            return ToResults(Run(() => script.DoString(chunk)));
        }

        /// <summary>The global function named fullPath, or null when that global is not a function.</summary>
        public LuaFunction GetFunction(string fullPath)
        {
            return ToClr(script.Globals.Get(fullPath)) as LuaFunction;
        }

        public void Dispose()
        {
            script = null;
        }

        internal object[] Call(DynValue function, object[] args)
        {
            return ToResults(Run(() => script.Call(function, Array.ConvertAll(args, ToLua))));
        }

        private static DynValue Run(Func<DynValue> work)
        {
            try
            {
                return work();
            }
            catch (InterpreterException ex) when (ex.DecoratedMessage != null && ex.DecoratedMessage != ex.Message)
            {
                // MoonSharp keeps the "chunk:(line,col):" position out of Message; as in SharpLua,
                // the message shown to users carries it.
                throw new ScriptRuntimeException(ex.DecoratedMessage);
            }
        }

        private object[] ToResults(DynValue value)
        {
            if (value.Type == DataType.Tuple)
            {
                if (value.Tuple.Length == 0) return null;
                object[] results = new object[value.Tuple.Length];
                for (int i = 0; i < results.Length; i++) results[i] = ToClr(value.Tuple[i]);
                return results;
            }
            return value.IsVoid() ? null : new object[] { ToClr(value) };
        }

        private DynValue ToLua(object value)
        {
            return value == null ? DynValue.Nil : DynValue.FromObject(script, value);
        }

        private object ToClr(DynValue value)
        {
            switch (value.Type)
            {
                case DataType.Nil:
                case DataType.Void: return null;
                case DataType.Number: return value.Number;
                case DataType.String: return value.String;
                case DataType.Boolean: return value.Boolean;
                case DataType.Function:
                case DataType.ClrFunction: return new LuaFunction(this, value);
                default: return value.ToObject();
            }
        }

        private object ToClr(DynValue value, Type type)
        {
            if (value.IsNil()) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return value.CastToString();   // numbers as Lua's tostring
            if (type == typeof(bool)) return value.CastToBool();
            if (type == typeof(object)) return ToClr(value);
            if (type.IsPrimitive || type == typeof(decimal))
            {
                double? number = value.CastToNumber();                // "12" coerces like Lua 5.1
                if (number == null) throw new ScriptRuntimeException("number expected, got " + value.Type.ToLuaTypeString());
                return Convert.ChangeType(number.Value, type);
            }
            return value.ToObject(type);
        }
    }

    public class LuaFunction : IDisposable
    {
        private LuaInterface lua;
        private DynValue function;

        internal LuaFunction(LuaInterface lua, DynValue function)
        {
            this.lua = lua;
            this.function = function;
        }

        /// <summary>Calls the function with args converted to Lua; its return values, or null when none.</summary>
        public object[] Call(params object[] args)
        {
            return lua.Call(function, args ?? new object[0]);
        }

        public void Dispose()
        {
            lua = null;
            function = null;
        }
    }
}
