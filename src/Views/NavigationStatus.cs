/*
 * Names three navigation values: HOME, FAQ and CONTATTI.
 */
namespace DravaTia.Views
{
    internal enum NavigationStatus
    {
        HOME,
        FAQ,
        CONTATTI
    }
}
