/*
 * Extension methods that build validation predicates as Func<bool>, evaluated only when invoked.
 * Each string check is chained behind NotNull with And, whose short-circuit keeps Length from
 * being read on a null string.
 */
using System;
using System.Net.Mail;

namespace DravaTia.Utils
{
    /// <summary>
    /// The class is static, so it is used only through its extension methods.
    /// </summary>
    internal static class Constraints
    {
        public static Func<bool> NotNull(this object obj)
        {
            return () => obj != null;
        }

        public static Func<bool> Null(this object obj)
        {
            return () => obj == null;
        }

        public static Func<bool> NotEmpty(this string str)
        {
            return NotNull(str).And(() => str.Length > 0);
        }

        public static Func<bool> Length(this string str, int length)
        {
            return NotNull(str).And(() => str.Length == length);
        }

        public static Func<bool> MinLength(this string str, int length)
        {
            return NotNull(str).And(() => str.Length >= length);
        }

        public static Func<bool> MaxLength(this string str, int length)
        {
            return NotNull(str).And(() => str.Length <= length);
        }

        public static Func<bool> GreaterThan(this int value, int min)
        {
            // The int is boxed for NotNull, which therefore always passes; only the comparison
            // decides.
            return NotNull(value).And(() => value > min);
        }

        public static Func<bool> IsValidEmail(this string email)
        {
            return NotNull(email).And(() =>
            {
                try
                {
                    var mail = new MailAddress(email);

                    return mail.Address == email;
                }
                catch
                {
                    return false;
                }
            });
        }

        public static Func<bool> Numeric(this string str)
        {
            // Accepts whole numbers in long range, such as "-42"; "4.2" or values beyond long
            // range give false.
            return NotNull(str).And(() => long.TryParse(str, out _));
        }
    }
}
