/*
 * Prism event whose subscribers receive a ShowTransactionRoomViewHandler as payload.
 */
using Microsoft.Practices.Prism.Events;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Events
{
    public class ShowTransactionRoomViewEvent : CompositePresentationEvent<ShowTransactionRoomViewHandler>
    {
        public ShowTransactionRoomViewEvent() : base() { }
    }
}
