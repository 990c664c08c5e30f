/*
 * Creates a fresh XmlStore for each resolver request, exposed publicly and through the IFactory
 * interface.
 */
namespace App.Storage
{
    internal sealed class DefaultResolverFactory : ResolverFactoryBase<License2>, IFactory
    {
        public ISignable CreateResolver()
        {
            return new XmlStore();
        }

        ISignable IFactory.kdv()
        {
            return CreateResolver();
        }
    }
}
