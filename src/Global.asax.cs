/*
 * Registers one default route and a resolver that builds each controller from its first reported
 * public constructor. Every parameter is created through its own parameterless constructor, so
 * each request gets new model instances. Non-controller types resolve to null.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Test_MVC
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });

            // Every controller takes the model classes (Admin, STC, Account) in its constructor.
            DependencyResolver.SetResolver(
                type => typeof(IController).IsAssignableFrom(type) && !type.IsAbstract
                    ? Activator.CreateInstance(type, type.GetConstructors()[0].GetParameters().Select(p => Activator.CreateInstance(p.ParameterType)).ToArray())
                    : null,
                type => Enumerable.Empty<object>());
        }
    }
}
