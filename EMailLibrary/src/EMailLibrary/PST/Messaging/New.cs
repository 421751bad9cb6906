/*
 * Compiles, once per T, a delegate that calls T's parameterless constructor.
 */
using System;
using System.Linq.Expressions;

namespace EMailLibrary.PST.Messaging
{
    public static class New<T> where T : new()
    {
        public static readonly Func<T> Instance = Expression.Lambda<Func<T>>(Expression.New(typeof(T))).Compile();
    }
}
