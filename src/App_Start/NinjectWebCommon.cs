/*
 * Hooks Ninject into the ASP.NET pipeline: WebActivatorEx calls Start before the application
 * starts and Stop at shutdown. Start registers the per-request and Ninject HTTP modules, then
 * hands CreateKernel to the bootstrapper, which binds the repository interfaces the controllers
 * ask for in their constructors.
 */
[assembly: WebActivatorEx.PreApplicationStartMethod(typeof(VELRORA.App_Start.NinjectWebCommon), "Start")]
[assembly: WebActivatorEx.ApplicationShutdownMethodAttribute(typeof(VELRORA.App_Start.NinjectWebCommon), "Stop")]

namespace VELRORA.App_Start
{
    using System;
    using System.Web;
    using Microsoft.Web.Infrastructure.DynamicModuleHelper;
    using Ninject;
    using Ninject.Web.Common;
    using VELRORA.Models;

    public static class NinjectWebCommon
    {
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();

        public static void Start()
        {
            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
            bootstrapper.Initialize(CreateKernel);
        }

        public static void Stop()
        {
            bootstrapper.ShutDown();
        }

        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            try
            {
                kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
                kernel.Bind<IHttpModule>().To<HttpApplicationInitializationHttpModule>();

                RegisterServices(kernel);
                return kernel;
            }
            catch
            {
                // Disposes the partly configured kernel if any binding fails, then rethrows the
                // same exception so startup still fails.
                kernel.Dispose();
                throw;
            }
        }

        private static void RegisterServices(IKernel kernel)
        {
            // Default transient scope: each resolution, such as each new controller instance, gets
            // its own new repository.
            kernel.Bind<IAd>().To<AdRepositry>();
            kernel.Bind<IUser>().To<UserRepositry>();
            kernel.Bind<IAdmin>().To<AdminRepositry>();
        }
    }
}
