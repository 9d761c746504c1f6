/*
 * Builds expression-tree predicates: True and False give constant seeds, and And and Or join two
 * lambdas into one that keeps the first lambda's parameter.
 */
namespace QuariNex.Platform.OperationalManagement
{
    using System;
    using System.Linq.Expressions;
    using System.Linq;

    /// <summary>
    /// Build your own predicates with And and Or function.
    /// </summary>
	public static class PredicateBuilder
    {
        /// <summary>
        /// Seed And chains with True and Or chains with False, since true &amp;&amp; x and false ||
        /// x both equal x.
        /// </summary>
        public static Expression<Func<T, bool>> True<T>()
        {
            ParameterExpression param = Expression.Parameter(typeof(T), "f");

            return Expression.Lambda<Func<T, bool>>(Expression.Constant(true, typeof(bool)), new ParameterExpression[] { param });
        }
        
        public static Expression<Func<T, bool>> False<T>()
        {
            ParameterExpression param = Expression.Parameter(typeof(T), "f");

            return Expression.Lambda<Func<T, bool>>(Expression.Constant(false, typeof(bool)), new ParameterExpression[] { param });
        } 

        /// <summary>
        /// In both Or and And, expr2 is not rewritten but invoked with expr1's parameter, so both
        /// bodies share one parameter. OrElse and AndAlso evaluate expr2 only when needed; for
        /// example, True&lt;T&gt;().And(a).And(b) gives f =&gt; true &amp;&amp; a(f) &amp;&amp;
        /// b(f).
        /// </summary>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
        {
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
        {
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
        }
    }
}
