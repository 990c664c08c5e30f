namespace App.Storage
{
    internal sealed class ExtendedSetAction : QueryActionBase
    {
        public ExtendedSetAction(PropertyList e) : base(e)
        {
        }

        public override void Execute()
        {
            string[] e = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            // The row list is added even when no rows come back.
            Host.AddPair("", RunQuery(e, ""));
        }
    }
}
