namespace App.Storage
{
    internal sealed class BulkSetAction : QueryActionBase
    {
        public BulkSetAction(PropertyList e) : base(e)
        {
        }

        public override void Execute()
        {
            string[] e = new string[] { "", "", "", "", "", "", "", "", "", "" };
            // The row list is added even when it is empty.
            Host.AddPair("", RunQuery(e, ""));
        }
    }
}
