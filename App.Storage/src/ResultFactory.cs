/*
 * Wraps integer codes in OperationResult values and hands out a new SignedPayload through both
 * CreateDescriptor and the explicit IFactory member.
 */
namespace App.Storage
{
    internal sealed class ResultFactory : ResolverFactoryBase<License4>, IFactory
    {
        internal static OperationResult Create(int code) { return new OperationResult(code); }

        public ISignable CreateDescriptor()
        {
            return new SignedPayload();
        }

        ISignable IFactory.kdv()
        {
            return CreateDescriptor();
        }
    }
}
