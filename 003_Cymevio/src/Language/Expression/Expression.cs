using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cymevio.Language.Expression
{
    /// <summary>
    /// Evaluates a function call such as Ds("Sales.dset") or Ext("select 1", 2), whose arguments
    /// are quoted strings, numbers or further calls; a quoted string or a number alone evaluates to
    /// itself. Any other text, or a call of a function the context does not know, evaluates to null.
    /// </summary>
    public class Expression
    {
        private readonly string text;
        private readonly ExpressionContext context;
        private int pos;

        public Expression(string text, ExpressionContext context)
        {
            this.text = text ?? string.Empty;
            this.context = context;
        }

        public object Eval()
        {
            pos = 0;
            try
            {
                object value = Parse();
                SkipBlanks();
                return pos == text.Length ? value : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private object Parse()
        {
            SkipBlanks();
            if (pos >= text.Length)
                throw new FormatException();
            char quote = text[pos];
            if (quote == '"' || quote == '\'')
            {
                int end = text.IndexOf(quote, pos + 1);
                if (end < 0)
                    throw new FormatException();
                string s = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return s;
            }
            int start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.' || (pos == start && text[pos] == '-')))
                pos++;
            string token = text.Substring(start, pos - start);
            double number;
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number;

            Function function;
            SkipBlanks();
            if (token.Length == 0 || pos >= text.Length || text[pos] != '(' || !context.Functions.TryGetValue(token, out function))
                throw new FormatException();
            pos++;
            var args = new List<object>();
            SkipBlanks();
            while (pos < text.Length && text[pos] != ')')
            {
                args.Add(Parse());
                SkipBlanks();
                if (pos < text.Length && text[pos] == ',')
                    pos++;
                else if (pos >= text.Length || text[pos] != ')')
                    throw new FormatException();
            }
            if (pos >= text.Length || args.Count < function.MinParameters || args.Count > function.MaxParameters)
                throw new FormatException();
            pos++;
            return function.Eval(args.ToArray(), new ParseTreeEvaluator(context));
        }

        private void SkipBlanks()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }
    }

    /// <summary>
    /// What an expression runs against. The functions it can call are the Function classes (with a
    /// parameterless constructor) of the assembly that declares the context's own class, by Name.
    /// </summary>
    public class ExpressionContext
    {
        public ExpressionContext()
        {
            Functions = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);
            foreach (Type t in GetType().Assembly.GetTypes())
            {
                if (t.IsSubclassOf(typeof(Function)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var f = (Function)Activator.CreateInstance(t);
                    Functions[f.Name] = f;
                }
            }
        }

        public Dictionary<string, Function> Functions { get; private set; }
    }

    /// <summary>
    /// A function an expression can call by Name with MinParameters to MaxParameters arguments.
    /// </summary>
    public abstract class Function
    {
        public string Name { get; set; }

        public int MinParameters { get; set; }

        public int MaxParameters { get; set; }

        public Variables Arguments { get; set; }

        public abstract object Eval(object[] parameters, ParseTreeEvaluator tree);
    }

    /// <summary>
    /// Gives a function being evaluated the context of its expression.
    /// </summary>
    public class ParseTreeEvaluator
    {
        public ParseTreeEvaluator(ExpressionContext context)
        {
            Context = context;
        }

        public ExpressionContext Context { get; private set; }
    }

    /// <summary>
    /// Named values, by name regardless of case.
    /// </summary>
    public class Variables : Dictionary<string, object>
    {
        public Variables() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
