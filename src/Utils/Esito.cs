/*
 * Carries a call's outcome as a Success flag with an optional Value and Message.
 */
namespace DravaTia.Utils
{
    public class Esito<T>
    {
        public T Value { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
