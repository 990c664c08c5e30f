namespace App.Storage
{
    /// <summary>
    /// Factory of the signable documents of the licence type T0, registered in ServiceCache under
    /// ResolverFactoryBase&lt;T0&gt;.
    /// </summary>
    internal abstract class ResolverFactoryBase<T0> where T0 : License3
    {
    }
}
