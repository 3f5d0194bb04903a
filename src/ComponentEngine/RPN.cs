/*
 * Compiles a formula once in the constructor, a shunting-yard pass that fills output with postfix
 * tokens, then evaluates that list on a value stack at each Evaluate call. output is the only
 * state the two phases share, and Evaluate only reads it, so one instance serves many evaluations.
 * Most syntax errors throw FormatException from the constructor; operand shortfalls throw it from
 * Evaluate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ComponentEngine
{
	/// <summary>
	/// A skill or buff value formula, turned into reverse Polish notation once and evaluated per use.
	/// Syntax: numbers, + - * / % ^ (power, right-associative, above unary minus: -2^2 is -4),
	/// unary minus, parentheses,
	/// min(x,y) max(x,y) abs(x) floor(x) ceil(x), and unit values a.NAME (attacker) and t.NAME
	/// (target), where NAME is an EnumAttrType name or iLevel; a missing unit reads 0.
	/// Example: "a.iAttack*1.5-t.iDefense" is (attack * 1.5) - defense.
	/// </summary>
	public class RPN
	{
		private enum Kind { Number, Variable, Operator, Function, Negate, LeftParen }

		private struct Token
		{
			public Kind kind;
			public double number;
			public string text;
			public bool target;
			public EnumAttrType attr;
			public int args;
		}

		private List<Token> output = new List<Token>();

		public RPN(string formula)
		{
			Stack<Token> ops = new Stack<Token>();
			Stack<int> argCounts = new Stack<int>();
			// Tells a unary minus (at the start, after '(' ',' or an operator) from subtraction.
			bool expectOperand = true;
			int i = 0;
			while (i < formula.Length)
			{
				char c = formula[i];
				if (char.IsWhiteSpace(c))
				{
					i++;
				}
				else if (char.IsDigit(c) || c == '.')
				{
					int start = i;
					// double.Parse with the invariant culture reads '.' as the decimal point and
					// throws FormatException on a run such as '1.2.3'.
					while (i < formula.Length && (char.IsDigit(formula[i]) || formula[i] == '.'))
						i++;
					output.Add(new Token { kind = Kind.Number, number = double.Parse(formula.Substring(start, i - start), CultureInfo.InvariantCulture) });
					expectOperand = false;
				}
				else if (char.IsLetter(c) || c == '_')
				{
					int start = i;
					// Dots stay inside names so 'a.iAttack' is one token; a name directly followed
					// by '(' is a function.
					while (i < formula.Length && (char.IsLetterOrDigit(formula[i]) || formula[i] == '_' || formula[i] == '.'))
						i++;
					string name = formula.Substring(start, i - start);
					if (i < formula.Length && formula[i] == '(')
					{
						ops.Push(new Token { kind = Kind.Function, text = name.ToLowerInvariant() });
						// Each function starts at one argument and each comma at its level adds
						// one.
						argCounts.Push(1);
						expectOperand = true;
						i++;
					}
					else
					{
						output.Add(Variable(name));
						expectOperand = false;
					}
				}
				else if (c == '(')
				{
					ops.Push(new Token { kind = Kind.LeftParen });
					expectOperand = true;
					i++;
				}
				else if (c == ',' || c == ')')
				{
					while (ops.Count > 0 && ops.Peek().kind != Kind.LeftParen && ops.Peek().kind != Kind.Function)
						output.Add(ops.Pop());
					if (ops.Count == 0)
						throw new FormatException("unbalanced formula: " + formula);
					if (c == ',')
					{
						if (ops.Peek().kind != Kind.Function)
							throw new FormatException("comma outside a function: " + formula);
						argCounts.Push(argCounts.Pop() + 1);
						expectOperand = true;
					}
					else
					{
						// A plain '(' is dropped; a function token takes its argument count and
						// follows its arguments in output.
						Token open = ops.Pop();
						if (open.kind == Kind.Function)
						{
							open.args = argCounts.Pop();
							output.Add(open);
						}
						expectOperand = false;
					}
					i++;
				}
				else if (c == '-' && expectOperand)
				{
					ops.Push(new Token { kind = Kind.Negate });
					i++;
				}
				else if ("+-*/%^".IndexOf(c) >= 0)
				{
					int prec = Precedence(c);
					// Stacked operators binding at least as tightly are emitted first, so + - * /
					// % are left-associative: '8-3-2' gives 8 3 - 2 -. For '^', equal precedence
					// and a pending unary minus stay on the stack, so '2^3^2' is 2^(3^2) and
					// '-2^2' compiles to 2 2 ^ neg, which is -4.
					while (ops.Count > 0 && ((ops.Peek().kind == Kind.Negate && c != '^')
						|| (ops.Peek().kind == Kind.Operator && (Precedence(ops.Peek().text[0]) > prec || (Precedence(ops.Peek().text[0]) == prec && c != '^')))))
						output.Add(ops.Pop());
					ops.Push(new Token { kind = Kind.Operator, text = c.ToString() });
					expectOperand = true;
					i++;
				}
				else
				{
					throw new FormatException("unexpected '" + c + "' in formula: " + formula);
				}
			}
			while (ops.Count > 0)
			{
				Token t = ops.Pop();
				// An unclosed '(' or function still on the stack rejects the formula.
				if (t.kind == Kind.LeftParen || t.kind == Kind.Function)
					throw new FormatException("unbalanced formula: " + formula);
				output.Add(t);
			}
			if (output.Count == 0)
				throw new FormatException("empty formula");
		}

		private static int Precedence(char op)
		{
			if (op == '^')
				return 3;
			if (op == '*' || op == '/' || op == '%')
				return 2;
			return 1;
		}

		private static Token Variable(string name)
		{
			int dot = name.IndexOf('.');
			// The prefix before the first dot picks the unit, 'a' for attacker or 't' for target;
			// any other prefix, or none, is rejected.
			string who = dot < 0 ? string.Empty : name.Substring(0, dot);
			if (who != "a" && who != "t")
				throw new FormatException("unknown variable " + name);
			Token t = new Token { kind = Kind.Variable, text = name.Substring(dot + 1), target = who == "t" };
			// Names other than iLevel must be EnumAttrType members, or Enum.Parse throws.
			if (t.text != "iLevel")
				t.attr = (EnumAttrType)Enum.Parse(typeof(EnumAttrType), t.text);
			return t;
		}

		/// <summary>
		/// The value as a boxed float.
		/// </summary>
		public object Evaluate(DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill, Bullet bullet)
		{
			Stack<double> stack = new Stack<double>();
			// Example: 'a.iAttack*1.5-t.iDefense' is a.iAttack 1.5 * t.iDefense -; with attack 100
			// and defense 30 the stack runs 100, 150, 150 30, then 120.
			foreach (Token t in output)
			{
				switch (t.kind)
				{
					case Kind.Number:
						stack.Push(t.number);
						break;
					case Kind.Variable:
						stack.Push(Read(t.target ? target : attacker, t));
						break;
					case Kind.Negate:
						stack.Push(-Pop(stack));
						break;
					case Kind.Operator:
						{
							// Right is on top, so it is popped first; 10-3 relies on this order.
							double right = Pop(stack), left = Pop(stack);
							switch (t.text[0])
							{
								case '+': stack.Push(left + right); break;
								case '-': stack.Push(left - right); break;
								case '*': stack.Push(left * right); break;
								case '/': stack.Push(left / right); break;
								case '%': stack.Push(left % right); break;
								default: stack.Push(Math.Pow(left, right)); break;
							}
						}
						break;
					case Kind.Function:
						{
							double[] args = new double[t.args];
							for (int n = t.args - 1; n >= 0; n--)
								args[n] = Pop(stack);
							stack.Push(Call(t.text, args));
						}
						break;
				}
			}
			if (stack.Count != 1)
				throw new FormatException("incomplete formula");
			// The double is narrowed to float before boxing, so callers unbox it as float.
			return (float)stack.Pop();
		}

		private static double Pop(Stack<double> stack)
		{
			if (stack.Count == 0)
				throw new FormatException("missing operand");
			return stack.Pop();
		}

		private static double Read(DomeUnitCore unit, Token t)
		{
			// A missing unit, or one with no combat part, reads 0.
			if (unit == null)
				return 0;
			if (t.text == "iLevel")
				return unit.iLevel;
			return unit.CombatPart != null ? unit.CombatPart.GetAttribute(t.attr) : 0;
		}

		private static double Call(string name, double[] a)
		{
			// The count is checked before the name, so an unknown function given two arguments
			// reports a wrong count.
			if (a.Length != (name == "min" || name == "max" ? 2 : 1))
				throw new FormatException("wrong argument count for " + name);
			switch (name)
			{
				case "min": return Math.Min(a[0], a[1]);
				case "max": return Math.Max(a[0], a[1]);
				case "abs": return Math.Abs(a[0]);
				case "floor": return Math.Floor(a[0]);
				case "ceil": return Math.Ceiling(a[0]);
			}
			throw new FormatException("unknown function " + name);
		}
	}
}
