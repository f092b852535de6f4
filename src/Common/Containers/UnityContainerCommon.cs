using Common.Providers.Movies;
using Unity;

namespace Common.Containers
{
    /// <summary>
    /// The one Unity container of the program, with the services the jobs resolve.
    /// </summary>
    public static class UnityContainerCommon
    {
        private static readonly IUnityContainer Container = new UnityContainer()
            .RegisterType<IMoviesProvider, MoviesProvider>();

        public static IUnityContainer GetContainer()
        {
            return Container;
        }
    }
}
