// Stand-in for R.NET's R values: each one names its value in the R session (Expression) and holds what was read back from R.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RDotNet
{
    public class SymbolicExpression
    {
        protected readonly REngine Engine;

        internal SymbolicExpression(REngine engine, string expression)
        {
            Engine = engine;
            Expression = expression;
        }

        internal string Expression { get; }

        public NumericVector AsNumeric() => (NumericVector)Engine.Evaluate($"as.numeric({Expression})");

        public IntegerVector AsInteger() => (IntegerVector)Engine.Evaluate($"as.integer({Expression})");

        public GenericVector AsList() => (GenericVector)Engine.Evaluate($"as.list({Expression})");

        public DataFrame AsDataFrame() => (DataFrame)Engine.Evaluate($"as.data.frame({Expression})");

        public Function AsFunction() => (Function)Engine.Evaluate($"as.function({Expression})");
    }

    public abstract class Vector<T> : SymbolicExpression, IEnumerable<T>
    {
        readonly T[] values;

        internal Vector(REngine engine, string expression, T[] values) : base(engine, expression)
        {
            this.values = values;
        }

        public int Length => values.Length;

        /// <summary>
        /// Read only, over values copied from R when the vector was made, whereas R.NET's vector
        /// indexers can also set elements in R's memory.
        /// </summary>
        public T this[int index] => values[index];

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)values).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NumericVector : Vector<double>
    {
        internal NumericVector(REngine engine, string expression, double[] values) : base(engine, expression, values)
        {
        }
    }

    public class IntegerVector : Vector<int>
    {
        internal IntegerVector(REngine engine, string expression, int[] values) : base(engine, expression, values)
        {
        }
    }

    // A list: its elements are read from R when they are asked for.
    public class GenericVector : SymbolicExpression, IEnumerable<SymbolicExpression>
    {
        internal GenericVector(REngine engine, string expression, int length) : base(engine, expression)
        {
            Length = length;
        }

        public int Length { get; }

        /// <summary>
        /// Each read evaluates in R again and keeps the element as a new session value, whereas
        /// R.NET reads elements straight from R's memory.
        /// </summary>
        public SymbolicExpression this[int index] => Engine.Evaluate($"{Expression}[[{index + 1}]]");

        public SymbolicExpression this[string name] => Engine.Evaluate($"{Expression}[['{name.Replace("\\", "\\\\").Replace("'", "\\'")}']]");

        public IEnumerator<SymbolicExpression> GetEnumerator() => Enumerable.Range(0, Length).Select(i => this[i]).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DataFrame : GenericVector
    {
        internal DataFrame(REngine engine, string expression, int length) : base(engine, expression, length)
        {
        }
    }

    public class Function : SymbolicExpression
    {
        internal Function(REngine engine, string expression) : base(engine, expression)
        {
        }
    }
}
