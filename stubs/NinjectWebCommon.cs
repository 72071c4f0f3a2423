// Stand-in for Ninject.Web.Common, which no registry serves here: the Bootstrapper and the HTTP
// modules that App_Start/NinjectWebCommon.cs uses. After Initialize, MVC builds controllers through
// the kernel.
namespace Ninject.Web.Common
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using Ninject;
    using Ninject.Activation.Caching;

    public class Bootstrapper
    {
        private static IKernel kernelInstance;

        public IKernel Kernel
        {
            get { return kernelInstance; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            IKernel kernel = createKernelCallback();
            kernelInstance = kernel;
            DependencyResolver.SetResolver(t => kernel.TryGet(t), t => kernel.GetAll(t));
        }

        public void ShutDown()
        {
            if (kernelInstance != null)
            {
                kernelInstance.Dispose();
                kernelInstance = null;
            }
        }
    }

    // Releases what the kernel keeps for the request once the request ends.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.EndRequest += (sender, e) => new Bootstrapper().Kernel.Components.Get<ICache>().Clear(HttpContext.Current);
        }

        public void Dispose()
        {
        }
    }

    // Starts, for each HttpApplication, the modules bound to IHttpModule in the kernel.
    public class NinjectHttpModule : IHttpModule
    {
        private readonly List<IHttpModule> modules = new List<IHttpModule>();

        public void Init(HttpApplication context)
        {
            modules.AddRange(new Bootstrapper().Kernel.GetAll<IHttpModule>());
            modules.ForEach(m => m.Init(context));
        }

        public void Dispose()
        {
            modules.ForEach(m => m.Dispose());
        }
    }

    // Injects the kernel's bindings into the HttpApplication.
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> lazyKernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> lazyKernel)
        {
            this.lazyKernel = lazyKernel;
        }

        public void Init(HttpApplication context)
        {
            lazyKernel().Inject(context);
        }

        public void Dispose()
        {
        }
    }
}
