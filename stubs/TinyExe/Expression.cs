// Stand-in for the TinyExe formula evaluator: parses and evaluates a formula by handing the work on to Sprache.Calc.
// Functions are Math's names (Sqrt, Sin, Exp, Log, ...), ^ is power; a name it does not know is an error at Eval.
using System;
using System.Collections.Generic;
using Sprache;
using Sprache.Calc;

namespace TinyExe
{
    public class Expression
    {
        readonly System.Linq.Expressions.Expression<Func<Dictionary<string, double>, double>> function;

        public Expression(string text)
        {
            Errors = new List<Exception>();
            try
            {
                function = new XtensibleCalculator().ParseFunction(text);
            }
            catch (ParseException ex)
            {
                Errors.Add(ex);
            }
        }

        public List<Exception> Errors { get; private set; }

        public object Eval()
        {
            try
            {
                return function.Compile()(new Dictionary<string, double>());
            }
            catch (Exception ex)
            {
                Errors.Add(ex);
                return null;
            }
        }
    }
}
