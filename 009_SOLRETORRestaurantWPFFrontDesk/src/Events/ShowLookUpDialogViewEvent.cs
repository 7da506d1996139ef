/*
 * Prism event whose subscribers receive a ShowLookUpDialogViewHandler as payload.
 */
using Microsoft.Practices.Prism.Events;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Events
{
    public class ShowLookUpDialogViewEvent : CompositePresentationEvent<ShowLookUpDialogViewHandler>
    {
        public ShowLookUpDialogViewEvent() : base() { }
    }
}
