/*
 * Stores validation failures as a map from field key to message. A result is built from
 * (condition, key, message) constraints and can be merged with another through And. It is then
 * read through HasErrors and ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DravaTia.Utils;

namespace DravaTia.Models
{
    class ValidationResult
    {
        private readonly IDictionary<string, string> errors;
        private ValidationResult(IDictionary<string, string> errors)
        {
            this.errors = errors;
        }

        /// <summary>
        /// Each condition is evaluated once here; when several constraints with the same key fail,
        /// the first one's message is kept.
        /// </summary>
        public ValidationResult(List<Tuple<Func<bool>, string, string>> constraints)
        {
            errors = constraints
                .Where(x => !x.Item1())
                .GroupBy(x => x.Item2)
                .ToDictionary(x => x.Key, x => x.First().Item3);
        }


        public bool HasErrors
        {
            get
            {
                return errors.Count > 0;
            }
        }

        public string ErrorMessage()
        {
            // Puts a newline before each message, so errors A and B give "\nA\nB" and no errors
            // give an empty string.
            return errors
                .Select((x, y) => x.Value)
                .Aggregate("", (x, y) => x + "\n" + y);
        }

        public ValidationResult And(ValidationResult second)
        {

            // The two results must have disjoint keys, because ToDictionary throws
            // ArgumentException on a key present in both.
            return
                new ValidationResult(this.errors.Concat(second.errors).ToDictionary(x => x.Key, x => x.Value));
        }

    }
}
