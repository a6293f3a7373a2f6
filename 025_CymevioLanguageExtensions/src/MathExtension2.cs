/*
 * Exposes System.Math functions as instance methods behind the ISqlExtension contract. Each method
 * passes its arguments to the matching Math overload and returns the result boxed as object. The
 * class has no fields, so calls need no particular order and instances share no state. Overloads
 * differ only in parameter types, so the argument types the caller supplies decide which one runs.
 * For example, two ints select Max(int, int) and return a boxed int, while two doubles return a
 * boxed double.
 */
using System;

namespace Cymevio.Language.Extensions
{
    public class MathExtension2 : ISqlExtension
    {
        public MathExtension2()
        {
        }

        #region ISqlExtension Members

        /// <summary>
        /// The name is a constant, so every instance reports "Math".
        /// </summary>
        public string FullName()
        {
            return "Math";
        }

        public void Cancel()
        {

        }

        #endregion

        public void Clear()
        {

        }

        /// <summary>
        /// Inputs outside -1 to 1 give NaN instead of throwing, and the result is in radians.
        /// </summary>
        public object Acos(double d)
        {
            return Math.Acos(d);
        }

        public object Asin(double d)
        {
            return Math.Asin(d);
        }

        public object Atan(double d)
        {
            return Math.Atan(d);
        }

        /// <summary>
        /// The arguments come in the order y, then x. The result is the angle of the point (x, y)
        /// in radians, from -π to π, so Atan2(1, -1) gives about 2.356.
        /// </summary>
        public object Atan2(double y, double x)
        {
            return Math.Atan2(y, x);
        }

        public object Ceiling(decimal d)
        {
            return Math.Ceiling(d);
        }

        public object Ceiling(double a)
        {
            return Math.Ceiling(a);
        }

        public object Cos(double d)
        {
            return Math.Cos(d);
        }

        public object Cosh(double value)
        {
            return Math.Cosh(value);
        }

        public object Floor(decimal d)
        {
            return Math.Floor(d);
        }

        public object Floor(double d)
        {
            return Math.Floor(d);
        }   

        public object Sin(double a)
        {
            return Math.Sin(a);
        }

        public object Tan(double a)
        {
            return Math.Tan(a);
        }

        public object Sinh(double value)
        {
            return Math.Sinh(value);
        }

        public object Tanh(double value)
        {
            return Math.Tanh(value);
        }

        /// <summary>
        /// Without a mode, midpoints round to the nearest even value: 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public object Round(double a)
        {
            return Math.Round(a);
        }

        /// <summary>
        /// digits must lie between 0 and 15, otherwise Math.Round throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public object Round(double value, int digits)
        {
            return Math.Round(value, digits);
        }

        /// <summary>
        /// The mode affects only midpoints: with MidpointRounding.AwayFromZero, 2.5 gives 3 and
        /// -2.5 gives -3.
        /// </summary>
        public object Round(double value, MidpointRounding mode)
        {
            return Math.Round(value, mode);
        }

        public object Round(double value, int digits, MidpointRounding mode)
        {
            return Math.Round(value, digits, mode);
        }

        public object Round(decimal d)
        {
            return Math.Round(d);
        }

        /// <summary>
        /// For the decimal overloads, decimals must lie between 0 and 28, otherwise Math.Round
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public object Round(decimal d, int decimals)
        {
            return Math.Round(d, decimals);
        }

        public object Round(decimal d, MidpointRounding mode)
        {
            return Math.Round(d, mode);
        }

        public object Round(decimal d, int decimals, MidpointRounding mode)
        {
            return Math.Round(d, decimals, mode);
        }

        /// <summary>
        /// Truncate drops the fraction toward zero, so -2.7 becomes -2, whereas Floor gives -3.
        /// </summary>
        public object Truncate(decimal d)
        {
            return Math.Truncate(d);
        }

        public object Truncate(double d)
        {
            return Math.Truncate(d);
        }
        
        /// <summary>
        /// A negative input yields NaN rather than an exception.
        /// </summary>
        public object Sqrt(double d)
        {
            return Math.Sqrt(d);
        }

        /// <summary>
        /// Natural logarithm: 0 gives negative infinity and a negative input gives NaN.
        /// </summary>
        public object Log(double d)
        {
            return Math.Log(d);
        }

        public object Log10(double d)
        {
            return Math.Log10(d);
        }

        public object Exp(double d)
        {
            return Math.Exp(d);
        }

