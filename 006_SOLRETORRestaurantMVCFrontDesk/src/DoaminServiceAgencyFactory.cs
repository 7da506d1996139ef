/*
 * Builds a new web domain-service instance on each call and hands it back through the interface
 * the controllers use.
 */
using SOLRETOR.Restaurant.DomainService.Interface;


namespace SOLRETOR.Restaurant.MVC.FrontDesk
{
    public class DoaminServiceAgencyFactory
    {
        public static IRSTRestaurantDomainService GetDomainServiceAgency()
        {
            return new SOLRETOR.Restaurant.DomainService.SOLRETORRestaurantDomainServiceWeb();
        }
    }



}
