// Stand-in for MvcContrib (not served): the portable-area registration the SOLRETOR areas derive from,
// its application bus, and the InputBuilder namespace that 011 imports. Views are plain files of the
// host web application under Areas/<AreaName>/Views, not resources embedded in the area assemblies.
using System.Web.Mvc;

namespace MvcContrib.PortableAreas
{
    /// <summary>The host's message bus; no SOLRETOR area sends on it.</summary>
    public interface IApplicationBus
    {
    }

    /// <summary>
    /// An area registration that maps the area's route AreaName/{controller}/{action}/{id}, with the
    /// controllers of the registration's namespace.
    /// </summary>
    public abstract class PortableAreaRegistration : AreaRegistration
    {
        public override void RegisterArea(AreaRegistrationContext context)
        {
            RegisterArea(context, null);
        }

        public virtual void RegisterArea(AreaRegistrationContext context, IApplicationBus applicationBus)
        {
            context.MapRoute(AreaName + "_default", AreaName + "/{controller}/{action}/{id}",
                new { controller = "Default", action = "Index", id = UrlParameter.Optional });
        }
    }
}

namespace MvcContrib.UI.InputBuilder
{
    /// <summary>Holds the namespace that 011's area controller imports; nothing calls it.</summary>
    public static class InputBuilder
    {
    }
}
