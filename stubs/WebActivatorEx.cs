// Stand-in for WebActivatorEx, which no registry serves here: its two attributes, and what calls the
// methods they name: start methods as the site starts, shutdown methods as its application domain unloads.
[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    using System;
    using System.Reflection;
    using System.Web.Compilation;

    public abstract class ActivationMethodAttribute : Attribute
    {
        protected ActivationMethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }

        public void InvokeMethod()
        {
            Type.GetMethod(MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : ActivationMethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
            : base(type, methodName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : ActivationMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName)
            : base(type, methodName)
        {
        }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            foreach (Assembly assembly in BuildManager.GetReferencedAssemblies())
            {
                // Start methods run in the order the assemblies and attributes come back. This
                // differs from WebActivatorEx, whose attributes also take an Order value that
                // sorts them; this stub has none.
                foreach (PreApplicationStartMethodAttribute start in assembly.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false))
                {
                    start.InvokeMethod();
                }
                foreach (ApplicationShutdownMethodAttribute stop in assembly.GetCustomAttributes(typeof(ApplicationShutdownMethodAttribute), false))
                {
                    AppDomain.CurrentDomain.DomainUnload += (sender, e) => stop.InvokeMethod();
                }
            }
        }
    }
}