        public object Pow(double x, double y)
        {
            return Math.Pow(x, y);
        }

        /// <summary>
        /// The quotient is rounded to the nearest integer before subtracting, so IEEERemainder(11,
        /// 3) is 11 - 3*4 = -1, unlike 11 % 3, which is 2.
        /// </summary>
        public object IEEERemainder(double x, double y)
        {
            return Math.IEEERemainder(x, y);
        }

        public object Abs(sbyte value)
        {
            return Math.Abs(value);
        }

        public object Abs(short value)
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// Math.Abs throws OverflowException for the type's minimum value, such as int.MinValue,
        /// because its positive counterpart does not fit; the sbyte, short and long overloads
        /// behave the same way.
        /// </summary>
        public object Abs(int value)
        {
            return Math.Abs(value);
        }

        public object Abs(long value)
        {
            return Math.Abs(value);
        }

        public object Abs(float value)
        {
            return Math.Abs(value);
        }

        public object Abs(double value)
        {
            return Math.Abs(value);
        }

        public object Abs(decimal value)
        {
            return Math.Abs(value);
        }

        public object Max(sbyte val1, sbyte val2)
        {
            return Math.Max(val1, val2);
        }

        public object Max(byte val1, byte val2)
        {
            return Math.Max(val1, val2);
        }

        public object Max(short val1, short val2)
        {
            return Math.Max(val1, val2);
        }

        public object Max(ushort val1, ushort val2)
        {
            return Math.Max(val1, val2);
        }

        public object Max(int val1, int val2)
        {
            return Math.Max(val1, val2);
        }

        public object Max(uint val1, uint val2)
        {
            return Math.Max(val1, val2);
        }

        public object Max(long val1, long val2)
        {
            return Math.Max(val1, val2);
        }

        public object Max(ulong val1, ulong val2)
        {
            return Math.Max(val1, val2);
        }

        public object Max(float val1, float val2)
        {
            return Math.Max(val1, val2);
        }

        /// <summary>
        /// If either argument is NaN the result is NaN; the float overload and the floating-point
        /// Min overloads behave the same way.
        /// </summary>
        public object Max(double val1, double val2)
        {
            return Math.Max(val1, val2);
        }
        
        public object Max(decimal val1, decimal val2)
        {
            return Math.Max(val1, val2);
        }

        public object Min(sbyte val1, sbyte val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(byte val1, byte val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(short val1, short val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(ushort val1, ushort val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(int val1, int val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(uint val1, uint val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(long val1, long val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(ulong val1, ulong val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(float val1, float val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(double val1, double val2)
        {
            return Math.Min(val1, val2);
        }

        public object Min(decimal val1, decimal val2)
        {
            return Math.Min(val1, val2);
        }

        /// <summary>
        /// Logarithm of a in the given base, so Log(8, 2) is 3; a base of 1 gives NaN.
        /// </summary>
        public object Log(double a, double newBase)
        {
            return Math.Log(a, newBase);
        }

        /// <summary>
        /// Every Sign overload returns a boxed int of -1, 0 or 1, whatever the argument type.
        /// </summary>
        public object Sign(sbyte value)
        {
            return Math.Sign(value);
        }

        public object Sign(short value)
        {
            return Math.Sign(value);
        }

        public object Sign(int value)
        {
            return Math.Sign(value);
        }

        public object Sign(long value)
        {
            return Math.Sign(value);
        }

        public object Sign(float value)
        {
            return Math.Sign(value);
        }

        /// <summary>
        /// A NaN argument makes Math.Sign throw ArithmeticException, and the float overload does
        /// the same.
        /// </summary>
        public object Sign(double value)
        {
            return Math.Sign(value);
        }

        public object Sign(decimal value)
        {
            return Math.Sign(value);
        }

        /// <summary>
        /// The product is computed as a long, so BigMul(int.MaxValue, 2) gives 4294967294 without
        /// overflowing.
        /// </summary>
        public object BigMul(int a, int b)
        {
            return Math.BigMul(a, b);
        }

        /// <summary>
        /// Returns the boxed quotient and passes the remainder back through result. Both truncate
        /// toward zero, so DivRem(-7, 2, out r) returns -3 with r = -1. A divisor of zero throws
        /// DivideByZeroException.
        /// </summary>
        public object DivRem(int a, int b, out int result)
        {
            return Math.DivRem(a, b, out result);
        }
    }
}
