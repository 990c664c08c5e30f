namespace App.Storage
{
    internal sealed class ResultFactory : ResolverFactoryBase<License4>, IFactory
    {
        /// <summary>
        /// Supplies the descriptor used when License4 records are resolved through this factory.
        /// </summary>
        public ISignable CreateDescriptor()
        {
            return SingletonHolder353.Invoke();
        }
    }
}
