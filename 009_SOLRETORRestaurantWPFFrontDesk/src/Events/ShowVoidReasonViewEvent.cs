/*
 * Prism event whose subscribers receive a ShowVoidReasonViewHandler as payload.
 */
using Microsoft.Practices.Prism.Events;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Events
{
    public class ShowVoidReasonViewEvent : CompositePresentationEvent<ShowVoidReasonViewHandler>
    {
        public ShowVoidReasonViewEvent() : base() { }
    }
}
