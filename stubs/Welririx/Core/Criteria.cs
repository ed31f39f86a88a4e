// Stand-in for the Welririx platform: query criteria, evaluated over the stored rows.
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator
	{
		Equals, EqualTo, EqualsOperator, NotEquals, NotEqualsOperator,
		GreaterThan, GreaterThanOrEquals, LessThan, LessThanOrEquals, In
	}

	public enum Concatinator { AND, OR, AndOp = AND, OrOp = OR }

	public abstract class DBOperative
	{
		public Concatinator Join = Concatinator.AND;
		public abstract bool Matches(object component);
	}

	public class IDOperativeByCommonID : DBOperative
	{
		private readonly string m_Path;
		private readonly ComparisonOperator m_Op;
		private readonly object m_Value;
		private readonly bool m_Any;

		/// <summary>Names the component only: matches every row.</summary>
		public IDOperativeByCommonID(string module, string component)
		{
			m_Any = true;
		}

		public IDOperativeByCommonID(string module, string path, ComparisonOperator op, object value)
		{
			int dot = path.IndexOf('.');
			m_Path = dot < 0 ? path : path.Substring(dot + 1);
			m_Op = op;
			m_Value = value;
		}

		public override bool Matches(object component)
		{
			if (m_Any) return true;
			object left = PropertyPath.Get(component, m_Path);
			if (m_Op == ComparisonOperator.In)
			{
				foreach (object v in (IEnumerable)m_Value)
					if (Compare(left, v) == 0) return true;
				return false;
			}
			int c = Compare(left, m_Value);
			switch (m_Op)
			{
				case ComparisonOperator.NotEquals:
				case ComparisonOperator.NotEqualsOperator: return c != 0;
				case ComparisonOperator.GreaterThan: return c > 0;
				case ComparisonOperator.GreaterThanOrEquals: return c >= 0;
				case ComparisonOperator.LessThan: return c < 0;
				case ComparisonOperator.LessThanOrEquals: return c <= 0;
				default: return c == 0;
			}
		}

		private static int Compare(object left, object right)
		{
			BusinessComponent comp = left as BusinessComponent;
			if (comp != null) left = comp.ComponentKey;
			if (left is Enum)
			{
				left = Convert.ToInt32(left);
				if (right is char || (right is string && ((string)right).Length == 1))
					right = (int)right.ToString()[0];
			}
			if (right is Enum) right = Convert.ToInt32(right);
			if (left == null) return right == null ? 0 : -1;
			if (right == null) return 1;
			if (left is string || right is string) return string.Compare(left.ToString().Trim(), right.ToString().Trim(), StringComparison.OrdinalIgnoreCase);
			if (left is DateTime) return ((DateTime)left).CompareTo(Convert.ToDateTime(right));
			return Convert.ToDecimal(left).CompareTo(Convert.ToDecimal(right));
		}
	}

	public class IDOpNestCollection : DBOperative
	{
		private readonly DBOperativeCollection m_Inner;

		public IDOpNestCollection(DBOperativeCollection inner, Concatinator join, Concatinator inside)
		{
			m_Inner = inner;
			m_Inner.Inside = inside;
			Join = join;
		}

		public override bool Matches(object component) { return m_Inner.Matches(component); }
	}

	public class DBOperativeCollection : List<DBOperative>
	{
		/// <summary>How plain operatives are joined to each other.</summary>
		public Concatinator Inside = Concatinator.AND;

		/// <summary>Evaluated left to right; a nested group joins by its own concatinator.</summary>
		public bool Matches(object component)
		{
			bool? result = null;
			foreach (DBOperative op in this)
			{
				bool m = op.Matches(component);
				Concatinator join = op is IDOpNestCollection ? op.Join : Inside;
				result = result == null ? m : (join == Concatinator.OR ? result.Value || m : result.Value && m);
			}
			return result ?? true;
		}
	}
}
