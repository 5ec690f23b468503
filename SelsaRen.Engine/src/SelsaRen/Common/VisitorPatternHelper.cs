/*
 * Picks the Visit method of a visitor that receives an object: a matching IVisitor interface, else
 * a Visit method found by reflection, else the visitor's general Visit. Lookups by exact parameter
 * type are cached per pair of visitor class and visited type. Found methods run through Invoke,
 * which rethrows the method's own exception.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace SelsaRen.Common
{
    /// <summary>
    /// Double dispatch: hands a visited object to the visitor's Visit method for its concrete class, found as an
    /// implemented IVisitor&lt;TVisited, TResult&gt; or as a Visit method taking exactly that class; a visitor
    /// without one gets the object through its general Visit.
    /// </summary>
    public static class VisitorPatternHelper
    {
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, MethodInfo> s_visitMethods =
            new ConcurrentDictionary<Tuple<Type, Type>, MethodInfo>();

        public static TResult AcceptVisitor<TBase, TVisited, TResult>(TVisited visited, IVisitor<TBase, TResult> visitor)
            where TVisited : TBase
        {
            // Dispatches on the static type TVisited, not on the runtime class of visited, so a
            // base-typed argument is dispatched as that base type.
            if (visitor is IVisitor<TVisited, TResult> concreteVisitor)
                return concreteVisitor.Visit(visited);
            MethodInfo method = FindVisitMethod(visitor.GetType(), typeof(TVisited));
            if (method != null)
                return (TResult)Invoke(method, visitor, visited);
            return visitor.Visit(visited);
        }

        /// <summary>Visits a field: the visitor's Visit for the field's runtime class, else the most general Visit
        /// that takes it.</summary>
        public static object AcceptVisitor<TVisited>(TVisited visited, object visitor)
        {
            Type visitedType = visited.GetType();
            // Uses the runtime class here: an exact match first, then any public Visit whose
            // parameter accepts the class.
            MethodInfo method = FindVisitMethod(visitor.GetType(), visitedType) ?? FindAssignableVisitMethod(visitor.GetType(), visitedType);
            if (method == null)
                ThrowVisitorMethodNotImplemented(visitor, visited);
            return Invoke(method, visitor, visited);
        }

        public static bool ImplementsVisitation<TBase, TVisited, TResult>(TVisited visited, IVisitor<TBase, TResult> visitor)
            where TVisited : TBase
        {
            // Mirrors the first two routes of AcceptVisitor. The general Visit fallback does not
            // count.
            return visitor is IVisitor<TVisited, TResult> || FindVisitMethod(visitor.GetType(), typeof(TVisited)) != null;
        }

        public static void ThrowVisitorMethodNotImplemented(object visitor, object visited)
        {
            throw new NotImplementedException(string.Format("{0} has no Visit method for {1}.",
                visitor.GetType().Name, visited == null ? "null" : visited.GetType().Name));
        }

        private static MethodInfo FindVisitMethod(Type visitorType, Type visitedType)
        {
            // GetMethod can return a method whose parameter is only assignable from the requested
            // type, so the result is kept only when the parameter type is exactly that type.
            // Misses are stored as null too, so later calls for the same pair skip reflection.
            return s_visitMethods.GetOrAdd(Tuple.Create(visitorType, visitedType), key =>
                key.Item1.GetMethod("Visit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                    null, new[] { key.Item2 }, null) is MethodInfo m && m.GetParameters()[0].ParameterType == key.Item2 ? m : null);
        }

        private static MethodInfo FindAssignableVisitMethod(Type visitorType, Type visitedType)
        {
            MethodInfo best = null;
            foreach (MethodInfo method in visitorType.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name != "Visit" || parameters.Length != 1 || !parameters[0].ParameterType.IsAssignableFrom(visitedType))
                    continue;
                // Replaces the current choice when its parameter type is assignable from the new
                // one, so the narrowest parameter wins: for a string, Visit(IComparable) beats
                // Visit(object). This search is not cached.
                if (best == null || best.GetParameters()[0].ParameterType.IsAssignableFrom(parameters[0].ParameterType))
                    best = method;
            }
            return best;
        }

        private static object Invoke(MethodInfo method, object visitor, object visited)
        {
            try
            {
                return method.Invoke(visitor, new[] { visited });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // Rethrows the inner exception with its original stack trace in place of the
                // reflection wrapper. The throw after it is never reached.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
