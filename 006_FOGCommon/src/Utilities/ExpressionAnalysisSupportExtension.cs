/*
 * Walks an expression tree and collects the names of members accessed on a given type or a type
 * derived from it, with no duplicates. Both public methods build a visitor for one call and return
 * its set as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace FOG.Common.Utilities {
	public static class ExpressionAnalysisSupportExtension {

		private class ExpressionMembersVisitor : ExpressionVisitor {

			public ExpressionMembersVisitor(Type typeOfInterest) {
				UniqueMemberNames = new HashSet<string>();
				TypeOfInterest = typeOfInterest;
			}

			public Type TypeOfInterest { get; private set; }

			public HashSet<string> UniqueMemberNames { get; private set; }

			protected override Expression VisitMember(MemberExpression node) {
				var memberName = node.Member.Name;
				// Matching uses the member's ReflectedType, so fields count as well as properties.
				// E.g. for p => p.Address.City with Person as target, Address is kept, and City
				// only if its reflected type derives from Person.
				if(TypeOfInterest.IsAssignableFrom(node.Member.ReflectedType)) {
					if(!UniqueMemberNames.Contains(memberName)) {
						UniqueMemberNames.Add(memberName);
					}
				}
				return base.VisitMember(node);
			}
		}

		public static string[] GetPropertyNames(this Expression expression, Type targetType) {
			var visitor = new ExpressionMembersVisitor(targetType);
			visitor.Visit(expression);
			return visitor.UniqueMemberNames.ToArray();
		}

		public static string[] GetPropertyNames<T>(this Expression expression) {
			var visitor = new ExpressionMembersVisitor(typeof(T));
			visitor.Visit(expression);
			return visitor.UniqueMemberNames.ToArray();
		}
	}
}
