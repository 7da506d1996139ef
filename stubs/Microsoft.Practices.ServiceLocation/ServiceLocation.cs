// Stand-in for the namespace of CommonServiceLocator 1.x (not served; 2.x renamed it), which 011's area
// controller imports and does not use. It is compiled into the web application with that controller.
namespace Microsoft.Practices.ServiceLocation
{
    static class NamespaceHolder
    {
    }
}
