// Small replacement for Boo's runtime services (Boo.Lang.Runtime), written from the scripts' calls:
// the late-bound indexing, operators, conversions and property writes they make.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>With no member name, indexes the target array by the given index.</summary>
        public static object GetSlice(object target, string name, object[] args) =>
            ((Array)(name == string.Empty ? target : GetMember(target, name))).GetValue(Convert.ToInt32(args[0]));

        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs) => operatorName switch
        {
            "op_LessThan" => Convert.ToDouble(lhs) < Convert.ToDouble(rhs),
            _ => throw new NotSupportedException(operatorName),
        };

        /// <summary>Negates a number, keeping its type.</summary>
        public static object InvokeUnaryOperator(string operatorName, object operand) => (operatorName, operand) switch
        {
            ("op_UnaryNegation", float f) => (object)-f,
            ("op_UnaryNegation", int i) => (object)-i,
            ("op_UnaryNegation", _) => -Convert.ToDouble(operand),
            _ => throw new NotSupportedException(operatorName),
        };

        public static bool ToBool(object value) => value != null && Convert.ToBoolean(value);
        public static double ToDouble(object value) => Convert.ToDouble(value);

        public static void SetProperty(object target, string name, object value) =>
            target.GetType().GetProperty(name).SetValue(target, value);

        internal static object GetMember(object target, string name) =>
            target.GetType().GetProperty(name).GetValue(target);
    }
}
