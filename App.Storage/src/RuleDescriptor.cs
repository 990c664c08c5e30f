namespace App.Storage
{
    /// <summary>
    /// Builds the parameters of one named curve on first use and keeps them.
    /// </summary>
    internal abstract class RuleDescriptor
    {
        private CacheEntryRecord rule;

        protected abstract CacheEntryRecord CreateRule();

        public CacheEntryRecord create()
        {
            lock (this)
            {
                if (rule == null)
                    rule = CreateRule();
                return rule;
            }
        }
    }
}
