namespace App.Storage
{
    internal sealed class SimpleSetAction : QueryActionBase
    {
        public SimpleSetAction(PropertyList e) : base(e)
        {
        }

        public override void Execute()
        {
            string[] e = new string[] { "", "", "", "", "", "", "", "" };
            // An empty row list is still added.
            Host.AddPair("", RunQuery(e, ""));
        }
    }
}
