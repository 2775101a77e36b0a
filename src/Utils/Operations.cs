/*
 * Combinators for the Constraints predicates and for actions: And and Or build lazy predicates
 * that short-circuit like && and ||, AndThen runs two actions in order, and Yield wraps one item
 * as a one-element sequence.
 */
using System;
using System.Collections.Generic;

namespace DravaTia.Utils
{
    static class Operations
    {
        public static Func<bool> And(this Func<bool> ob, Func<bool> then)
        {
            return () => ob() && then();
        }
        public static Func<bool> Or(this Func<bool> ob, Func<bool> then)
        {
            return () => ob() || then();
        }

        public static Action AndThen(this Action a, Action b)
        {
            return () =>
            {
                a();
                b();
            };
        }

        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }
    }
}
