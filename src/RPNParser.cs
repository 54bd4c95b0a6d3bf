/*
 * The evaluation takes two passes: a shunting-yard scan turns the text into a postfix token list,
 * then a value stack works through it. Whole results print without decimals; all others are
 * rounded to two places.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Evaluates an arithmetic text such as "1500*10/100" (numbers, + - * / %, brackets) through
/// reverse Polish notation. Any other text throws FormatException, so callers keep their text.
/// </summary>
public static class RPNParser
{
	public static string EvaluateExpression(string a_Expression)
	{
		List<string> output = new List<string>();
		Stack<char> ops = new Stack<char>();
		// This is true where a number may start, so a minus there is a sign and not subtraction;
		// "-3*2" reads -3 as one token.
		bool expectOperand = true;

		for (int i = 0; i < a_Expression.Length; i++)
		{
			char c = a_Expression[i];
			if (c == ' ')
				continue;

			if (char.IsDigit(c) || c == '.' || (c == '-' && expectOperand))
			{
				int start = i++;
				while (i < a_Expression.Length && (char.IsDigit(a_Expression[i]) || a_Expression[i] == '.'))
					i++;
				// The i-- steps back one so that the loop's own i++ lands on the first character
				// after the number.
				output.Add(a_Expression.Substring(start, i-- - start));
				expectOperand = false;
			}
			else if (c == '(')
			{
				ops.Push(c);
			}
			else if (c == ')')
			{
				while (ops.Count > 0 && ops.Peek() != '(')
					output.Add(ops.Pop().ToString());
				if (ops.Count == 0)
					throw new FormatException(a_Expression);
				ops.Pop();
			}
			else if ("+-*/%".IndexOf(c) >= 0 && !expectOperand)
			{
				// Equal or higher operators are popped first, so operators of the same level run
				// left to right: 8-3-2 gives 3, not 7.
				while (ops.Count > 0 && ops.Peek() != '(' && Precedence(ops.Peek()) >= Precedence(c))
					output.Add(ops.Pop().ToString());
				ops.Push(c);
				expectOperand = true;
			}
			else
			{
				throw new FormatException(a_Expression);
			}
		}
		while (ops.Count > 0)
		{
			if (ops.Peek() == '(')
				throw new FormatException(a_Expression);
			output.Add(ops.Pop().ToString());
		}

		Stack<double> values = new Stack<double>();
		foreach (string token in output)
		{
			if (token.Length == 1 && "+-*/%".IndexOf(token[0]) >= 0)
			{
				double b = values.Pop(), a = values.Pop();
				switch (token[0])
				{
					case '+': values.Push(a + b); break;
					case '-': values.Push(a - b); break;
					case '*': values.Push(a * b); break;
					// A zero divisor gives infinity or NaN under double arithmetic rather than
					// throwing.
					case '/': values.Push(a / b); break;
					default: values.Push(a % b); break;
				}
			}
			else
			{
				values.Push(double.Parse(token, CultureInfo.InvariantCulture));
			}
		}
		if (values.Count != 1)
			throw new FormatException(a_Expression);

		double result = values.Pop();
		// Whole values inside the long range print as integers: 1500*10/100 gives "150", while
		// 10/4 gives "2.5".
		if (result == Math.Floor(result) && Math.Abs(result) < long.MaxValue)
			return ((long)result).ToString();
		return Math.Round(result, 2).ToString(CultureInfo.InvariantCulture);
	}

	private static int Precedence(char a_Op)
	{
		// Only + and - rank low; *, / and % share the higher level.
		return a_Op == '+' || a_Op == '-' ? 1 : 2;
	}
}
