namespace App.Storage
{
    /// <summary>
    /// An algorithm identifier: the algorithm's key and its optional parameters.
    /// </summary>
    internal sealed class Context : Node2
    {
        private readonly Algorithm algorithm;
        private readonly Node2 parameters;

        public Context(Algorithm algorithm, Node2 parameters = null)
        {
            this.algorithm = algorithm;
            this.parameters = parameters;
        }

        /// <summary>Reads a SEQUENCE of the key and, when present, the parameters.</summary>
        public static Context FromObject(object obj)
        {
            Context context = obj as Context;
            if (context != null)
                return context;
            Reader sequence = (Reader)obj;
            return new Context((Algorithm)sequence[0], sequence.Count > 1 ? sequence[1] : null);
        }

        public Algorithm Algorithm
        {
            get { return algorithm; }
        }

        public override Descriptor2 GetParts()
        {
            var items = new Collection();
            items.Add(algorithm);
            if (parameters != null)
                items.Add(parameters);
            return new Reader(items);
        }
    }
}
